/*
 * Drives the embedded Gecko browser through the bookmaker's mobile site as a chain of steps:
 * PreLogin, then Login if DoLogin is set, then Event, then ExpandMarkets, then Odds, then
 * AutoSurfFinished. OddsInfo is read as AutoSurfData JSON: MeId builds the event page URL, and
 * LineId picks the market link. Login posts the credentials straight to an account API instead of
 * filling a form. ExpandMarkets opens collapsed market groups so that Odds can find the market
 * link, read its price, and hand its data-params to the page's addOdd function when the price is
 * acceptable. Unlike the steps in the other bookmaker files, Odds logs an error and returns Failed
 * instead of throwing.
 */
namespace ValnoLor.AutoSurf.Bookmaker
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Gecko;
    using Gecko.ValnoLor;

    using ValnoLor.AutoSurf;
    using ValnoLor.Bookmaker.OddsProvider.SBTech;
    using ValnoLor.Common;
    using ValnoLor.Logging;

    using Constants = ValnoLor.Common.Constants;

    #endregion

    class _138 : AutoSurfBookmaker
    {
        /// <summary>
        /// Passes the matching bookmaker data object to the base class and turns auto-surfing on.
        /// </summary>
        public _138()
            : base(new ValnoLor.Bookmaker._138())
        {
            this.AutoSurfSupported = true;
        }

        /// <summary>
        /// Event and Odds resume at their own steps. Every other type restarts at PreLogin, which
        /// means an ExpandMarkets retry resumes at Odds.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.Event)
                return new Event();

            if (autoSurfType == AutoSurfType.Odds)
                return new Odds();

            return new PreLogin();
        }

        #region "HighlightOddsRow"

        /// <summary>
        /// Highlights the odds row with tr as the row tag and td as the cell tag. The extra
        /// selector and the whitelle argument are left empty.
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
                // When logging in, the first page opened is the event page built from MeId, not a
                // login page. Login then posts credentials from there.
                if (autoSurfInfo.DoLogin)
                {
                    var jsonParams = Newtonsoft.Json.JsonConvert.DeserializeObject<AutoSurfData>(autoSurfInfo.OddsInfo);
                    var url = string.Format("https://mobsbglobal.138.com/#game_event#{0}#0", jsonParams.MeId);
                    browser.Navigate(url);
                }
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                return AutoSurfResult.Success;

            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Checks the same DoLogin flag as Run, so Login follows only the navigation made
                // for logging in.
                if (autoSurfInfo.DoLogin)
                    return new Login();
                return new Event();
            }

            #endregion
        }

        /// <summary>
        /// Sends the login as a POST once the current page has loaded. No form on the page is used.
        /// </summary>
        private class Login : AutoSurfStep
        {
            #region Implementation of AutoSurfStep

            public override StartType StartType
            {
                get
                {
                    return StartType.RunAfterDocumentCompleted;
                }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override bool RequiresJQuery
            {
                get
                {
                    return true;
                }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The account fields are posted as-is. RememberMe and Platform always get the
                // fixed values "true" and "Mobile".
                var postData = new Dictionary<string, string>()
                                {
                                    { "Login", autoSurfInfo.Username },
                                    { "Password", autoSurfInfo.Password },
                                    { "RememberMe", "true" },
                                    { "Platform", "Mobile" }
                                };

                // Only an Accept header is added, asking for a JSON reply.
                var headers = new Dictionary<string, string>()
                {
                    { "Accept", "application/json, text/javascript, */*; q=0.01"}
                };

                // Posts the fields and header to the account login endpoint through
                // NavigateAndPost. The page that loads in response is what Event's URL check waits
                // for.
                browser.NavigateAndPost("https://global.138.com/api/en-gb/Account/Login", "https://global.138.com/en-gb/mobile/", postData, headers);
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }

            #endregion
        }

        /// <summary>
        /// Opens the event page for MeId once any login response has loaded.
        /// </summary>
        private class Event : AutoSurfStep
        {
            #region Implementation of AutoSurfStep

            public override StartType StartType
            {
                get
                {
                    return StartType.RunAfterDocumentCompleted;
                }
            }

            public override bool RequiresJQuery
            {
                get
                {
                    return false;
                }
            }

            /// <summary>
            /// While logging in, the step waits for a URL containing "Account", meaning the login
            /// response has loaded. Without login it runs on any page.
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return url.Contains("Account");
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {

                // Builds the event URL from MeId the same way PreLogin does. This reopens the
                // event page after the login post has replaced it.
                var jsonParams = Newtonsoft.Json.JsonConvert.DeserializeObject<AutoSurfData>(autoSurfInfo.OddsInfo);
                var url = string.Format("https://mobsbglobal.138.com/#game_event#{0}#0", jsonParams.MeId);
                browser.Navigate(url);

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
                return new ExpandMarkets();
            }

            #endregion
        }


        /// <summary>
        /// Makes sure that market groups have been expanded before next step is started
        /// </summary>
        private class ExpandMarkets : AutoSurfStep
        {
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
                return true;
            }

            /// <summary>
            /// Ready once at least one h4 has a class containing "toggleableHeadline", meaning the
            /// market groups have been drawn.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var groups = ((GeckoDomDocument)browser.Document).GetElementsByTagName("h4").GetElementsByContainsAttribute("class", "toggleableHeadline");
                return groups.Count > 0;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var allGroups = ((GeckoDomDocument)browser.Document).GetElementsByTagName("h4");
                // The expanded count needs the exact class "toggleableHeadline  expanded", with
                // two spaces. The other count matches any class containing "toggleableHeadline ",
                // expanded groups included. With 5 groups and 2 expanded, 5 > 2 triggers the
                // click. With all 5 expanded, 5 > 5 does not.
                var expandedCount = allGroups.GetElementsByAttribute("class", "toggleableHeadline  expanded").Count();
                var collapseCount = allGroups.GetElementsByContainsAttribute("class", "toggleableHeadline ").Count();

                if (collapseCount > expandedCount)
                {
                    // The page's own jQuery clicks every h4 whose class is exactly
                    // "toggleableHeadline ", which is only the collapsed groups.
                    browser.Navigate("javascript:void ( $('h4[class=\"toggleableHeadline \"]').click() )");
                }
    
                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A user retry from here resumes at Odds.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get
                {
                    return AutoSurfType.Odds;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }

            #endregion
        }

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

            public override bool RequiresJQuery
            {
                get
                {
                    return true;
                }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            /// <summary>
            /// Polls for an anchor whose data-params matches ", *" followed by the number
            /// NumericHelper.GetNumber extracts from LineId, so the market link must exist before
            /// Run starts.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var jsonParams = Newtonsoft.Json.JsonConvert.DeserializeObject<AutoSurfData>(autoSurfInfo.OddsInfo);
                var marketElement = ((GeckoDomDocument)browser.Document).GetElementsByTagName("a").GetElementsByAttributeMatches("data-params", string.Format(", *{0}",NumericHelper.GetNumber(jsonParams.LineId))).FirstOrDefault();
                return (marketElement!=null);
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {                              
                var jsonParams = Newtonsoft.Json.JsonConvert.DeserializeObject<AutoSurfData>(autoSurfInfo.OddsInfo);
                // Repeats the lookup from the condition, because the page may have changed since
                // the condition was checked.
                var marketElement = ((GeckoDomDocument)browser.Document).GetElementsByTagName("a").GetElementsByAttributeMatches("data-params", string.Format(", *{0}",NumericHelper.GetNumber(jsonParams.LineId))).FirstOrDefault();

                
                // A missing market is logged as an error and the step returns Failed, without
                // throwing.
                if (marketElement == null)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Failed to find odds. Locate manually", LogLevel.Error);
                    return AutoSurfResult.Failed;
                }

                // Reads the odds from the market link's element of class "Odds"; its absence makes
                // element2 null.
                var element2 = marketElement.GetElementsByClassName("Odds").FirstOrDefault();
                if (element2 == null)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Failed to find odds. Locate manually", LogLevel.Error);
                    return AutoSurfResult.Failed;
                }
                string oddsStr = element2.TextContent; 
                
                decimal odds;
                // A price that cannot be parsed is also logged and ends the step with Failed.
                if (!OddsUtil.TryParseToEU(oddsStr, out odds))
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, string.Format("Failed to parse {0} to decimal odds", oddsStr), LogLevel.Error);
                    return AutoSurfResult.Failed;
                }

                Constants.OddsComparisonEnum status = AutoSurfBookmaker.VerifyOdds(odds, autoSurfInfo);
                var foundValidOdds = status >= Constants.OddsComparisonEnum.EqualsOrHigherOdds;

                if (foundValidOdds)
                {

                    // The link's data-params text is pasted as the argument list of the page's
                    // addOdd function, which adds the selection to the betslip.
                    string js1 = "javascript:void( addOdd( "+marketElement.Attributes["data-params"].TextContent +") )";

                    browser.Navigate(js1);

                    // Clicking the betslip counter in the footer then opens the betslip.
                    js1 = "javascript:void( $('#footerlink_bs_count').click() )";
                    browser.Navigate(js1);
                    

                    return AutoSurfResult.Success;




                }
                // Odds below what was asked for end the step with Failed, not Success.
                return AutoSurfResult.Failed;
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
