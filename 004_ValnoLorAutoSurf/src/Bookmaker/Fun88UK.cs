/*
 * Walks a browser from the Fun88 UK home page, through an optional login, to the sportsbook, then
 * points the sportsbook iframe at a deep link for the chosen line and asks the user to verify the
 * odds. A normal run goes PreLogin, Login and PostLogin (only with DoLogin), SportsBook, PreEvent,
 * Event, Odds and AutoSurfFinished. SportsBook and Event count how often their check is called and
 * let the chain on only after a set number of calls; their counters start at zero per instance
 * because every GetNextStep creates a new step. The static fields are shared by all Fun88UK
 * instances and are overwritten by each PreLogin run.
 */
using System.Linq;
using System.Web;
using ValnoLor.Bookmaker;
using ValnoLor.Bookmaker.OddsProvider.SBTech;
using ValnoLor.Common;
using ValnoLor.Logging;

namespace ValnoLor.AutoSurf.Bookmaker
{
    /// <summary>
    /// Fun88UK uses the same chain as TLCBetUK, with Fun88 hosts and selectors. The static
    /// _autoSurfData is set in PreLogin; Event reads the line from its own run's AutoSurfInfo.
    /// </summary>
    class Fun88UK : AutoSurfBookmaker
    {
        /// <summary>
        /// Static, so successive or concurrent runs share one copy; whichever PreLogin ran last
        /// decides the values.
        /// </summary>
        private static AutoSurfData _autoSurfData;
        /// <summary>
        /// Both links are built by SetAutoSurfData from DomainInfo.Domain and use plain http.
        /// </summary>
        private static string _homeLink;
        private static string _deepLink;

        public Fun88UK() : base(new ValnoLor.Bookmaker.Fun88UK())
        {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// DataTest jumps straight to the event iframe. DepositAndOddsTest only shows the odds
        /// warning.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            // Every UserRetryStep in this class returns DataTest or DepositAndOddsTest, and this
            // method maps those to Event and Odds.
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
            // Empty prefix: no frame document is put in front of the row lookup code, unlike the
            // mainFrame prefix used for the non-UK site.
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
            /// Stores the bet data before anything else.
            /// Login starts from the fixed UK home page rather than from _homeLink.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                SetAutoSurfData(autoSurfInfo);

                // With DoLogin the next step is Login, which needs this page; otherwise the
                // affiliate page leads to SportsBook.
                if (autoSurfInfo.DoLogin)
                {
                    browser.Navigate("https://www.fun88.co.uk/en-gb/");
                }
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // The cast is required because the two branches of the conditional have different
                // types; the branch matches the page Run opened.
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
                // Login becomes ready once a session marker is present or the username field has
                // rendered; before either appears it returns false.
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
                // Any element with class info-detail counts as logged in; Any() makes this a
                // presence test only.
                return browser.Document.GetElementsByClassName("info-detail").Any();
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl,
                AutoSurfInfo autoSurfInfo)
            {
                // Checked again here since RequiredConditionMet also passes when only the username
                // field exists; on a hit the form is skipped and SuccessRunNext is returned.
                if (AlreadyLoggedIn(browser))
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                // Inputs are picked by name; credentials pass through JavaScriptStringEncode so a
                // quote cannot end the val('...') literal. This code is not rewritten with Replace
                // as in Fun88, and this step declares RequiresJQuery true.
                var code = JQuery.GetCode("input[name=username]", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username)));
                browser.Navigate(code);

                code = JQuery.GetCode("input[name=password]", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password)));
                browser.Navigate(code);

                // input[class=btn] matches only when the class attribute is exactly btn, so a
                // button carrying extra classes is not clicked.
                code = JQuery.GetCode("input[class=btn]", "click()");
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
                // Returns Success without acting, so this step only adds a wait for the document
                // loaded after the login click before SportsBook starts counting.
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                // Maps through GetStep to Event, so a user retry skips the sportsbook navigation
                // and goes straight to the iframe deep link.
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
                // Post-increment compares the old value: calls 1 to 9 see 0 to 8 and return false,
                // the 10th sees 9 and returns true, and every later call also returns true.
                return _timesConditionMet++ > 8;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Fixed UK sportsbook address, not built from DomainInfo or the static links.
                browser.Navigate("https://www.fun88.co.uk/en-gb/sportsbook");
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
                return url.StartsWith("https://www.fun88.co.uk/");
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // No action; the step only gates Event on the URL and a completed document.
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
                get { return StartType.RunWhenConditionMet; }
                  
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // The url is ignored: the counter returns false for the first 11 calls (old values
                // 0 to 10) and true from the 12th call on.
                return _timesConditionMet++ > 10;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl,
                          AutoSurfInfo autoSurfInfo)
            {
                var code = JQuery.GetCode("iframe[src*=fun88]",
                                          "attr('src', 'https://sb.fun88.co.uk/goto.aspx?LineID=" +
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
                // Logged at Warning while the other steps declare Info; Success is returned
                // without reading the betslip, and GetNextStep ends the chain.
                Log(autoSurfInfo.BookieNr, "Wait for betslip to load and verify odds manually", LogLevel.Warning);
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                // Maps through GetStep back to Odds, so a retry only repeats this warning.
                get { return AutoSurfType.DepositAndOddsTest; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
