/*
 * Drives one bet selection on a betting site through a chain of steps run in an embedded Gecko
 * browser. GetStep picks the entry step. A full run starts at PreLogin, which opens the event page
 * when logging in, or the affiliate URL otherwise. From there the chain goes through Login and
 * PostLogin, or straight to Event. Every path ends at Odds, which reads the price from the link
 * tagged with OddsInfo, checks it with VerifyOdds and clicks it when the check passes. Each step's
 * GetNextStep creates the next step, and UserRetryStep names where a user retry re-enters through
 * GetStep.
 */
using System;
using System.Linq;
using Gecko;
using Gecko.Collections;
using Gecko.DOM;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Logging;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    public class LadbrokesAU : AutoSurfBookmaker
    {
        public LadbrokesAU() : base(new ValnoLor.Bookmaker.LadbrokesAU()) { AutoSurfSupported = true; }

        /// <summary>
        /// Maps a retry entry point to a fresh step: RedrinkStep restarts at Event, OddsStep at
        /// Odds, and any other value at PreLogin for a full run. Every step in this class names
        /// RedrinkStep as its UserRetryStep, so a user retry reloads the event page instead of
        /// logging in again.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.RedrinkStep)
                return new Event();
            if (autoSurfType == AutoSurfType.OddsStep)
                return new Odds();

            return new PreLogin();
        }

        /// <summary>
        /// Hands the shared JQuery helper the row tag tr and cell tag td, with an empty document
        /// expression and no extra script.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string document = string.Empty;
            string extraCode = string.Empty;
            const string containerType = "tr";
            const string rowType = "td";

            JQuery.HighlightOddsRow(browser, autoSurfInfo, containerType, rowType, extraCode, document, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
            
        }

        private class PreLogin : AutoSurfStep
        {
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
                // These are process-wide Gecko user preferences, so they stay in effect for every
                // later step. A value of 0 removes the slow-script time limit for page scripts,
                // and chrome scripts get 60 seconds.
                Gecko.GeckoPreferences.User["dom.max_script_run_time"] = 0;
                Gecko.GeckoPreferences.User["dom.max_chrome_script_run_time"] = 60;

                // With login, the event page itself is opened, so Login fills its form there and
                // no Event step is needed afterwards. Without login, the affiliate URL is opened
                // and GetNextStep continues with Event.
                if (autoSurfInfo.DoLogin)
                    browser.Navigate(autoSurfInfo.Url.OriginalString);
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }
            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.RedrinkStep; }
            }

            /// <summary>
            /// Must agree with the branch in Run: Login follows only when DoLogin is set, and
            /// otherwise Event navigates to the event page.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();

                return new Event();
            }
        }

        private class Login : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Each generated script has "$rb" replaced with "$" so that it calls the page's
                // own jQuery. The values are put inside single quotes, with backslashes and quotes
                // in a credential escaped.
                string navigateString = JQuery.GetCode("#userauth_username", String.Format("val('{0}')", autoSurfInfo.Username.Replace("\\", "\\\\").Replace("'", "\\'"))).Replace("$rb", "$");

                browser.Navigate(navigateString);

                // For example, a password ab'c is written into the script as val('ab\'c'), so the
                // quote does not end the string literal early.
                navigateString = JQuery.GetCode("#userauth_password", String.Format("val('{0}')", autoSurfInfo.Password.Replace("\\", "\\\\").Replace("'", "\\'"))).Replace("$rb", "$");
                browser.Navigate(navigateString);

                // Username, password and click are three separate navigations in this order. The
                // click comes last so that both fields already hold their values when the form is
                // submitted.
                navigateString = JQuery.GetCode("input[name=Login]", "click()").Replace("$rb", "$");
                browser.Navigate(navigateString);

                return AutoSurfResult.Success;
            }
            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.RedrinkStep; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new PostLogin();
            }
        }

        private class PostLogin : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            /// <summary>
            /// Returns true only when the element with id loggedin exists and its inline style
            /// contains "block;". Without that element it returns false and the step keeps waiting.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var element = ((GeckoDomDocument)browser.Document).GetElementById("loggedin");
                if(element != null)
                    return (element.GetAttribute("style").Contains("block;"));

                return false;
            }

            /// <summary>
            /// Does no work of its own; once the condition above holds, SuccessRunNext passes
            /// straight on to Odds, and LogLevelStatus below keeps this step out of the log.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                return AutoSurfResult.SuccessRunNext;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.RedrinkStep; }
            }

            /// <summary>
            /// Goes to Odds directly because PreLogin already opened the event page when DoLogin
            /// was set.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }

            public override LogLevel LogLevelStatus
            {
                get { return LogLevel.NOLOG; }
            }
        }

        private class Event : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Reloads the event URL from AutoSurfInfo; this is also where RedrinkStep retries
                // re-enter.
                browser.Navigate(autoSurfInfo.Url.OriginalString);
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.RedrinkStep; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

        private class Odds : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Looks for anchors whose data-competitorid attribute matches OddsInfo and uses
                // the first match. When there is none, the step logs the participant and returns
                // Failed without throwing.
                var oddsContainer = ((GeckoDomDocument)browser.Document).GetElementsByTagName("a").GetElementsByAttribute("data-competitorid", autoSurfInfo.OddsInfo);
                if(oddsContainer.Count == 0)
                {
                    Log(autoSurfInfo.BookieNr, string.Format("Failed to find odds for {0}", autoSurfInfo.Participant));
                    return AutoSurfResult.Failed;
                }

                string odds = oddsContainer[0].TextContent;
                // The link text can hold a label before the price. For a text such as "Home @
                // 2.50", the part after the first '@' is trimmed to "2.50"; without an '@', the
                // whole text is parsed.
                if (odds.Contains("@"))
                {
                    var arr = odds.Split('@');
                    odds = arr[1].Trim();
                }

                decimal result;
                // A price that cannot be parsed throws FindOddsException, unlike the missing-link
                // case above, which returns Failed.
                if (!OddsUtil.TryParseToEU(odds, out result))
                    throw new FindOddsException(String.Format("Failed to parse {0} to decimal odds", odds));

                var oddsResult = VerifyOdds(result, autoSurfInfo);
                // Comparison results ranked at or above LARGERTHANEXPECTEDODDS count as
                // acceptable, and only then is the same link clicked through the page's jQuery.
                // Success is returned whether or not the click happened.
                bool shouldClick = oddsResult >= Constants.OddsComparisonEnum.LARGERTHANEXPECTEDODDS;

                if (shouldClick)
                {
                    var navigateString = JQuery.GetCode(string.Format("a[data-competitorid={0}]", autoSurfInfo.OddsInfo), "click()").Replace("$rb", "$");
                    browser.Navigate(navigateString);
                }

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.RedrinkStep; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }

    }
}
