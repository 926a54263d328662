/*
 * Automates a bookmaker site as a chain of nested AutoSurfStep classes. PreLogin opens the login
 * or affiliate URL, Login fills the form when DoLogin is set, Event opens the bet URL from
 * AutoSurfInfo once a session is shown, and Odds reads the price from the div whose id is
 * OddsInfo. Odds clicks that div when VerifyOdds accepts the price. Login and Event both detect
 * the session by a userlogedin element, and HighlightOddsRow and PostTest do nothing here.
 */
using Gecko.JQuery;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using System;
using System.Linq;

namespace ValnoLor.AutoSurf.Bookmaker
{
    internal class Cashpoint : AutoSurfBookmaker
    {
        public Cashpoint()
            : base(new ValnoLor.Bookmaker.Cashpoint())
        {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// Event and Odds resume mid-chain; any other type restarts at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.Event)
                return new Event();
            else if (autoSurfType == AutoSurfType.Odds)
                return new Odds();
            else
                return new PreLogin();
        }

        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
        }

        /// <summary>
        /// Doubles backslashes before escaping single quotes so the added escapes stay single; null
        /// is returned as is.
        /// </summary>
        private static string EscapeJsString(string value)
        {
            if (value == null)
                return value;

            return value.Replace("\\", "\\\\").Replace("'", "\\'");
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
                if (autoSurfInfo.DoLogin)
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.LoginURL);
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// Without login, the chain skips Login and goes straight to Event, whose URL and
            /// condition checks then always pass.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();
                else
                    return new Event();
            }
        }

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
                // Login runs only when the URL equals LoginURL exactly, so a redirect or an
                // appended query string keeps it waiting.
                return url.Equals(autoSurfInfo.AutoSurfBookmaker.Bookmaker.LoginURL);
            }
            
            public override bool RequiresJQuery
            {
                get
                {
                    return false;
                }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (!autoSurfInfo.DoLogin)
                {
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                    return AutoSurfResult.Success;
                }

                // An element with id userlogedin marks an active session: the form is skipped and
                // SuccessRunNext returned.
                var alreadyLoginIn = browser.Document.GetElementById("userlogedin") != null;

                if (alreadyLoginIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }
                else
                {
                    // Writes the escaped credentials and clicks the login button; $rb is rewritten
                    // to $ so the page's own $ runs each snippet.
                    var jqueryCode = JQuery.GetCode("#login_user", string.Format("val('{0}')", EscapeJsString(autoSurfInfo.Username))).Replace("$rb", "$");
                    browser.Navigate(jqueryCode);

                    jqueryCode = JQuery.GetCode("#login_password", string.Format("val('{0}')", EscapeJsString(autoSurfInfo.Password))).Replace("$rb", "$");
                    browser.Navigate(jqueryCode);

                    jqueryCode = JQuery.GetCode("#login_button", "click()").Replace("$rb", "$");
                    browser.Navigate(jqueryCode);

                    return AutoSurfResult.Success;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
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
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // With login, Event waits on the login page itself, where the login result is shown,
                // before leaving for the bet URL.
                return !autoSurfInfo.DoLogin || url == autoSurfInfo.AutoSurfBookmaker.Bookmaker.LoginURL;
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Without login, no further condition applies.
                return browser.Document.GetElementById("userlogedin") != null || !autoSurfInfo.DoLogin;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Opens the bet URL carried in AutoSurfInfo; Odds then waits for a URL on the
                // group bet page.
                browser.Navigate(autoSurfInfo.Url.OriginalString);

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get
                {
                    return AutoSurfType.Event;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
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
                get { return StartType.RunAfterDocumentCompleted; }
            }

            /// <summary>
            /// The ExecuteJS snippets in Run call $, so this step asks for jQuery.
            /// </summary>
            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return url.Contains("bets/xtra.html?group");
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Divs are matched by an id equal to OddsInfo, and only the first match is used.
                var elements = browser.Document.GetElementsByTagName("div")
                    .GetElementsByAttribute("id", autoSurfInfo.OddsInfo);



                // FirstOrDefault yields null when no div has the OddsInfo id, and Failed is then
                // returned.
                var element = elements.FirstOrDefault();

                if (element == null)
                    return AutoSurfResult.Failed;

                decimal odds;

                string oddsStr;

                // With more than four child nodes the price is the trimmed text of the fourth
                // child, at index 3; otherwise it is the whole div's text. A div with five child
                // nodes yields ChildNodes[3], and one with four or fewer yields its full text.
                if (element.ChildNodes.Length > 4)
                    oddsStr = element.ChildNodes[3].TextContent.Trim();
                else
                    oddsStr = element.TextContent.Trim();

                
                if (!OddsUtil.TryParseToEU(oddsStr, out odds))
                    throw new FindOddsException(string.Format("Failed to parse {0} to decimal odds", oddsStr));

                // Acceptance relies on enum order: any result at or above SortOfEqual allows the
                // click.
                var isOddsAccepted = AutoSurfBookmaker.VerifyOdds(odds, autoSurfInfo);

                var shouldClick = isOddsAccepted >= OddsComparisonEnum.SortOfEqual;

                // Clicks every element with class sportbet_rate_over except the target, whatever
                // the odds check returned, before the target is considered.
                browser.ExecuteJS(string.Format("$('.sportbet_rate_over[id != \"{0}\"]').click()", autoSurfInfo.OddsInfo));

                // The target is clicked only when accepted and not already carrying
                // sportbet_rate_over, so an already-marked target is not clicked a second time.
                if (shouldClick && !element.Attributes["class"].NodeValue.Contains("sportbet_rate_over"))
                {
                    browser.ExecuteJS(string.Format("$('#{0}').click()", autoSurfInfo.OddsInfo));
                }

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get
                {
                    return AutoSurfType.Odds;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }    
}
