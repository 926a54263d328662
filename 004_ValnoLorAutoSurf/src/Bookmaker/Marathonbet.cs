/*
 * Automates another bookmaker's run: open the site, optionally log in and prompt for a captcha,
 * open the event over https, clear the bet slip, then click the selection whose data-selection-key
 * contains OddsInfo. GetNextStep links PreLogin, then Login and PostLogin when DoLogin is set,
 * then Event, Clear, Odds and AutoSurfFinished; GetStep can also start at Event or Odds. Event
 * navigates to the https form of the event URL, and Odds.RequiredUrl accepts only that exact
 * string, so both must build it the same way. Two static fields hold state shared by all
 * instances.
 */
using System;
using System.Web;
using Gecko;
using static ValnoLor.Bookmaker.Marathonbet;
using ValnoLor.Common;
using ValnoLor.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ValnoLor.AutoSurf.Bookmaker
{
    internal class Marathonbet : AutoSurfBookmaker
    {
        /// <summary>
        /// Static, so a single deserialized value is shared by every instance in the process. It is
        /// assigned in SetAutosurfParameters.
        /// </summary>
        private static OddsInfo OddsInfo;
        /// <summary>
        /// Holds the span that Odds.RequiredConditionMet matched. Being static, it is shared and
        /// overwritten across all runs in the process.
        /// </summary>
        private static GeckoElement OddsLink;

        public Marathonbet()
            : base(new ValnoLor.Bookmaker.Marathonbet())
        {
            AutoSurfSupported = true;
        }

        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.EventOdds)
            {
                return new Event();
            }
            else if (autoSurfType == AutoSurfType.Odds)
            {
                return new Odds();
            }

            return new PreLogin();
        }

        /// <summary>
        /// Replaces the shared OddsInfo with the deserialized JSON. A later call overwrites it for
        /// every instance.
        /// </summary>
        private static void SetAutosurfParameters(string oddsInfo)
        {
            OddsInfo = JsonConvert.DeserializeObject<OddsInfo>(oddsInfo);
        }

        /// <summary>
        /// Uses the same highlight parameters as the other bookmakers: "tr" rows, "td" previous
        /// odds, and empty current-odds and selection-key values.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            var oddsSelectionKeyValue = string.Empty;
            var oddsRow = "tr";
            var previousOdds = "td";
            var currentOdds = string.Empty;

            JQuery.HighlightOddsRow(browser, autoSurfInfo, oddsRow, previousOdds, currentOdds, oddsSelectionKeyValue, success);

        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
        }

        private class PreLogin : AutoSurfStep
        {
            public override string ToString()
            {
                return "PreLogin";
            }

            public override StartType StartType
            {
                get { return StartType.RunImmediately; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
               
                    // Gecko preferences apply process-wide and stay set for every later browser. A
                    // value of 0 removes the slow-script limit for page scripts, and chrome
                    // scripts get 60 seconds.
                    GeckoPreferences.User["dom.max_script_run_time"] = 0;
                    GeckoPreferences.User["dom.max_chrome_script_run_time"] = 60;
               
                    // With DoLogin the site's domain is opened, where Login fills the form.
                    // Otherwise the affiliate URL is opened.
                    if (autoSurfInfo.DoLogin)
                        browser.Navigate(autoSurfInfo.DomainInfo.Domain);
                    else
                        browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();
                else
                    return new Event();
            }
        }

        /// <summary>
        /// Runs after the document completes on any URL, and asks for jQuery.
        /// </summary>
        private class Login : AutoSurfStep
        {
            public override string ToString()
            {
                return "Login";
            }

            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // A div whose class attribute matches head-account-buttons counts as logged in.
                // SuccessRunNext then skips the form.
                var alreadyLoggedOn = browser.Document.GetElementsByTagName("div").GetElementsByAttribute("class", "head-account-buttons").Count != 0;
                if (alreadyLoggedOn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                // Order matters: user name first, then password, then the login button. Each value
                // is placed inside a single-quoted script string, with backslashes and quotes escaped.
                var navigateValue = JQuery.GetCode("#auth_login", string.Format("val('{0}')", autoSurfInfo.Username.Replace("\\", "\\\\").Replace("'", "\\'")));
                browser.Navigate(navigateValue);

                // Backslashes are doubled before quotes are escaped. The reverse order would
                // double the backslash added for a quote: a'b would become a\\'b, and the quote
                // would then end the script string.
                navigateValue = JQuery.GetCode("#auth_login_password", string.Format("val('{0}')", autoSurfInfo.Password.Replace("\\", "\\\\").Replace("'", "\\'")));
                browser.Navigate(navigateValue);

                // The jQuery click fires on every button whose class contains "-login".
                navigateValue = JQuery.GetCode("button[class*=-login]", "click()");
                browser.Navigate(navigateValue);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new PostLogin();
            }
        }

        /// <summary>
        /// Checks the outcome of Login once the next document completes.
        /// </summary>
        private class PostLogin : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // A logoutLink element means the session is logged in, whether by this run or
                // earlier.
                var alreadyLoggedOn = browser.Document.GetElementById("logoutLink") != null;
                if (alreadyLoggedOn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                // A captchaId element means a captcha is shown. The password is filled again into
                // an input whose id contains form_password, the user is told to finish by hand,
                // and Success is returned instead of SuccessRunNext.
                if (browser.Document.GetElementById("captchaId") != null)
                {
                    var navigateValue = JQuery.GetCode("input[id*=form_password]", string.Format("val('{0}')", autoSurfInfo.Password.Replace("\\", "\\\\").Replace("'", "\\'")));
                    browser.Navigate(navigateValue);
                    
                    Log(autoSurfInfo.BookieNr, "Enter Captcha and press login to continue");

                    return AutoSurfResult.Success;
                }

                // With no logout link and no captcha, the run still moves on to Event.
                return AutoSurfResult.SuccessRunNext;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }

            public override LogLevel LogLevelStatus
            {
                get { return LogLevel.PopupMessage; }
            }
        }

        private class Event : AutoSurfStep
        {
            public override string ToString()
            {
                return "Event";
            }

            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Change to https
                browser.Navigate(autoSurfInfo.Url.OriginalString.Replace("http://", "https://"));
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.EventOdds; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Clear();
            }
        }

        /// <summary>
        /// Runs between Event and Odds to empty the bet slip before a selection is clicked.
        /// </summary>
        private class Clear : AutoSurfStep
        {
            public override string ToString()
            {
                return "Clear Betslip";
            }

            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // [class=but-remove] matches only links whose whole class attribute equals
                // but-remove. jQuery's click fires on every match, and with no match nothing
                // happens.
                var navigateValue = JQuery.GetCode("a[class=but-remove]", "click()").Replace("$rb", "$");
                browser.Navigate(navigateValue);

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.EventOdds; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }

            public override LogLevel LogLevelStatus
            {
                get { return LogLevel.PopupMessage; }
            }
        }

        private class Odds : AutoSurfStep
        {
            public override string ToString()
            {
                return "Odds";
            }

            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Only the https form of the event URL, the same string Event navigated to,
                // qualifies.
                return url.Equals(autoSurfInfo.Url.OriginalString.Replace("http://", "https://"));
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Polled: looks for spans whose class contains selection-link and whose
                // data-selection-key contains the raw OddsInfo string.
                var spans = browser.Document.GetElementsByTagName("span").GetElementsByContainsAttribute("class", "selection-link");
                if (spans.Count > 0)
                {
                    foreach (var span in spans)
                    {
                        // An exception while reading one span's key is swallowed and that span is
                        // skipped, so the search goes on.
                        try
                        {
                            var dataValue = span.GetAttribute("data-selection-key");
                            if (dataValue.Contains(autoSurfInfo.OddsInfo))
                            {
                                // Stores the first match in the static OddsLink and stops
                                // searching.
                                OddsLink = span;
                                return true;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                return false;
            }


            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Each dot and underscore in OddsInfo is prefixed with two backslashes, so a.b_c
                // becomes a\\.b\\_c in the selector text.
                var cssQuery = string.Format("span[data-selection-key*={0}]", autoSurfInfo.OddsInfo.Replace(".", @"\\.").Replace("_", @"\\_"));
                var navigateValue = JQuery.GetCode(cssQuery, "click()").Replace("$rb", "$"); 
                // Rewrites each .click() in the generated script to [0].click(). This indexes the
                // first matched span and calls its own DOM click, instead of jQuery's click on
                // every match.
                navigateValue = navigateValue.Replace(".click()", "[0].click()");
                browser.Navigate(navigateValue);

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Odds; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }

    }
}
