/*
 * Runs a short step chain for another betting site: PreLogin restores cached cookies and loads the
 * event URL, Login checks for the username on the page and reloads with cookies when it is
 * missing, and Odds only waits for a matching URL before the run finishes. The class also supplies
 * back and lay colors, a back label and frame-nested odds highlighting. The static marketUrlLoaded
 * flag is shared by every instance: PreLogin clears it, Odds.RequiredUrl sets it on a URL
 * containing "market", and only after that can a "/blank.html" URL let Odds run.
 */
using Gecko;
using ValnoLor.AutoSurf;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Logging;
using System.Drawing;
using System.Linq;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    internal class BetFair : AutoSurfBookmaker
    {
        public BetFair() : base(new ValnoLor.Bookmaker.BetFair())
        {
            this.AutoSurfSupported = true;
        }
        /// <summary>
        /// Static, so it is shared across instances and runs; PreLogin resets it at the start of
        /// each run.
        /// </summary>
        private static bool marketUrlLoaded = false;
        public override Color BackColor { get { return Color.FromArgb(114, 187, 239); } }

        public override Color LayColor { get { return Color.FromArgb(250, 169, 186); } }

        public override string BackString { get { return ValnoLor.Common.Properties.strings.ArbHelper_Back; } }

        /// <summary>
        /// TestEvent and full runs both start at PreLogin, so an event test also goes through
        /// cookies and login; only TestOdds skips straight to Odds.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.TestEvent)
            {
                return new PreLogin();
            }
            else if (autoSurfType == AutoSurfType.TestOdds)
            {
                return new Odds();
            }
            else
            {
                return new PreLogin();
            }
        }

        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string documentScript = string.Empty;
            string parentTagName = "a";
            string childTagName = "div";

            // Evaluates to the document of a frame nested two levels deep, where rows are a
            // elements with div cells.
            string parentFrameName = "window.frames['Content'].frames['main'].document";


            JQuery.HighlightOddsRow(browser, autoSurfInfo, parentTagName, childTagName, parentFrameName, documentScript, success);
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
                // Clears the flag so a URL seen in an earlier run cannot let Odds run early.
                BetFair.marketUrlLoaded = false;
        
                // Set our cookie to Betfair to avoid failed logins after browser has navigated once or twice to Betfair.
                browser.Document.Cookie = CookieCache.Load(Constants.BookmakerEnum.BetFair);


                // Load Betfair to set main win url
                browser.Navigate(autoSurfInfo.Url.OriginalString);

                return AutoSurfResult.Success;
            }    

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Login();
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
                // Checks the browser's current URL rather than the url argument; the domain has
                // "sports" removed, so "sports.site" becomes ".site" and pages on other subdomains
                // also match.
                return browser.Url.ToString().Contains(autoSurfInfo.DomainInfo.Domain.Replace("sports", ""));
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                bool loggedIn = false;

                // The first element with class "ssc-myau" is expected to show the account name.
                GeckoNode usernameNode = browser.Document.GetElementsByClassName("ssc-myau").FirstOrDefault();

                if (usernameNode != null)
                {
                    // Both sides are lowercased, so the match ignores case; a missing element or
                    // null text leaves loggedIn false.
                    if (usernameNode.TextContent != null && usernameNode.TextContent.ToLower().Contains(autoSurfInfo.Username.ToLower()))
                        loggedIn = true;
                }

                if (loggedIn)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Logged in successfully", LogLevel.Information);

                    return AutoSurfResult.SuccessRunNext;
                }
                else
                {
                    // Not logged in: the error is logged, the cached cookie set again and the
                    // event URL reloaded, returning Success after that navigation.
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Not logged in", LogLevel.Error);

                    // Set our cookie to Betfair to avoid failed logins after browser has navigated once or twice to Betfair.
                    browser.Document.Cookie = CookieCache.Load(Constants.BookmakerEnum.BetFair);

                    // Try again
                    browser.Navigate(autoSurfInfo.Url.OriginalString);
                    return AutoSurfResult.Success;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Equality, not ordering: only a SupportedToStep of exactly Login ends the run
                // here, and any other value goes on to Odds.
                if (autoSurfInfo.DomainInfo.SupportedToStep == AutoSurfType.Login)
                    return new AutoSurfFinished();
                else
                    return new Odds();
            }
        }

        /// <summary>
        /// Does no page work; it only waits for a URL that shows the market page has loaded.
        /// </summary>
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
                get { return true; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // A url equal to the text of TestOdds is accepted directly, as the existing note
                // says for start and cancel.
                if (url.Equals(AutoSurfType.TestOdds.ToString()))
                    return true; // used by AutoSurf cancel/start

                else if (url.Contains("market"))
                {
                    // The first URL containing "market" is rejected but sets the flag, so later
                    // URLs can be matched.
                    BetFair.marketUrlLoaded = true; // first request includes "market" - main url is now set
                    return false;
                }
                else if (BetFair.marketUrlLoaded && url.Contains("/blank.html"))
                    return true;

                return false;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Nothing is done here; reaching Run is the whole purpose of this step before
                // AutoSurfFinished.
                return AutoSurfResult.Success;
            }

      

            public override AutoSurfType UserRetryStep { get { return AutoSurfType.TestOdds; } }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
