/*
 * A bookmaker flow bound to the WorldSportsExchange bookmaker, with the same PreLogin, Login,
 * Event and Odds chain as the other bookmakers but with minimal step bodies. Login only detects an
 * existing session and leaves entering credentials to the user, Event does nothing, and Odds
 * verifies a fixed odds string between two highlights. It shows each hook a step overrides: when
 * it may start, which URL it waits for, whether it needs jQuery, where a user retry resumes and
 * which step follows.
 */
using System;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Bookmaker;
using Gecko.DOM;
using Gecko;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    /// <summary>
    /// AutoSurf class
    /// </summary>
    internal class Template : AutoSurfBookmaker
    {
        public Template()
            : base(new ValnoLor.Bookmaker.WorldSportsExchange())
        {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// Override for returning autosurf class types
        /// </summary>
        /// <returns></returns>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            // Only Event and Odds can be resumed directly; every other type maps to PreLogin.
            switch (autoSurfType)
            {
                case AutoSurfType.Event:                    return new Event();

                case AutoSurfType.Odds:                     return new Odds();

                default:                                    return new PreLogin(); 
            }
        }

        /// <summary>
        /// Highlight the correct row (javascript)
        /// </summary>
        /// <param name="browser"></param>
        /// <param name="autoSurfInfo"></param>
        /// <param name="success"></param>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            // The empty optionalTarget means the generated highlight code searches from body with
            // no extra context argument.
            string customSelector = string.Empty;
            string rowTag = "tr";
            string oddsTag = "td";
            string optionalTarget = string.Empty;

            JQuery.HighlightOddsRow(browser, autoSurfInfo, rowTag, oddsTag, optionalTarget, customSelector, success);
        }

        /// <summary>
        /// Just for testing purposes
        /// </summary>
        /// <param name="browser"></param>
        /// <param name="autoSurfInfo"></param>
        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
        }
      
        /// <summary>
        /// First step; it runs immediately and accepts any URL.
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

            /// <summary>
            /// Run method
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {              
                //Navigate to the link
                if(autoSurfInfo.DoLogin)
                    browser.Navigate("http://www.bookmaker.com");
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// Moves to following step based on result
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Mirrors the DoLogin branch in Run: a login navigation leads to Login, an
                // affiliate navigation goes straight to Event.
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
                // The session counts as active when the text of any div contains the username.
                bool alreadyLoggedIn = browser.Document.GetElementsByTagName("div").GetElementsByContainsText(autoSurfInfo.Username).Count > 0;
                if (alreadyLoggedIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    // SuccessRunNext skips past the manual login and moves on to Event.
                    return AutoSurfResult.SuccessRunNext;
                }

                //User/pass enter manually
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Event always follows, whether the user logged in by hand or was already logged
                // in.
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
                // Matches a URL containing "/events/", or exactly the enum name "Event" as text.
                return url.Contains("/events/") || url.Equals(AutoSurfType.Event.ToString());
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Nothing is done here; reaching a matching URL is enough to move on to Odds.
                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A user retry from Event resumes at Event.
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
                get { return StartType.RunAfterDocumentCompleted; }
            }
            /// <summary>
            /// The highlight code sent in Run calls the $rb shortcut without replacing it, and this
            /// step declares that it needs jQuery.
            /// </summary>
            public override bool RequiresJQuery { get { return true; } }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return url.Contains("/odds/") || url.Equals(AutoSurfType.Odds.ToString());
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {      
                //HighlightRow
                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, false);

                //Verify if its the selected odds in overview
                decimal odds;

                // The odds text is the constant "1.0", not read from the page; if TryParseToEU
                // rejects it, a FindOddsException is thrown.
                string oddsstr = "1.0";
                if (!OddsUtil.TryParseToEU(oddsstr, out odds))
                    throw new FindOddsException(String.Format("Failed to parse {0} to decimal odds", oddsstr));

                var result = AutoSurfBookmaker.VerifyOdds(odds, autoSurfInfo);
                // Relies on enum ordering: a comparison at or above NoArbWithbetWindow counts as a
                // success.
                bool successResult = result >= Constants.OddsComparisonEnum.NoArbWithbetWindow;

                //HighlightRow
                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, successResult);

                browser.Navigate("javascript: void()"); //just to leave it like this so we know it has run
                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A retry from Odds resumes at Odds, which does not reload the event page.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Odds; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
