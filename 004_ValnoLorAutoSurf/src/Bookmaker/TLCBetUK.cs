/*
 * Walks a browser from the TLCBet UK home page, through an optional login, to the sportsbook, then
 * points the sportsbook iframe at a deep link for the chosen line and asks the user to verify the
 * odds. A normal run goes PreLogin, Login and PostLogin (only with DoLogin), SportsBook, PreEvent,
 * Event, Odds and AutoSurfFinished. PreLogin fills the static fields first, and its login
 * navigation reads _homeLink from them. SportsBook and Event count calls to their check and let
 * the chain on only after a set number; each new instance starts at zero.
 */
using System.Linq;
using System.Web;
using ValnoLor.Bookmaker;
using ValnoLor.Bookmaker.OddsProvider.SBTech;
using ValnoLor.Common;
using ValnoLor.Logging;

namespace ValnoLor.AutoSurf.Bookmaker
{
    // SBTech
    class TLCBetUK : AutoSurfBookmaker
    {
        /// <summary>
        /// Static and shared by all TLCBetUK instances; each PreLogin run overwrites these values.
        /// </summary>
        private static AutoSurfData _autoSurfData;
        private static string _homeLink;
        private static string _deepLink;

        public TLCBetUK() : base(new ValnoLor.Bookmaker.TLCBetUK())
        {
            AutoSurfSupported = true;
        }

        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            // Retry types from UserRetryStep land here: DataTest resumes at Event,
            // DepositAndOddsTest at Odds.
            if (autoSurfType == AutoSurfType.DataTest)
                return new Event();
            else if (autoSurfType == AutoSurfType.DepositAndOddsTest)
                return new Odds();

            return new PreLogin();
        }

        static void SetAutoSurfData(AutoSurfInfo autoSurfInfo)
        {
            _autoSurfData = new AutoSurfData(autoSurfInfo.OddsInfo);
            _deepLink = "http://" + autoSurfInfo.DomainInfo.Domain + "/sports/goto.aspx?LineID=" + _autoSurfData.LineId;
            _homeLink = "http://" + autoSurfInfo.DomainInfo.Domain + "/en-gb/";
        }

        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string sport = string.Empty;
            string rowTag = "tr";
            string tdTag = "td";
            // Empty prefix: no frame document is placed in front of the row lookup code.
            string prependRowCode = string.Empty;

            JQuery.HighlightOddsRow(browser, autoSurfInfo, rowTag, tdTag, prependRowCode, sport, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
        }

        class PreLogin : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunImmediately; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            /// <summary>
            /// Fills the static data before navigating to _homeLink.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                SetAutoSurfData(autoSurfInfo);

                if (autoSurfInfo.DoLogin)
                {
                    // _homeLink was set by SetAutoSurfData just above, so moving that call below
                    // this line would navigate with the previous run's value, or null on the first
                    // run.
                    browser.Navigate(_homeLink);
                }
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // The cast lets the conditional return either step type; the branch matches the
                // page Run opened.
                return autoSurfInfo.DoLogin ? (AutoSurfStep) new Login() : new SportsBook();
            }
        }

        class Login : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Login becomes ready once a session marker exists or the username field has
                // rendered.
                if (AlreadyLoggedIn(browser))
                {
                    return true;
                }

                return browser.Document.GetElementById("username") != null;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            private bool AlreadyLoggedIn(RebelBrowser browser)
            {
                // Any element with class wallet-info counts as logged in; Any() only tests for
                // presence.
                return browser.Document.GetElementsByClassName("wallet-info").Any();
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl,
                AutoSurfInfo autoSurfInfo)
            {
                // Repeated because RequiredConditionMet also passes on the username field alone; a
                // session here skips the form and returns SuccessRunNext.
                if (AlreadyLoggedIn(browser))
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                // Inputs are chosen by name, and JavaScriptStringEncode keeps each credential
                // inside its val('...') literal; the code is not rewritten with Replace, and this
                // step declares RequiresJQuery true.
                var code = JQuery.GetCode("input[name=username]", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username)));
                browser.Navigate(code);

                code = JQuery.GetCode("input[name=password]", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password)));
                browser.Navigate(code);

                // input[class=btn-red] needs the class attribute to equal btn-red exactly; a
                // button with more classes does not match.
                code = JQuery.GetCode("input[class=btn-red]", "click()");
                browser.Navigate(code);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new PostLogin();
            }
        }

        class PostLogin : AutoSurfStep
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

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Returns Success without acting, so the step only waits for the document loaded
                // after the login click.
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                // On a user retry, GetStep turns this into Event, skipping the sportsbook
                // navigation.
                get { return AutoSurfType.DataTest; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new SportsBook();
            }

            public override LogLevel LogLevelStatus
            {
                get { return LogLevel.Info; }
            }
        }

        class SportsBook : AutoSurfStep
        {
            private int _timesConditionMet;
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Compares the value before incrementing: calls 1 to 9 return false, the 10th and
                // all later calls return true.
                return _timesConditionMet++ > 8;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Fixed sportsbook address, independent of DomainInfo.
                browser.Navigate("https://www.tlcbet.co.uk/en-gb/sportsbook");
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.DataTest; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new PreEvent();
            }
        }

        class PreEvent : AutoSurfStep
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
                return url.StartsWith("https://www.tlcbet.co.uk/");
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // No action; this step only gates Event on the URL and a completed document.
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.DataTest; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }

            public override LogLevel LogLevelStatus
            {
                get { return LogLevel.Info; }
            }
        }

        class Event : AutoSurfStep
        {
            private int _timesConditionMet;
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet;}
                  
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // The url is not read: calls 1 to 11 see 0 to 10 and return false, and from the
                // 12th call on it returns true.
                return _timesConditionMet++ > 10;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl,
                          AutoSurfInfo autoSurfInfo)
            {
                var code = JQuery.GetCode("iframe[src*=tlcbet]",
                                          "attr('src', 'https://sb.tlcbet.co.uk/goto.aspx?LineID=" +
                                          new AutoSurfData(autoSurfInfo.OddsInfo).LineId + "')").Replace("$rb", "$");
                browser.Navigate(code);
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.DataTest; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

        class Odds : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunImmediately; }
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Returns false for every url.
                return false;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Logs a Warning and returns Success without reading the betslip; GetNextStep then
                // ends the chain.
                Log(autoSurfInfo.BookieNr, "Wait for betslip to load and verify odds manually", LogLevel.Warning);
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.DepositAndOddsTest; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
