/*
 * Drives the embedded Gecko browser through the bookmaker's site as a chain of steps: PreLogin,
 * then Login if DoLogin is set, then Event, then Odds, then AutoSurfFinished. Most steps use
 * RunWhenConditionMet, so the runner polls RequiredConditionMet until the page holds what Run
 * needs. Login fills the form inside the "myAccount" iframe, and both Login and Event use the
 * static LoggedIn check to see whether a session exists. Odds finds the table cell that matches
 * OddsInfo, reads and checks its price, colours it, and clicks it into the betslip when the price
 * is acceptable.
 */
namespace ValnoLor.AutoSurf.Bookmaker
{
    using System;
    using System.Linq;
    using Gecko;
    using Gecko.DOM;
    using Gecko.ValnoLor;

    using ValnoLor.AutoSurf;

    using ValnoLor.Common;
    using ValnoLor.Logging;
    using Constants = ValnoLor.Common.Constants;

    class BoyleSports : AutoSurfBookmaker
    {
        /// <summary>
        /// Passes the matching bookmaker data object to the base class, which supplies LoginURL and
        /// AffiliateURL, and turns auto-surfing on.
        /// </summary>
        public BoyleSports()
            : base(new ValnoLor.Bookmaker.BoyleSports())
        {
            this.AutoSurfSupported = true;
        }

        /// <summary>
        /// Chooses the step to resume at. Event and Odds map to their own steps, and anything else
        /// restarts at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.Event)
                return new Event();

            if (autoSurfType == AutoSurfType.Odds)
                return new Odds();

            return new PreLogin();
        }

        /// <summary>
        /// Looks for the first anchor whose onclick contains "Logout". With no such anchor the user
        /// is not logged in. Otherwise the session counts as logged in unless the anchor's parent
        /// style is exactly "display: none", so any other style text, or none at all, counts as
        /// visible.
        /// </summary>
        public static bool LoggedIn(RebelBrowser browser)
        {
            var iframe = ((GeckoDomDocument) browser.Document).GetElementsByTagName("a").GetElementsByContainsAttribute("onclick", "Logout").FirstOrDefault();
            if (iframe == null)
                return false;

            var style = iframe.Parent.GetAttribute("style");
            return style != "display: none";
        }

        #region "HighlightOddsRow"

        /// <summary>
        /// Highlights the odds row with tr as the row tag and td as the cell tag. The extra
        /// selector and the whitelle argument are left empty here.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string tagName3 = string.Empty;
            string tagName = "tr";
            string tagName2 = "td";
            string whitelle = string.Empty;

