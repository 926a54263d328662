/*
 * Runs a login chain for another betting site: PreLogin loads the event URL when logging in or the
 * affiliate URL otherwise, Login waits for the password field, fills fixed username and password
 * fields and clicks the login button, and Event just reloads the event URL. Both test run types
 * start at Event. No odds are picked: after submitting the form Login logs a note to verify and
 * add odds by hand, and both Login and Event end the run.
 */
using Gecko;
using ValnoLor.AutoSurf;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using System.Diagnostics;
using System.Web;

namespace ValnoLor.AutoSurf.Bookmaker
{
    internal class BetSafe : AutoSurfBookmaker
    {
        public BetSafe() : base(new ValnoLor.Bookmaker.BetSafe())
        {
            this.AutoSurfSupported = true;

        }

        /// <summary>
        /// TestEvent and TestOdds both enter at Event, which only reloads the event URL and
        /// finishes.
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
            string documentScript = string.Empty;
            string parentTagName = "tr";
            string childTagName = "td";

            // An empty frame name makes the highlight search the top-level document rather than an
            // iframe.
            string parentFrameName = string.Empty;

            JQuery.HighlightOddsRow(browser, autoSurfInfo, parentTagName, childTagName, parentFrameName, documentScript, success);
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

            /// <summary>
            /// Both branches navigate and return Success; they differ only in the target URL.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                {
                    // Navigate to autoSurfInfo.Url
                    browser.Navigate(autoSurfInfo.Url.OriginalString);

                    return AutoSurfResult.Success;
                }
                else
                {
                    // Navigate to affiliate url
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                    return AutoSurfResult.Success;
                }
            }

            /// <summary>
            /// Without login the chain skips Login and goes to Event.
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
            /// <summary>
            /// Counts polls that found the password field; it belongs to the instance and is never
            /// reset.
            /// </summary>
            private int timesConditionMet = 0;

            public override string ToString()
            {
                return "Login";
            }

            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            /// <summary>
            /// Polls where the field is present each add one and return false; once the count
            /// reaches 16, the next poll returns true without checking the page. Polls without the
            /// field add nothing, and any exception returns false so polling continues.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                try
                {
                    if (timesConditionMet > 15)
                    {
                        System.Diagnostics.Debug.WriteLine("condition met");
                        return true;
                    }

                    bool required = browser.Document.GetElementById("tbPassword") != null;
                    if (required) timesConditionMet++;
                    System.Diagnostics.Debug.WriteLine("condition met " + timesConditionMet);
                    return false;
                }
                catch { return false; }
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Guard for a run without login; PreLogin only routes here when DoLogin is set.
                if (!autoSurfInfo.DoLogin)
                    return AutoSurfResult.SuccessRunNext;

                // An element with id "account-username" is taken as a sign of an existing session.
                bool alreadyLoggedIn = browser.Document.GetElementById("account-username") != null;
                if (!alreadyLoggedIn)
                {
                    string code;

                    // The username and password are escaped with JavaScriptStringEncode so they
                    // fit inside the single-quoted val('...') call; the fields use fixed ids.
                    code = JQuery.GetCode("#tbUsername", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username)));
                    code = code.Replace("$rb", "$");
                    browser.Navigate(code);


                    code = JQuery.GetCode("#tbPassword", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password)));
                    code = code.Replace("$rb", "$");
                    browser.Navigate(code);

                    // The click comes after both fields are filled so the submitted form carries
                    // them.
                    code = JQuery.GetCode("div[class=loginbtn]", "click()");
                    code = code.Replace("$rb", "$");
                    browser.Navigate(code);

                    Log(autoSurfInfo.BookieNr, "Verify odds and add manually.");

                    return AutoSurfResult.Success;
                }
                else
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }
            }

            /// <summary>
            /// Login always ends the run, whether it submitted the form or found a session.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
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
            /// Reloads the event URL and then finishes; no odds are looked for.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                browser.Navigate(autoSurfInfo.Url.OriginalString);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
