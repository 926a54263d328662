/*
 * Drives the Youwin flow through a chain of steps. PreLogin opens a login-popup page or the
 * affiliate URL, Login fills the popup fields, Event loads the target event page, and Clear clicks
 * the bet slip's "Remove" links. Odds waits for the empty bet slip marker, reads and verifies the
 * decimal price, highlights the row and clicks the selection. GetStep maps the Odds type to Clear,
 * so a resume at Odds first empties the slip.
 */
using Gecko;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Logging;
using System;
using System.Collections.Concurrent;
using System.Web;
using System.Windows.Forms;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    /// <summary>
    /// Youwin AutoSurf
    /// 
    /// Url: https://www.youwin.com/
    /// Odds: https://www.youwin.com/popular-betting
    /// </summary>
    internal class Youwin : AutoSurfBookmaker
    {
        public Youwin()
            : base(new ValnoLor.Bookmaker.Youwin())
        {
            AutoSurfSupported = true;
        }
        
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            switch (autoSurfType)
            {
                case AutoSurfType.Event:                return new Event();
                // Resuming at Odds starts with Clear, so an old pick is removed before the new one
                // is added.
                case AutoSurfType.Odds:                 return new Clear();
                default:                                return new PreLogin();
            }
        }

        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string customSelector = string.Empty;
            // Youwin rows are div elements, not table rows; odds cells are td.
            string rowTag = "div";
            string oddsTag = "td";
            string optionalTarget = string.Empty;

            JQuery.HighlightOddsRow(browser, autoSurfInfo, rowTag, oddsTag, optionalTarget, customSelector, success);
        }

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

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    browser.Navigate("https://www.youwin.com/?displayLoginPopup=true"); //This will present a login popup
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Follows the same DoLogin test as Run, so the popup page leads to Login and the
                // affiliate page to Event.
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
            public override bool RequiresJQuery { get { return false; } }
            
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The session counts as active when the text of any div contains the username; the
                // popup fields are then skipped.
                bool alreadyLoggedIn = browser.Document.GetElementsByTagName("div").GetElementsByContainsText(autoSurfInfo.Username).Count > 0;
                if (alreadyLoggedIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                string code;
               
                 //user
                code = JQuery.GetCode("#modCustLoginIFrameUsername", String.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username))).Replace("$rb", "$");
                browser.Navigate(code);

                //pass
            
                code = JQuery.GetCode("#modCustLoginIFramePassword", String.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password))).Replace("$rb", "$");
                browser.Navigate(code);
                
                //click login
                code = JQuery.GetCode("#loginButton", "click()").Replace("$rb", "$");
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
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Loads the target event page; any URL is accepted, so this runs on the first
                // completed document after login or PreLogin.
                browser.Navigate(autoSurfInfo.Url.AbsoluteUri);
                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A retry from Event resumes at Event.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Event; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Clear();
            }
        }

        private class Clear : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }
            public override bool RequiresJQuery { get { return false; } }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                //Clear betslip for first pick
                string code = JQuery.GetCode("a[title=Remove]", "click()").Replace("$rb", "$");
                // jQuery click() acts on every matched element, so each "Remove" link in the slip
                // is clicked; Odds then waits for the empty slip marker.
                browser.Navigate(code);

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A retry from Clear goes back to Event, so the event page is reloaded before the slip
            /// is cleared.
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
            /// <summary>
            /// Odds starts only once a betSlipEmpty element exists, that is, after Clear has
            /// emptied the slip.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                //if element exists, that means it ran OK
                if (browser.Document.GetElementById("betSlipEmpty") != null)
                {
                    return true;
                }

                    return false;
            }

            public override bool RequiresJQuery { get { return false; } }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                //HighlightRow
                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, false);

                decimal odds;
               
                //Look for selected options
                //Id selected option id for OddsInfo with EU prefix - should be unique
                string oddsstr="";
                // Finds the div whose id is OddsInfo, then its spans, then the first whose class
                // contains " EU" (with a leading space). Any failure in this chain, such as a
                // missing element or an empty list, is caught and logged, and oddsstr stays empty
                // for the parse check below.
                try
                {
                    oddsstr = ((GeckoNode)((GeckoDomDocument)browser.Document).GetElementsByTagName("div").GetElementById(autoSurfInfo.OddsInfo).GetElementCollectionByTagName("span").GetElementsByContainsAttribute("class", " EU")[0]).TextContent;
                }
                catch
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr,  "Could not find odds.", LogLevel.Error);
                }

                // If the text is not valid odds, a FindOddsException stops the step before any
                // highlight or click.
                if (!OddsUtil.TryParseToEU(oddsstr, out odds))
                    throw new FindOddsException(String.Format("Failed to parse {0} to decimal odds", oddsstr));

                var result = AutoSurfBookmaker.VerifyOdds(odds, autoSurfInfo);
                // Relies on enum ordering: any comparison at or above NoArbWithbetWindow counts as
                // a success.
                bool successResult = result >= Constants.OddsComparisonEnum.NoArbWithbetWindow;

                //HighlightRow
                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, successResult);
               
                // Clicks the anchor inside the OddsInfo element whether or not verification
                // passed; for example OddsInfo "o123" gives the selector "#o123 a". Only the
                // highlight colour reflects the result.
                string code = JQuery.GetCode("#" + autoSurfInfo.OddsInfo + " a", "click()").Replace("$rb", "$");
                browser.Navigate(code);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // The flow ends here, with the selection added to the slip.
                return new AutoSurfFinished();
            }
        }
        
    }
}
