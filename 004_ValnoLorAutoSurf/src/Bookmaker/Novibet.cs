/*
 * Runs the step chain for a site where login is a form POST and odds sit in div elements carrying
 * a data-betid attribute. PreLogin opens either the event page (when logging in) or the affiliate
 * URL. Login posts the credentials unless the username is already shown, then Event reopens the
 * event page. Odds waits for the bet element, reads the price from its "odd" child, checks it with
 * VerifyOdds and clicks the element through jQuery when the check passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gecko;
using Gecko.Collections;
using Gecko.DOM;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Logging;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class Novibet : AutoSurfBookmaker
    {
        public Novibet() : base(new ValnoLor.Bookmaker.Novibet()) { AutoSurfSupported = true; }

        /// <summary>
        /// RedrinkStep re-enters at Event, OddsStep at Odds, and anything else runs from PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.RedrinkStep)
                return new Event();
            if (autoSurfType == AutoSurfType.OddsStep)
                return new Odds();

            return new PreLogin();
        }

        /// <summary>
        /// Passes row tag tr, cell tag td, no document expression and no extra script to the shared
        /// highlight helper.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string document = string.Empty;
            string extraCode = string.Empty;
            const string containerType = "tr";
            const string rowType = "td";

            JQuery.HighlightOddsRow(browser, autoSurfInfo, containerType, rowType, extraCode, document, success);
            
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
                // With login, the event page is opened first so Login can look for the username
                // there. Without login, the affiliate URL is opened and the chain continues with
                // Event.
                if (autoSurfInfo.DoLogin)
                    browser.Navigate(autoSurfInfo.Url.OriginalString);
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();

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

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Any div whose text contains the username counts as an existing session. In that
                // case the bookmaker is told, and SuccessRunNext skips the POST.
                bool alreadyLoggedIn = ((GeckoDomDocument)browser.Document).GetElementsByTagName("div").GetElementsByContainsText(autoSurfInfo.Username).Count > 0;

                if (alreadyLoggedIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                // Credentials are URL-encoded before going to NavigateAndPost; for example, a
                // password a&b is passed as a%26b. Submit is sent with an empty value.
                var dictionary = new Dictionary<string, string>()
                                     {
                                         { "Username", System.Web.HttpUtility.UrlEncode(autoSurfInfo.Username) },
                                         { "Password", System.Web.HttpUtility.UrlEncode(autoSurfInfo.Password) },
                                         { "Submit", string.Empty }
                                     };
                // The event URL is passed along with the login form, and Event navigates to it
                // again afterwards in either case.
                browser.NavigateAndPost("https://www.novibet.com/UserAccount/Login", autoSurfInfo.Url.OriginalString, dictionary);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Goes through Event rather than straight to Odds, so the event page is reloaded
                // after the login POST.
                return new Event();
            }
        }

        private class Event : AutoSurfStep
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
                browser.Navigate(autoSurfInfo.Url.OriginalString);

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.RedrinkStep; }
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

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Waits until some div has a data-betid attribute containing OddsInfo. This is a
                // substring match, the same one that Run and the click selector use.
                return ((GeckoDomDocument)browser.Document).GetElementsByTagName("div").GetElementsByContainsAttribute("data-betid", autoSurfInfo.OddsInfo).Any();
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Takes the first matching div and the first element with class "odd" inside it;
                // that element's text is the price. A matching div without an "odd" child makes
                // the second index fail.
                string odds = ((GeckoDomDocument)browser.Document).GetElementsByTagName("div").
                    GetElementsByContainsAttribute("data-betid", autoSurfInfo.OddsInfo)[0].
                    GetElementsByClassName("odd")[0].TextContent;

                decimal result;
                // A price text that cannot be parsed throws FindOddsException rather than
                // returning Failed.
                if (!OddsUtil.TryParseToEU(odds, out result))
                    throw new FindOddsException(String.Format("Failed to parse {0} to decimal odds", odds));

                var oddsResult = VerifyOdds(result, autoSurfInfo);
                // Only comparison results at or above LARGERTHANEXPECTEDODDS trigger the click,
                // and the *= selector matches the same divs as the containment check. Success is
                // returned either way.
                bool shouldClick = oddsResult >= Constants.OddsComparisonEnum.LARGERTHANEXPECTEDODDS;

                if (shouldClick)
                {
                    string navigateString = JQuery.GetCode("div[data-betid*=" + autoSurfInfo.OddsInfo + "]", "click()").Replace("$rb", "$");
                    browser.Navigate(navigateString);
                }

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                // A user retry re-enters at Odds and waits for the bet element again.
                get { return AutoSurfType.OddsStep; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
