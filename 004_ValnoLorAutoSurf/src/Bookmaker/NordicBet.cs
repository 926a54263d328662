/*
 * Drives a browser through the NordicBet betting flow as a chain of steps: a pre-login navigation,
 * an optional login that fills the form through javascript: URLs, an event page load, and an odds
 * step. The odds step reads the price from a button inside the sportsbook iframe, verifies it and
 * clicks it. Each step states when it may start, which URL it waits for and which step follows,
 * and GetStep lets a run resume at Event or Odds. The AutoSurfInfo passed to every step carries
 * the target URL, the credentials and the OddsInfo identifier that locates the odds element.
 */
using Gecko;
using Gecko.DOM;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using System;
using System.Linq;
using System.Web;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    /// <summary>
    /// NordicBet Autosurf
    /// 
    /// Url: http://www.nordicbet.com/
    /// Odds: http://www.nordicbet.com/odds/
    /// </summary>
    class NordicBet : AutoSurfBookmaker
    {
        public NordicBet()
            : base(new ValnoLor.Bookmaker.NordicBet())
        {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// Event and Odds get their own steps; every other type, the login types included, starts
        /// again from PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            switch (autoSurfType)
            {
                case AutoSurfType.Event:    return new Event();

                case AutoSurfType.Odds:     return new Odds();
                
                default:                    return new PreLogin();
            }
        }

        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            // OddsInfo must hold at least two non-empty comma-separated parts, or indexing [1]
            // throws; for example "abc,123" yields "abc" and "123".
            string[] fragmentSplit = autoSurfInfo.OddsInfo.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            var fragmentId = fragmentSplit[0];
            var rowId = fragmentSplit[1];

            // Builds an attribute-contains selector, so row part "123" becomes [id*='123'] and
            // matches any element whose id contains 123.
            var customSelector = string.Format("[id*='{0}']", rowId);

            JQuery.HighlightOddsRow(browser, autoSurfInfo, "tr", "span", String.Empty, customSelector, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
        }

        /// <summary>
        /// First step; it runs at once and accepts any URL, so navigation starts without waiting
        /// for a page.
        /// </summary>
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
                // With login, the target URL is trimmed at "odds" so the browser opens the site
                // rather than the odds page; without login, the affiliate link is opened instead.
                if (autoSurfInfo.DoLogin)
                    browser.Navigate(StringHelper.TrimStringAfterAndIncluding(autoSurfInfo.Url.AbsoluteUri, "odds")); //cut after odds
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // DoLogin decides the branch here in the same way as in Run, so the navigation and
                // the next step always agree.
                if (autoSurfInfo.DoLogin)
                    return new Login();
                else
                    return new Event();
            }
        }

        /// <summary>
        /// Login step
        /// </summary>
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

            public override bool RequiresJQuery { get { return false; } }
            
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // A "logout noroute" element in the top document means a session already exists;
                // the form is then skipped and SuccessRunNext moves straight on to Event.
                bool alreadyLoggedIn = browser.Window.Document.GetElementsByClassName("logout noroute").Length > 0;
                if (alreadyLoggedIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                string code; 

                //enter user/pass
                code = JQuery.GetCode("#tbUsername", String.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username))).Replace(JQuery.Shortcut, "$");
                browser.Navigate(code);
                // The password goes in the same way; both fields must be filled before the click
                // that follows.
                code = JQuery.GetCode("#tbPassword", String.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password))).Replace(JQuery.Shortcut, "$");
                browser.Navigate(code);

                //click login
                code = JQuery.GetCode("#loginbutton", "click()").Replace(JQuery.Shortcut, "$");
                browser.Navigate(code);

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

            public override bool RequiresJQuery { get { return false; } }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Event waits until the browser reports a URL containing betssonpalantir.com, then
                // loads the target event page.
                return url.Contains("betssonpalantir.com");
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                browser.Navigate(autoSurfInfo.Url.AbsoluteUri);
                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A user retry from this step resumes at Event.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Event; }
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
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiresJQuery { get { return false; } }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            /// <summary>
            /// Odds starts only once the button can be found; Run looks it up again instead of
            /// caching the result of this check.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var oddsButton = GetOddsButton(browser, autoSurfInfo);

                return oddsButton != null;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var oddsButton = GetOddsButton(browser, autoSurfInfo);

                //verify if odds is what we need
                string oddsStr = oddsButton.TextContent.Trim().Replace(",", ".");
                decimal odds = Decimal.Parse(oddsStr, System.Globalization.CultureInfo.InvariantCulture);
                var result = AutoSurfBookmaker.VerifyOdds(odds, autoSurfInfo);
                // Relies on enum ordering: any comparison at or above NoArbWithbetWindow counts as
                // acceptable. Only then is the button clicked; otherwise Failed is returned and
                // nothing is clicked.
                bool successResult = result >= Constants.OddsComparisonEnum.NoArbWithbetWindow;

                if (successResult)
                {
                    oddsButton.Click();
                    return AutoSurfResult.Success;
                }
                else
                    return AutoSurfResult.Failed;



            }

            private GeckoButtonElement GetOddsButton(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // The odds are inside the SportsbookIFrame document. Each missing link in the
                // chain returns null, which keeps RequiredConditionMet false while the frame
                // loads.
                var iframeElement = browser.Document.GetElementById("SportsbookIFrame") as GeckoIFrameElement;
                if (iframeElement == null || iframeElement.ContentWindow == null)
                    return null;
                var sportsBookIFrameDoc = iframeElement.ContentWindow.Document as GeckoDocument;
                if (sportsBookIFrameDoc == null)
                    return null;
                // The event element id is "sid_" followed by the whole OddsInfo, e.g. "sid_123";
                // the first button inside it holds the price.
                var startEventElement = sportsBookIFrameDoc.GetElementById("sid_" + autoSurfInfo.OddsInfo);
                if (startEventElement == null)
                    return null;
                var oddsButton = startEventElement.GetElementsByTagName("button").FirstOrDefault() as GeckoButtonElement;
                return oddsButton;
            }

            /// <summary>
            /// A retry from the odds step goes back to Event, so the event page is loaded again
            /// before the button is looked for.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Event; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
