/*
 * Runs the 3et flow in the browser. PreLogin parses OddsInfo into the static autoSurfData and
 * builds eventUrl. Without login it opens the affiliate URL and the run ends; with login, Login
 * posts the credentials as JSON to the session API. Event then loads the tag-filtered event list,
 * ExpandEvent opens the event's panel, and Odds finds the best price link for the chosen side,
 * checks it with VerifyOdds and clicks it only when the result is Unchanged or Increased. Event,
 * ExpandEvent and Odds read the static fields rather than OddsInfo, so they see whatever the most
 * recent PreLogin stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Gecko;
using Gecko.DOM;
using Gecko.ValnoLor;
using Newtonsoft.Json;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    internal class _3et : AutoSurfBookmaker
    {
        /// <summary>
        /// Both fields are static and written only by ConstructAutoSurfDataAndUrl, so every
        /// instance shares the values from the latest PreLogin.
        /// </summary>
        private static ValnoLor.Bookmaker._3et._3etAutoSurfData autoSurfData;
        private static string eventUrl;


        public _3et() : base(new ValnoLor.Bookmaker._3et())
        {
            AutoSurfSupported = true;
        }


        class PreLogin : AutoSurfStep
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
                // Builds the shared data and URL first, because Event, ExpandEvent and Odds read
                // them later.
                ConstructAutoSurfDataAndUrl(autoSurfInfo);
                // With DoLogin set, nothing is loaded here and Login does its work through a POST.
                // Without it, the affiliate URL is opened and GetNextStep ends the run.
                if (autoSurfInfo.DoLogin)
                {

                }
                else
                {
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                }

                return AutoSurfResult.Success;
            }


            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();
                return new AutoSurfFinished();
            }
        }

        class Login : AutoSurfStep
        {
            public override StartType StartType {
                get { return StartType.RunImmediately; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override bool RequiresJQuery {
                get { return false; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // A span whose text contains the username counts as a logged-in session. The
                // bookmaker is told so, and SuccessRunNext is returned.
                var loginInfoSpan = browser.Document.GetElementsByTagName("span").GetElementsByContainsText(autoSurfInfo.Username).Count > 0;

                if (loginInfoSpan)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                var username = autoSurfInfo.Username;
                var password = autoSurfInfo.Password;
                // JsonConvert escapes the values, so quotes in a password cannot break the body.
                // The anonymous type produces {"username":"...","password":"..."}.
                var loginInfo = JsonConvert.SerializeObject(new { username = username, password = password });

                // These headers match those a browser XMLHttpRequest sends when it asks for JSON.
                var headers = new Dictionary<string, string>()
                {
                    {"Accept", "application/json, text/javascript, */*; q=0.01"},
                    {"X-Requested-With", "XMLHttpRequest"}
                };

                // Sends the JSON body with content type application/json. Its address contains
                // security/session, which is what Event's RequiredUrl waits for.
                browser.NavigateAndPost("https://www.3et.com/mercury/api/security/session", "https://www.3et.com/", loginInfo, headers, "application/json");

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }
        }

        class Event : AutoSurfStep
        {
            public override StartType StartType {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Holds the step until the current URL contains security/session, as the login
                // POST's address does.
                return url.Contains("security/session");
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // eventUrl is the one built by the latest PreLogin.
                browser.Navigate(eventUrl);

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// Through GetStep, a retry maps back to this step.
            /// </summary>
            public override AutoSurfType UserRetryStep {
                get {
                    return AutoSurfType.Event;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new ExpandEvent();
            }
        }

        class ExpandEvent : AutoSurfStep
        {
            public override StartType StartType {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiresJQuery {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The panel id is "panel_event_" plus EventId; for example, EventId 77 gives
                // panel_event_77.
                var eventPanel = browser.Document.GetElementById($"panel_event_{autoSurfData.EventId}");
                return eventPanel != null;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var eventPanel = browser.Document.GetElementById($"panel_event_{autoSurfData.EventId}");
                // Within the panel, exactly one anchor must have a data-parent pointing back at
                // the panel, because Single throws when none or several match.
                GeckoAnchorElement anchorElement = (eventPanel
                    .GetElementsByTagName("a")
                    .ToRbCollection()
                    .GetElementsByAttribute("data-parent", $"#panel_event_{autoSurfData.EventId}").Single()) as GeckoAnchorElement;

                anchorElement.Click();

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A retry resumes at the Odds step through GetStep, skipping this expanding click.
            /// </summary>
            public override AutoSurfType UserRetryStep {
                get {
                    return AutoSurfType.Odds;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

        class Odds : AutoSurfStep
        {
            public override StartType StartType {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                return this.GetOddsLink(browser, autoSurfInfo) != null;
            }

            /// <summary>
            /// Walks from the event panel to the price link in order: the runners container whose
            /// id ends in market_{MarketId}_runners, then the first runner with the side's classes,
            /// then its first "best" element and the single anchor inside it. A missing or repeated
            /// element surfaces as an exception, both here and in RequiredConditionMet.
            /// </summary>
            private GeckoAnchorElement GetOddsLink(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {

                var eventPanel = browser.Document.GetElementById($"panel_event_{autoSurfData.EventId}");
                var allMarketPanels = eventPanel.GetElementsByClassName("container-runners").ToList();
                // The id may carry any prefix. MarketId 5 matches an id ending in market_5_runners
                // but not one ending in market_15_runners.
                var correctMarketPanel = allMarketPanels.Single(el => el.Id.EndsWith($"market_{autoSurfData.MarketId}_runners"));
                // Two class names in one GetElementsByClassName call match only elements that
                // carry both, for example "container-runner home".
                var allBetSelector = correctMarketPanel.GetElementsByClassName($"container-runner {GetSideSelector(autoSurfInfo)}").ToRbCollection();
                var bestOdds = allBetSelector[0].GetElementsByClassName("best");
                GeckoAnchorElement oddsAnchorElement = bestOdds[0].GetElementsByTagName("a").Single() as GeckoAnchorElement;
                return oddsAnchorElement;
            }

            private string GetSideSelector(AutoSurfInfo info)
            {
                // The lower-cased enum name of Outcome becomes the class; for example, Home gives
                // "home".
                var side = info.Outcome.ToString().ToLower();

                // For OverUnder, Home picks "over" and any other outcome picks "under".
                if (info.OddsType == "OverUnder")
                {
                    side = info.Outcome == Constants.OutcomeEnum.Home ? "over" : "under";
                }

                return side;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                GeckoAnchorElement oddsAnchorElement = this.GetOddsLink(browser, autoSurfInfo);

                // The comma is turned into a dot so "1,85" reads as 1.85. The parse uses the
                // invariant culture, so the dot is always the decimal separator.
                string oddsString = ((GeckoNode)oddsAnchorElement).TextContent.Replace(',', '.');
                decimal currentOdds;

                // Text that still fails to parse, such as an empty cell, throws FindOddsException
                // with the text shown in brackets.
                if (!decimal.TryParse(oddsString, NumberStyles.Number, CultureInfo.InvariantCulture, out currentOdds))
                {
                    throw new FindOddsException($"Failed to parse odds from [{oddsString}]");
                }

                // VerifyOdds judges the parsed price against autoSurfInfo. Only Unchanged or
                // Increased lead to the click; any other result returns Failed without clicking.
                var result = AutoSurfBookmaker.VerifyOdds(currentOdds, autoSurfInfo);

                if (result == Constants.OddsComparisonEnum.Unchanged || result == Constants.OddsComparisonEnum.Increased)
                {
                    ((GeckoHtmlElement)oddsAnchorElement).Click();

                    return AutoSurfResult.Success;
                }

                return AutoSurfResult.Failed;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }

        /// <summary>
        /// Odds and Event start at their matching steps and skip PreLogin, so they use the static
        /// data left by an earlier PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            switch (autoSurfType)
            {
                case AutoSurfType.Odds:
                    return new Odds();
                case AutoSurfType.Event:
                    return new Event();
                default: return new PreLogin();
            }
        }

        private static void ConstructAutoSurfDataAndUrl(AutoSurfInfo autoSurfInfo)
        {
            autoSurfData = ValnoLor.Bookmaker._3et._3etAutoSurfData.FromString(autoSurfInfo.OddsInfo);
            eventUrl = $"https://www.3et.com/events/;tag-ids={autoSurfData.TagIds}/";
        }

        /// <summary>
        /// Passes "tr" rows, "td" cells, an empty class name and empty search text to the shared
        /// jQuery helper.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string searchText = string.Empty;
            var tagName = "tr";
            var columnTagName = "td";
            var className = string.Empty;
            JQuery.HighlightOddsRow(browser, autoSurfInfo, tagName, columnTagName, className, searchText, success);
        }

        /// <summary>
        /// Left empty, so nothing is done after a test.
        /// </summary>
        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
        }
    }
}
