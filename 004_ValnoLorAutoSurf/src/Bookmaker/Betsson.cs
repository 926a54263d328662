/*
 * Runs a login chain for another betting site without reading the page: PreLogin leads to Login
 * when logging in, or loads the affiliate URL and leads to Event otherwise; Login posts the
 * credentials straight to a login endpoint; Event reloads the event URL and logs that odds must be
 * added by hand. Both test run types start at Event. Every step accepts any URL.
 */
using ValnoLor.AutoSurf;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using System.Collections.Generic;

namespace ValnoLor.AutoSurf.Bookmaker
{
    internal class Betsson : AutoSurfBookmaker
    {
        public Betsson() : base(new ValnoLor.Bookmaker.Betsson())
        {
            this.AutoSurfSupported = true;
        }

        /// <summary>
        /// TestEvent and TestOdds both enter at Event, which reloads the event URL and finishes the
        /// run.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.TestEvent)
            {
                return new Event();
            }
            else if (autoSurfType == AutoSurfType.TestOdds)
            {
                return new Event();
            }
            else
            {
                return new PreLogin();
            }
        }

        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            // Highlights tr rows with td cells in the top-level document, as both frame and
            // document script are empty.
            JQuery.HighlightOddsRow(browser, autoSurfInfo, "tr", "td", "", "", success);
        }

        /// <summary>
        /// Called from AutoSurf when run succeeded and step equals AutoSurfType.TestOdds.
        /// </summary>
        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
            // Don't log-out. This is a test.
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
                // Login posts directly and needs no page loaded first, so this step navigates
                // nothing and returns SuccessRunNext.
                if (autoSurfInfo.DoLogin)
                {
                    return AutoSurfResult.SuccessRunNext;
                }
                else
                {
                    // Navigate to affiliate url
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                    return AutoSurfResult.Success;
                }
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
        /// Runs immediately and needs neither a loaded document nor jQuery, because it never
        /// touches the DOM.
        /// </summary>
        private class Login : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunImmediately; }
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
                // UrlEncode makes each credential safe as a form value before the pair is posted.
                Dictionary<string, string> postValues = new Dictionary<string, string>(1)
                {
                    { "password", System.Web.HttpUtility.UrlEncode(autoSurfInfo.Password) },
                    { "username", System.Web.HttpUtility.UrlEncode(autoSurfInfo.Username) }
                };

                // Sends the form values to the login endpoint, with the sportsbook start page as
                // the second URL argument to NavigateAndPost.
                browser.NavigateAndPost("https://sportsbook.betsson.com/api/common/v1/user-accounts/login", "https://sportsbook.betsson.com/en/", postValues);

                // Success is returned without checking whether the login was accepted.
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }
        }

        private class Event : AutoSurfStep
        {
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
            /// Event never clicks odds; it reloads the event URL and leaves adding odds to the
            /// user.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Start over
                browser.Navigate(autoSurfInfo.Url.OriginalString);

                AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Cannot add odds to betslip, please verify and add manually.");

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A user retry of this step is mapped to a TestEvent run, which re-enters here.
            /// </summary>
            public override AutoSurfType UserRetryStep { get { return AutoSurfType.TestEvent; } }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
