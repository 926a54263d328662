/*
 * Drives a browser through a chain of steps for one bookmaker: it can log in, then opens the event
 * page, reads and checks the odds cell, and clicks it. GetStep picks the step to resume from, and
 * each step's GetNextStep names the next, so a run from PreLogin goes PreLogin → Login →
 * LoginCheck → Event → Odds → AutoSurfFinished when DoLogin is set, or PreLogin → Event → Odds →
 * AutoSurfFinished otherwise. Each step declares when its Run may start through StartType,
 * RequiredUrl, RequiredConditionMet and RequiresJQuery. The steps share no fields; the
 * AutoSurfInfo passed into every call carries the credentials, target URL and odds data.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Gecko;
using Gecko.Cookies;
using Gecko.DOM;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Logging;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class Gamebookers : AutoSurfBookmaker
    {
        /// <summary>
        /// Wraps a new ValnoLor.Bookmaker.Gamebookers as the bookmaker data and marks this
        /// bookmaker as able to auto-surf.
        /// </summary>
        public Gamebookers()
            : base(new ValnoLor.Bookmaker.Gamebookers())
        {
            this.AutoSurfSupported = true;
        }

        /// <summary>
        /// Home maps to Login rather than PreLogin, so a retry from Home skips the first
        /// navigation. Login still returns SuccessRunNext at once if the session is already active.
        /// Any type other than Home or Odds restarts the whole chain at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.Home)
                return new Login();
            if (autoSurfType == AutoSurfType.Odds)
                return new Odds();
            // if nothing else defined, return start step
            return new PreLogin();
        }

        /// <summary>
        /// Rows are matched as plain tr/td with an empty prefix and suffix. The success flag is
        /// passed unchanged to the shared JQuery helper.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            var tableRow = "tr";
            var tableRowData = "td";
            var tableRowPrefix = String.Empty;
            var suffix = String.Empty;

            JQuery.HighlightOddsRow(browser, autoSurfInfo, tableRow, tableRowData, tableRowPrefix, suffix, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
        }

        /// <summary>
        /// First step of the chain. It starts at once and accepts any URL, because its only job is
        /// to load the first page.
        /// </summary>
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
                // With DoLogin it opens the sports page, where the sign-in form that Login reads
                // is expected to be. Without DoLogin it opens the bookmaker's affiliate URL, and
                // the chain goes straight to Event.
                if (autoSurfInfo.DoLogin)
                {
                    browser.Navigate("https://sports.gamebookers.com/en/sports");
                }else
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
                // Waits until a real page has loaded, so the DOM lookups in Run never see the
                // blank placeholder document.
                return url != "about:blank";
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Despite the variable name, the session test is whether an element with id
                // user-state-account-balance is present.
                var logoutButton = browser.Document.GetElementById("user-state-account-balance");
                var loggedIn = logoutButton != null;

                if (loggedIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    // SuccessRunNext is returned only on this already-logged-in path. After a form
                    // post, Run returns plain Success.
                    return AutoSurfResult.SuccessRunNext;
                }

                // The anti-forgery token comes from the page's hidden input. If that input is
                // missing, an empty string is posted instead.
                var verificationToken = browser.Document.GetElementByName("__RequestVerificationToken");
                var verificationContent = string.Empty;
                if (verificationToken != null)
                {
                    verificationContent = verificationToken.Attributes["value"].NodeValue;
                }

                // This default is used only when the page has no returnUrl input to copy.
                var returnUrl = "/en/sports";
                var returnUrlElement = browser.Document.GetElementByName("returnUrl");
                if (returnUrlElement != null)
                    returnUrl = returnUrlElement.Attributes["value"].NodeValue;

                // Token, return URL, username and password are URL-encoded here, and submit is
                // pre-encoded as "Log%20in".
                var nameValueCollection = new Dictionary<string, string>(1) {
                { "__RequestVerificationToken", HttpUtility.UrlEncode(verificationContent)},
                { "channelId", null},
                { "password", HttpUtility.UrlEncode(autoSurfInfo.Password)},
                { "productId", null},
                { "returnUrl", HttpUtility.UrlEncode(returnUrl)},
                { "submit", "Log%20in" },
                { "username", HttpUtility.UrlEncode(autoSurfInfo.Username)},
                };

                // Posts the fields straight to the sign-on endpoint instead of filling the form.
                // currentUrl is passed along with them.
                browser.NavigateAndPost("https://sports.gamebookers.com/en/authentication/signon/index", currentUrl,
                    nameValueCollection);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Always goes to LoginCheck, whether or not the post was accepted. LoginCheck
                // waits for the signed-in marker.
                return new LoginCheck();
            }
        }

        /// <summary>
        /// Holds the chain until the page shows the signed-in state, then returns to the sports
        /// page.
        /// </summary>
        private class LoginCheck : AutoSurfStep
        {
            public override string ToString()
            {
                return "Login Check";
            }

            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var loyalLoggedIn = browser.Document.GetElementById("user-state-loyalty");
                var animation = browser.Document.GetElementsByClassName("opacityAnimation");
                // Returns true only once an element with id user-state-loyalty exists. Until then
                // the step keeps waiting.
                if (browser.Document.GetElementById("user-state-loyalty") != null)
                {
                    return true;
                }

                return false;
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Navigates back to a sports.gamebookers.com address, so that Event's RequiredUrl
                // matches on the next page.
                browser.Navigate("https://sports.gamebookers.com/en/sports");

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A user retry resolves through GetStep(Home) to Login, which re-checks the session
            /// before posting again.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Home; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }
        }

        private class Event : AutoSurfStep
        {
            public override string ToString()
            {
                return "Event";
            }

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
                if (url.Equals(AutoSurfType.Home.ToString()))
                    return true;
                if (url.Equals("about:blank"))
                    return false;
                if (url.Contains("https://sports.gamebookers.com/"))
                    return true;
                return false;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Opens the event page. Odds later requires the browser URL to equal this same
                // string exactly.
                browser.Navigate(autoSurfInfo.Url.OriginalString);

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Home; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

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

            /// <summary>
            /// An exact string compare, so a redirect, an added query string or a changed fragment
            /// keeps Odds from starting.
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return url.Equals(autoSurfInfo.Url.OriginalString);
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The row is highlighted as not approved first. It is highlighted again with the
                // real verdict once the odds are checked.
                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, false);
                
                // Finds td cells whose data-option equals OddsInfo and uses the first match. No
                // match means the selection is missing, so the step fails.
                var elements = browser.Document.GetElementsByTagName("td").GetElementsByAttribute("data-option", autoSurfInfo.OddsInfo);
                if (elements.Count == 0)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, String.Format("Failed to find {0}", autoSurfInfo.Participant));
                    return AutoSurfResult.Failed;
                }

                var oddsElement = elements[0];

                // The class name is passed as written, trailing space included.
                var optionElements = oddsElement.GetElementsByClassName("mb-option-button__option-odds ");
                if (optionElements.Length == 0)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, String.Format("Failed to find odds for {0}", autoSurfInfo.Participant));
                    return AutoSurfResult.Failed;
                }

                var optionElement = optionElements[0];
                
                decimal odds;
                var optionText = optionElement.TextContent;
                // "--" in the cell marks closed odds. It is caught before parsing so that it is
                // logged as closed and not as a parse failure.
                if (optionText.Contains("--"))
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, String.Format("Odds closed at the moment"));
                    return AutoSurfResult.Failed;
                }
                
                if (!OddsUtil.TryParseToEU(optionText, out odds))
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, String.Format("Failed to parse {0} to decimal odds", optionText));
                    return AutoSurfResult.Failed;
                }

                var oddsDifference =  AutoSurfBookmaker.VerifyOdds(odds, autoSurfInfo);

                // Approved when the odds comparison ranks at OddsDifferenceFine or better.
                var approval = oddsDifference >= Constants.OddsComparisonEnum.OddsDifferenceFine;
                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, approval);

                // Only AsianHandicap and OverUnder get a limit check. For any other OddsType,
                // verification stays true and approval alone decides the click.
                var verification = true;
                if (autoSurfInfo.OddsType == "AsianHandicap")
                {
                    var headerNameElements = elements[0].GetElementsByClassName("option-name");
                    if (headerNameElements.Length == 0)
                        AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, String.Format("Failed to verify handicap. Verify manually"),  LogLevel.Warning);
                    else
                    {
                        // The participant name is cut from the option label before the number is
                        // taken. For example, "Team A -1.5" with Participant "Team A" becomes "
                        // -1.5", which is then passed to GetNumber.
                        var headerName = headerNameElements[0].TextContent.Replace(autoSurfInfo.Participant, string.Empty);
                        var limit = NumericHelper.GetNumber(headerName);
                        
                        verification = AutoSurfBookmaker.VerifyLimit(limit, autoSurfInfo);
                    }
                }else if (autoSurfInfo.OddsType == "OverUnder")
                {
                    // The over/under line is read from the node two siblings before the odds
                    // element. If either sibling is missing, a warning is logged and verification
                    // stays true.
                    if (optionElement.PreviousSibling == null || optionElement.PreviousSibling.PreviousSibling == null)
                        AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, String.Format("Failed to verify over/under limit. Verify manually"), LogLevel.Warning);
                    else
                    {
                        var headerName = optionElement.PreviousSibling.PreviousSibling.TextContent;
                        var limit = NumericHelper.GetNumber(headerName);

                        verification = AutoSurfBookmaker.VerifyLimit(limit, autoSurfInfo);
                    }
                }

                // The cell is clicked only when both checks pass. Either way Run returns Success,
                // so AutoSurfFinished follows.
                if (approval && verification)
                {
                    // Builds a jQuery click on the same data-option cell. The helper's "$rb" alias
                    // is swapped for "$" before the script is run through Navigate.
                    var code = JQuery.GetCode(String.Format("td[data-option=\"{0}\"]", autoSurfInfo.OddsInfo), "click()").Replace("$rb", "$");
                    browser.Navigate(code);
                }

                return AutoSurfResult.Success;
            }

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
