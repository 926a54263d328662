/*
 * Runs the surf chain for a bookmaker whose sportsbook loads inside an iframe. A full run goes
 * PreLogin, then Login and PostLogin only when DoLogin is set, then SportsBook, PreEvent, Event
 * and Odds. OddsRequest resumes at Event, and OddsVerification resumes at Odds. PreLogin stores
 * the parsed odds data and the derived links in static fields, while Event builds its line id
 * again from the AutoSurfInfo it is given. SportsBook and Event wait by counting calls in
 * per-instance counters, which start over because GetNextStep always returns a new step object.
 */
using System.Linq;
using System.Web;
using Gecko;
using ValnoLor.Bookmaker;
using ValnoLor.Bookmaker.OddsProvider.SBTech;
using ValnoLor.Common;
using ValnoLor.Logging;
using BetBookmaker = ValnoLor.Bookmaker;

namespace ValnoLor.AutoSurf.Bookmaker
{
    internal class _12BetUK : AutoSurfBookmaker
    {
        /// <summary>
        /// These fields are static and shared by every step. They are filled only by PreLogin
        /// through SetAutoSurfData; Event reads the line from its own run's AutoSurfInfo instead.
        /// </summary>
        private static AutoSurfData _autoSurfData;
        /// <summary>
        /// Home page link built by SetAutoSurfData, used by PreLogin when logging in.
        /// </summary>
        private static string _homeLink;
        private static string _deepLink;

        public _12BetUK() : base(new BetBookmaker._12BetUK())
        {
            AutoSurfSupported = true;
        }

        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.OddsRequest)
                return new Event();
            if (autoSurfType == AutoSurfType.OddsVerification)
                return new Odds();
            return new PreLogin();
        }

        /// <summary>
        /// Builds both links from the domain and the parsed line id. For a LineId of 42, the deep
        /// link ends in /sports/goto.aspx?LineID=42 and the home link points at the domain's
        /// /en-gb/ page. Both links use plain http.
        /// </summary>
        private static void SetAutoSurfData(AutoSurfInfo autoSurfInfo)
        {
            _autoSurfData = new AutoSurfData(autoSurfInfo.OddsInfo);

            _deepLink = "http://" + autoSurfInfo.DomainInfo.Domain + "/sports/goto.aspx?LineID=" + _autoSurfData.LineId;
            _homeLink = "http://" + autoSurfInfo.DomainInfo.Domain + "/en-gb/";
        }

        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            var elementClass = string.Empty;
            var elementTag = "tr";
            var elementDataTag = "td";
            // The empty frame string makes the row search run in the top document, on tr rows with
            // td cells and no class filter.
            var containingFrame = string.Empty;

            JQuery.HighlightOddsRow(browser, autoSurfInfo, elementTag, elementDataTag, containingFrame, elementClass, success);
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
                // Has to run before the navigation below, because the home link used for login
                // comes from the static data it sets.
                SetAutoSurfData(autoSurfInfo);

                if (autoSurfInfo.DoLogin)
                {
                    browser.Navigate(_homeLink);
                }
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Without login, the chain skips Login and PostLogin and goes straight to
                // SportsBook.
                var result = autoSurfInfo.DoLogin ? (AutoSurfStep) new Login() : new SportsBook();

                return result;
            }
        }

        private class Login : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            /// <summary>
            /// The step may start either when the account wallet is shown or when the username
            /// field exists. This lets it pass a page that is already signed in, yet not run before
            /// the login form has loaded.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (AlreadyLoggedIn(browser))
                {
                    return true;
                }

                var userBox = ((GeckoDomDocument)browser.Document).GetElementById("username");
                return userBox != null;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            private bool AlreadyLoggedIn(RebelBrowser browser)
            {
                // Any element with the wallet-info class is taken as proof of a signed-in session.
                return ((GeckoDomDocument)browser.Document).GetElementsByClassName("wallet-info").Any();
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (AlreadyLoggedIn(browser))
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                // Each script is built by JQuery.GetCode and run through browser.Navigate.
                // JavaScriptStringEncode escapes quotes, so a value such as O'Neil stays inside
                // the val('...') literal. The order is user name, then password, then a click on
                // the btn-red input.
                var jQuery = JQuery.GetCode("#username", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username)));
                browser.Navigate(jQuery);

                jQuery = JQuery.GetCode("input[name=password]", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password)));
                browser.Navigate(jQuery);

                jQuery = JQuery.GetCode("input[class=btn-red]", "click()");
                browser.Navigate(jQuery);

                return AutoSurfResult.Success;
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
                // Performs no action. The step sits between Login and SportsBook, and a user retry
                // from here restarts at the OddsRequest step, which is Event.
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.OddsRequest; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new SportsBook();
            }

            public override LogLevel LogLevelStatus
            {
                get { return LogLevel.Verbose; }
            }
        }

        private class SportsBook : AutoSurfStep
        {
            /// <summary>
            /// Counts the calls of RequiredConditionMet on this instance only.
            /// </summary>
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
                // The postfix increment compares the old value. Calls with old values 0 to 8
                // return false, so the condition is first met on the tenth call.
                return _timesConditionMet++ > 8;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Opens a fixed sportsbook address, whatever domain DomainInfo holds.
                browser.Navigate("https://www.12bet.uk/en-gb/sportsbook");

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.OddsRequest; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new PreEvent();
            }
        }

        private class PreEvent : AutoSurfStep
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
                // Proceeds only once the loaded address starts with the bookmaker's UK site
                // prefix.
                return url.StartsWith("https://www.12bet.uk/");
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // No action here. The Event step that follows does the work.
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.OddsRequest; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }

            public override LogLevel LogLevelStatus
            {
                get { return LogLevel.Verbose; }
            }
        }

        private class Event : AutoSurfStep
        {
            /// <summary>
            /// This counter is advanced in RequiredUrl rather than in a condition method.
            /// </summary>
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
                // Ignores the address and counts calls instead. Old values 0 to 10 return false,
                // so the twelfth call is the first to allow Run.
                return _timesConditionMet++ > 10;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Repoints the src of the iframe whose src contains 12bet at the sportsbook's goto
                // page for this line. The LineId is parsed fresh from OddsInfo, so LineId 42 gives
                // the query LineID=42.
                var jQuery = JQuery.GetCode("iframe[src*=12bet]", "attr('src', 'https://sb.12bet.uk/goto.aspx?LineID=" + new AutoSurfData(autoSurfInfo.OddsInfo).LineId + "')");

                // The "$rb" token in the generated script is replaced with "$" before the script
                // runs.
                browser.Navigate(jQuery.Replace("$rb", "$"));

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.OddsRequest; }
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
                get { return StartType.RunImmediately; }
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return false;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Only logs at Info level. Selecting the bet and checking the price are left to
                // the user.
                Log(autoSurfInfo.BookieNr, "Wait for betslip to load and verify odds manually", LogLevel.Info);

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                // A user retry from here repeats only this verification step.
                get { return AutoSurfType.OddsVerification; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Ends the chain.
                return new AutoSurfFinished();
            }
        }
    }
}
