/*
 * Drives the Unibet flow through four steps. PreLogin opens the target or the affiliate URL, and
 * Login fills the form with jQuery calls unless a balance element shows an existing session. Event
 * rebuilds the target path on whatever host the browser ended up on. Odds only logs a request to
 * locate the odds manually, and Event ends the flow early when the domain's SupportedToStep lies
 * below Odds.
 */
using Gecko;
using Gecko.DOM;
using Gecko.Interop;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using System;
using System.Linq;
using System.Web;

namespace ValnoLor.AutoSurf.Bookmaker
{
    /// <summary>
    /// Unibet Autosurf
    /// 
    /// Url: https://www.unibet.com
    /// Odds: https://www.unibet.com/betting/sports/filter/football/all/matches
    /// </summary>
    internal class Unibet : AutoSurfBookmaker
    {
        public Unibet()
            : base(new ValnoLor.Bookmaker.Unibet())
        {
            AutoSurfSupported = true;
        }
        
        /// <summary>
        /// Event and Odds resume at their own steps; any other type restarts at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            switch (autoSurfType)
            {
                case AutoSurfType.Event:                return new Event();

                case AutoSurfType.Odds:                 return new Odds();

                default:                                return new PreLogin();
            }
        }

        /// <summary>
        /// Rows are tr and odds cells td; empty optionalTarget and customSelector leave the
        /// highlight search rooted at body.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string customSelector = string.Empty;
            string rowTag = "tr";
            string oddsTag = "td";
            string optionalTarget = string.Empty;

            JQuery.HighlightOddsRow(browser, autoSurfInfo, rowTag, oddsTag, optionalTarget, customSelector, success);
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

            /// <summary>
            /// With login, the target URL is opened as originally given (OriginalString, not
            /// normalised); without login, the affiliate link is opened.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                //Navigate to the link
                if (autoSurfInfo.DoLogin)
                    browser.Navigate(autoSurfInfo.Url.OriginalString);
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // The same DoLogin test as in Run picks Login or skips straight to Event.
                if (autoSurfInfo.DoLogin)
                    return new Login();
                else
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
                // A span with class "text total-amount" is taken as a sign of an existing session;
                // login is then skipped with SuccessRunNext.
                bool loggedIn = browser.Document.GetElementsByTagName("span").GetElementsByAttribute("class", "text total-amount").Count > 0;
                if (loggedIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                string code;

                //enter user/pass
                code = JQuery.GetCode("input[name=username]", String.Format("first().val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username))).Replace("$rb", "$");
                browser.Navigate(code);
                
                // The password is entered the same way and JavaScriptStringEncode keeps quotes
                // inside the JS literal; both fields are set before the click.
                code = JQuery.GetCode("input[name=password]", String.Format("first().val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password))).Replace("$rb", "$");
                browser.Navigate(code);

                //click login
                code = JQuery.GetCode("button[data-test-name=btn-login]", "first().click()").Replace("$rb", "$");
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
                // Without login, any URL lets Event run.
                if(!autoSurfInfo.DoLogin)
                    return true;


                // After login, Event waits for a URL containing "betting" and skips any URL
                // containing "demdex".
                return url.Contains("betting") && !url.Contains("demdex");
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                    var uniUri = new Uri(currentUrl);
                    string redirectUrl = autoSurfInfo.Url.Scheme + "://" + uniUri.Host + autoSurfInfo.Url.AbsolutePath + autoSurfInfo.Url.Fragment;
                    browser.Navigate(redirectUrl);

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Event; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Relies on enum ordering: when the domain supports steps only below Odds, the
                // flow ends after Event.
                if(autoSurfInfo.DomainInfo.SupportedToStep < AutoSurfType.Odds)
                    return new AutoSurfFinished();
                else
                    return new Odds();
            }
        }

        /// <summary>
        /// Final step, reached only when the domain supports Odds.
        /// </summary>
        private class Odds : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }
            public override bool RequiresJQuery { get { return true; } }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Only logs at Info level; the user locates and picks the odds by hand.
                AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Locate odds manually");
                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A retry from Odds stays at Odds.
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
