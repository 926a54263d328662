/*
 * Drives a Betfred browser session along the chain PreLogin, then Login or Event depending on
 * DoLogin, then Odds, then AutoSurfFinished. GetStep picks the entry step by AutoSurfType. Login
 * types the credentials into the page by navigating the browser to jQuery snippets, so no form
 * post is built here. Event builds the betting URL by filling the event URL template with the four
 * comma-separated parts of OddsInfo. Odds does not read or check any price; it only logs a request
 * for the user to verify the odds by hand.
 */
using System;
using System.Web;
using Gecko;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Logging;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    internal class Betfred : AutoSurfBookmaker
    {
        public Betfred()
            : base(new ValnoLor.Bookmaker.Betfred())
        {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// Event and Odds map to their own steps; any other type starts at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            switch (autoSurfType)
            {
                case AutoSurfType.Event:
                    return new Event();
                case AutoSurfType.Odds:
                    return new Odds();
                default:
                    return new PreLogin();
            }
        }

        /// <summary>
        /// Url.OriginalString serves as a format string with placeholders {0} to {3}, and OddsInfo
        /// must split into at least four parts. For example, "a,b,c,d" with ".../{0}/{1}/{2}/{3}"
        /// gives ".../a/b/c/d". Parts beyond the fourth are ignored, and fewer than four throw
        /// IndexOutOfRangeException.
        /// </summary>
        internal static string GetBettingUrl(AutoSurfInfo autoSurfInfo)
        {
            var infoSplit = autoSurfInfo.OddsInfo.Split(',');

            return String.Format(autoSurfInfo.Url.OriginalString, infoSplit[0], infoSplit[1], infoSplit[2],
                                 infoSplit[3]);
        }

        /// <summary>
        /// Rows are matched as tr and header cells as td. The empty table selector and empty header
        /// condition go unchanged to JQuery.HighlightOddsRow.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            const string tableSelector = "";
            const string rowSelector = "tr";
            const string headerSelector = "td";
            const string headerCondition = "";

            JQuery.HighlightOddsRow(browser, autoSurfInfo, rowSelector, headerSelector, headerCondition, tableSelector, success);
        }


        /// <summary>
        /// Overrides the post-test hook with no action for this bookmaker.
        /// </summary>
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
                // With login, the site root from DomainInfo.Domain is opened instead of the event
                // URL. Without login, the affiliate URL is opened.
                if (autoSurfInfo.DoLogin)
                {
                    browser.Navigate(autoSurfInfo.DomainInfo.Domain);
                }
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();

                return new Event();;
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
                return true;
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // An element with id getChipsHeader counts as a live session. In that case the
                // step returns SuccessRunNext rather than Success.
                bool loggedIn = ((GeckoDomDocument) browser.Document).GetElementById("getChipsHeader") != null;
                if (loggedIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                // Each action is built by JQuery.GetCode with "$rb" replaced by "$", matching this
                // step's RequiresJQuery of false. The snippets open the login form, fill the user
                // name, fill the password, then click the login button, in that order.
                var jQuery = JQuery.GetCode("a[class=login]", "click()").Replace("$rb", "$");
                browser.Navigate(jQuery);

                // JavaScriptStringEncode keeps quotes in the credentials from breaking the
                // val('...') literal; for example, O'Neil becomes O\'Neil.
                jQuery = JQuery.GetCode("#LoginUserName", String.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username))).Replace("$rb", "$");
                browser.Navigate(jQuery);

                jQuery = JQuery.GetCode("#LoginPassword", String.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password))).Replace("$rb", "$");
                browser.Navigate(jQuery);

                jQuery = JQuery.GetCode("#login-button", "click()").Replace("$rb", "$");
                browser.Navigate(jQuery);

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// After login the flow continues to Event, which rebuilds the betting URL.
            /// </summary>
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

            /// <summary>
            /// GetBettingUrl throws if OddsInfo has fewer than four parts or the template is not a
            /// valid format string.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                string bettingUrl = GetBettingUrl(autoSurfInfo);

                browser.Navigate(bettingUrl);

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A user retry of this step resumes at Event.
            /// </summary>
            public override AutoSurfType UserRetryStep { get { return AutoSurfType.Event; } }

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
                // Builds the message only; no price is read. HasLimit adds the stake hint for odds
                // types with a spread or limit. The message is logged at Information level, and
                // the step always succeeds.
                string info = "Please verify odds manually.";
                if( Constants.OddsType.HasLimit(autoSurfInfo.OddsType))
                    info += " For odds with spread/limits enter stake and press 'check bet' to verify spread/limit.";

                Log(autoSurfInfo.BookieNr, info, LogLevel.Information);
                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A user retry resumes at Odds, which only repeats the message.
            /// </summary>
            public override AutoSurfType UserRetryStep { get { return AutoSurfType.Odds; } }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