            JQuery.HighlightOddsRow(browser, autoSurfInfo, tagName, tagName2, whitelle, tagName3, success);
        }

        #endregion

        /// <summary>
        /// Nothing runs after a test for this bookmaker.
        /// </summary>
        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
        }

        #region "AutoSurfStep"

        /// <summary>
        /// The first step. It runs at once and only starts the navigation, to the login page when
        /// DoLogin is set and to the affiliate page otherwise.
        /// </summary>
        private class PreLogin : AutoSurfStep
        {
            #region Implementation of AutoSurfStep

            public override StartType StartType
            {
                get
                {
                    return StartType.RunImmediately;
                }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.LoginURL);
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                return AutoSurfResult.Success;

            }

            /// <summary>
            /// Checks the same DoLogin flag as Run, so Login only follows a navigation to the login
            /// page.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();
                return new Event();
            }

            #endregion
        }

        /// <summary>
        /// Logs in through the form in the "myAccount" iframe. It runs only on the exact login URL,
        /// once the form or a logged-in session is present.
        /// </summary>
        private class Login : AutoSurfStep
        {
            #region Implementation of AutoSurfStep

            public override StartType StartType
            {
                get
                {
                    return StartType.RunWhenConditionMet;
                }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return url.Equals(autoSurfInfo.AutoSurfBookmaker.Bookmaker.LoginURL);
            }

            /// <summary>
            /// The condition holds either when the form can be reached or when a session already
            /// exists, so Run can take either path.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var formn = this.GetLoginFormn(browser);
                bool loginSuccess = BoyleSports.LoggedIn(browser);

                return formn != null || loginSuccess;
            }

            public override bool RequiresJQuery
            {
                get
                {
                    return false;
                }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // With an existing session the form is not touched. The base class is told, and
                // SuccessRunNext is returned.
                if (BoyleSports.LoggedIn(browser))
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                var form = this.GetLoginFormn(browser);
                // The fields are looked up by id inside the iframe form. Each gets focus before
                // its value is set.
                var user = form.Elements.GetElementById("Username") as GeckoInputElement;
                user.Focus();
                user.Value = autoSurfInfo.Username;

                var passwordbox = form.Elements.GetElementById("Password") as GeckoInputElement;
                passwordbox.Focus();
                passwordbox.Value = autoSurfInfo.Password;

                // Single throws when the form has no submit input or more than one, so the click
                // below only happens with exactly one.
                var submit = form.Elements.GetElementsByAttribute("type", "submit").Single() as GeckoInputElement;
                submit.Focus();
                
                submit.Click();
                return AutoSurfResult.Success;
            }

            /// <summary>
            /// Returns the element with id "form0" from the iframe's own document, not from the top
            /// page. The cast yields null if that element is missing or is not a form.
            /// </summary>
            private GeckoFormElement GetLoginFormn(RebelBrowser browser)
            {
                // FindByName returns null while the iframe is absent, so no form is returned.
                var iframe = browser.Window.IFrames.FindByName<GeckoFrameElement>("myAccount");
                if (iframe == null)
                    return null;
                var form = iframe.ContentWindow.Document.GetElementById("form0") as GeckoFormElement;
                return form;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }

            #endregion
        }

        /// <summary>
        /// Opens the target event page. When logging in, it waits until the login has gone through.
        /// </summary>
        private class Event : AutoSurfStep
        {

            public override string ToString()
            {
                return "Event";
            }

            #region Implementation of AutoSurfStep

            public override StartType StartType
            {
                get
                {
                    return StartType.RunWhenConditionMet;
                }
            }

            public override bool RequiresJQuery
            {
                get
                {
                    return false;
                }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Without login any URL will do. With login the step stays bound to the login URL,
                // because the login completes without leaving it.
                return !autoSurfInfo.DoLogin || url.Equals(autoSurfInfo.AutoSurfBookmaker.Bookmaker.LoginURL);
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // While logging in, the step waits until LoggedIn is true or the body contains the
                // JSON text "msg":"Success". If the browser, its document or the body is null, or
                // if login is not wanted, the condition counts as met.
                if (autoSurfInfo.DoLogin && browser != null 
                    && browser.Document != null && browser.Document.Body != null)
                {
                    var iscomplete = BoyleSports.LoggedIn(browser) || ((GeckoDocument)browser.Document).Body.InnerHtml.Contains("\"msg\":\"Success\"");

                    return iscomplete;
                }

                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Navigates to the event URL held in autoSurfInfo. Odds later matches against this
                // same URL.
                browser.Navigate(autoSurfInfo.Url.OriginalString);

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get
                {
                    return AutoSurfType.Event;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }

            #endregion
        }

        /// <summary>
        /// Finds the requested price cell on the event page, checks the price and adds it to the
        /// betslip when it is acceptable.
        /// </summary>
        private class Odds : AutoSurfStep
        {

            public override string ToString()
            {
                return "Odds";
            }

            #region Implementation of AutoSurfStep

            public override StartType StartType
            {
                get
                {
                    return StartType.RunWhenConditionMet;
                }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // The URL must equal the event URL exactly, but the condition below only needs the
                // browser URL to contain it.
                return url == autoSurfInfo.Url.OriginalString;
            }

            public override bool RequiresJQuery
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Polls until the page is the event page and a matching odds cell exists. Before that
            /// the result is false.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (browser != null && browser.Document != null)
                {
                    if (browser.Url.OriginalString.Contains(autoSurfInfo.Url.OriginalString))
                    {
                        return GetOddselement(browser, autoSurfInfo) != null;
                    }
                }
                return false;
            }

            /// <summary>
            /// First looks at td elements whose id contains OddsInfo, and only if none qualifies at
            /// those whose onclick contains it. In each pass the first cell holding a span wins.
            /// The ForEach visits every cell but never replaces a cell already chosen.
            /// </summary>
            private GeckoElement GetOddselement(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                GeckoElement element = null;
                ((GeckoDomDocument)browser.Document).GetElementsByTagName("td").GetElementsByContainsText("id", autoSurfInfo.OddsInfo).ForEach(e =>
                {
                    if (e.GetElementsByTagName("span").Length > 0)
                    {
                        if (element == null)
                            element = e;
                    }
                });

                if (element != null)
                    return element;

                ((GeckoDomDocument)browser.Document).GetElementsByTagName("td").GetElementsByContainsText("onclick", autoSurfInfo.OddsInfo).ForEach(e=>
                {

                    if (e.GetElementsByTagName("span").Length > 0)
                        if (element == null)
                            element = e;
                });

                return element;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                

                var element2 = this.GetOddselement(browser, autoSurfInfo);

                // When the cell has a span, that span is the one recoloured and parsed, not the
                // whole cell.
                var nested = element2.GetElementsByTagName("span").FirstOrDefault();

                if (nested != null)
                {
                    element2 = nested;
                }

                // The cell is set to the warning colour first. The normal highlight colour
                // replaces it below only for acceptable odds, so a rejected price stays marked as
                // a warning.
                element2.SetAttribute("style", string.Format("background-color: {0}", autoSurfInfo.AutoSurfBookmaker.HighlightWarningBackColor));
                string oddsStr = element2.InnerHtml;
                decimal odds;
                // The price is parsed from InnerHtml. A failure throws FindOddsException.
                if (!OddsUtil.TryParseToEU(oddsStr, out odds))
                    throw new FindOddsException(string.Format("Failed to parse {0} to decimal odds", oddsStr));

                Constants.OddsComparisonEnum status = AutoSurfBookmaker.VerifyOdds(odds, autoSurfInfo);
                var foundValidOdds = status >= Constants.OddsComparisonEnum.EqualsOrHigherOdds;

                if (foundValidOdds)
                {
                    element2.SetAttribute("style", string.Format("background-color: {0}", autoSurfInfo.AutoSurfBookmaker.HighlightBackColor));

                    // Strips any "input-" prefix and the trailing decimal digit. For example,
                    // "input-12345.6" becomes "12345".
                    var number = System.Text.RegularExpressions.Regex.Replace(autoSurfInfo.OddsInfo, @"(input-)*(\d+)\.*\d", "$2");

                    // Looks for a strong element with that number as its id under the
                    // "betslipmain" div. The click is sent only when this lookup returns null.
                    if (browser.Document.GetElementsByTagName("div").GetElementsByAttribute("id", "betslipmain").ToRbCollection().GetElementsByTagName("strong").ToRbCollection().GetElementsByAttribute("id", number) == null)
                    {
                                                                             

                        // Clicks the cell whose onclick contains the number. "$rb" is swapped for
                        // "$", so the page's own jQuery runs the click.
                        var css1 = string.Format("td[onclick*={0}]", number);

                        string js1 = JQuery.GetCode(css1, "click()").Replace("$rb", "$");

                        browser.Navigate(js1);

                        
                    }

                }
                 
                // Returns Success whether or not the odds were acceptable or the click was sent.
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get
                {
                    return AutoSurfType.Odds;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }

            #endregion
        }

        #endregion
    }
}
