/*
 * Surfs to one selection by clicking through the bookmaker's sport, championship and game links,
 * and then the price itself. The ids come from JSON in OddsInfo. PreLogin stores one parsed copy
 * in a static field, while the later steps call GetAutoSurfData, which parses OddsInfo again on
 * every use. A full run goes PreLogin, then Login when DoLogin is set, then Sport, Event, Match,
 * Odds and ShowBetslip, and each step after Login waits in RequiredConditionMet for a marker on
 * the page. Clicks and field values are sent as jQuery scripts through browser.Navigate. Odds
 * checks the page price with VerifyOdds and stops the chain when the result ranks below
 * PossibleSurf.
 */
using System.Globalization;
using System.Linq;
using System.Web;
using Gecko;
using Newtonsoft.Json;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Logging;
using BetBookmaker = ValnoLor.Bookmaker;

namespace ValnoLor.AutoSurf.Bookmaker
{
    internal class _1xBet : AutoSurfBookmaker
    {
        /// <summary>
        /// This is static and stored by PreLogin. The later steps read the data from their own
        /// run's AutoSurfInfo instead.
        /// </summary>
        private static BetBookmaker._1xBet.AutosurfData _autoSurfData;

        public _1xBet()
            : base(new BetBookmaker._1xBet())
        {
            // Marks the bookmaker as able to run the surf chain.
            AutoSurfSupported = true;
        }

        /// <summary>
        /// OddsRequest and OddsVerification resume partway through the chain. They skip PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.OddsRequest)
                return new Event();
            if (autoSurfType == AutoSurfType.OddsVerification)
                return new Odds();
            return new PreLogin();
        }

        private static void SetAutosurfData(string autosurfInfo)
        {
            // The bookmaker stores sport, league, match and selection ids as JSON in OddsInfo.
            // Every later step builds its element ids from it.
            _autoSurfData = JsonConvert.DeserializeObject<BetBookmaker._1xBet.AutosurfData>(autosurfInfo);
        }

        /// <summary>
        /// Parses OddsInfo on every call, so each step and each condition poll works from its own
        /// run's AutoSurfInfo rather than the static copy. Json.NET throws if the text is not valid
        /// JSON for the type.
        /// </summary>
        private static BetBookmaker._1xBet.AutosurfData GetAutoSurfData(AutoSurfInfo autoSurfInfo)
        {
            return JsonConvert.DeserializeObject<BetBookmaker._1xBet.AutosurfData>(autoSurfInfo.OddsInfo);
        }

        /// <summary>
        /// Left empty, so no odds row is highlighted for this bookmaker.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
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
                // Stores the parsed ids before any navigation starts.
                SetAutosurfData(autoSurfInfo.OddsInfo);

                if (autoSurfInfo.DoLogin)
                {
                    // With login, the browser opens the bookmaker's main site. Otherwise it opens
                    // the affiliate URL, and the chain later skips Login.
                    browser.Navigate("https://www.1xbet.com");
                }
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();
                return new Sport();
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
                // The flag is true when the userLogin field is missing. That absence is read as an
                // already signed-in session, and SuccessRunNext moves on to Sport.
                var hasLoginId = ((GeckoDomDocument)browser.Document).GetElementById("userLogin") == null;

                if (hasLoginId)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                // Values go through JavaScriptStringEncode so quotes cannot end the val('...')
                // literal. Each script has "$rb" swapped for "$" before it runs, and the button
                // click comes last, after both fields are filled.
                var jQuery = JQuery.GetCode("#userLogin", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username))).Replace("$rb", "$");
                browser.Navigate(jQuery);

                jQuery = JQuery.GetCode("#userPassword", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password))).Replace("$rb", "$");
                browser.Navigate(jQuery);

                jQuery = JQuery.GetCode("#userConButton", "click()").Replace("$rb", "$");
                browser.Navigate(jQuery);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Sport();
            }
        }

        private class Sport : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Without login, the step waits for the wanted sport's link, which is sport_
                // followed by SportId.
                if (!autoSurfInfo.DoLogin)
                {
                    var sportsLink = ((GeckoDomDocument) browser.Document).GetElementById(string.Format("sport_{0}",
                        GetAutoSurfData(autoSurfInfo).SportId));
                    return sportsLink != null;
                }
                else
                {
                    // With login, it waits instead for a link whose onclick contains
                    // refreshBalanceOnce, and takes that as the signed-in page having loaded.
                    var elements =
                        ((GeckoDomDocument) browser.Document).GetElementsByTagName("a")
                            .GetElementsByContainsAttribute("onclick", "refreshBalanceOnce");

                    return elements.Count > 0;
                }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Clicks the same sport link through a jQuery script, with the JQuery.Shortcut
                // token replaced by "$". For SportId 1, the selector is a[id=sport_1].
                var jQuery = JQuery.GetCode(string.Format("a[id=sport_{0}]", GetAutoSurfData(autoSurfInfo).SportId), "click()").Replace(JQuery.Shortcut, "$");
                browser.Navigate(jQuery);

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
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Waits for the championship link champ_ followed by EventId, which Run then
                // clicks.
                var eventLink = ((GeckoDomDocument)browser.Document).GetElementById(string.Format("champ_{0}", GetAutoSurfData(autoSurfInfo).EventId));
                return eventLink != null;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var jQuery = JQuery.GetCode(string.Format("a[id=champ_{0}]", GetAutoSurfData(autoSurfInfo).EventId), "click()").Replace(JQuery.Shortcut, "$");
                browser.Navigate(jQuery);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Match();
            }
        }

        private class Match : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Same pattern for the game link game_ followed by MatchId. Once it is clicked,
                // Odds takes over.
                var matchLink = ((GeckoDomDocument)browser.Document).GetElementById(string.Format("game_{0}", GetAutoSurfData(autoSurfInfo).MatchId));
                return matchLink != null;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var jQuery = JQuery.GetCode(string.Format("a[id=game_{0}]", GetAutoSurfData(autoSurfInfo).MatchId), "click()").Replace(JQuery.Shortcut, "$");
                browser.Navigate(jQuery);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

        private class Odds : AutoSurfStep
        {
            /// <summary>
            /// Counts the polls in which the selection's div was found. It is never reset, so these
            /// polls need not be consecutive.
            /// </summary>
            private int _timesMet;

            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Matches data-evid by containment, while the click in Run uses an exact attribute
                // selector.
                var oddsParent = ((GeckoDomDocument) browser.Document).GetElementsByTagName("div")
                    .GetElementsByContainsAttribute("data-evid", GetAutoSurfData(autoSurfInfo).OddsId);

                if (oddsParent != null && oddsParent.Count > 0)
                {
                    _timesMet++;

                    // The seventh poll that finds the element is the first to return true.
                    if (_timesMet > 6)
                        return true;
                }

                return false;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var oddsParents =
                    ((GeckoDomDocument) browser.Document).GetElementsByTagName("div")
                        .GetElementsByContainsAttribute("data-evid", GetAutoSurfData(autoSurfInfo).OddsId);

                // The lookup is repeated in Run. If nothing matches, the step logs a request to
                // locate the odds by hand and returns Failed.
                if (oddsParents.Count == 0)
                {
                    Log(autoSurfInfo.BookieNr,
                        string.Format("Failed to find odds for {0}. Locate manually", autoSurfInfo.Participant));

                    return AutoSurfResult.Failed;
                }

                // Only the first matching div is read, along with its spans whose data-link
                // contains koeff.
                var oddsElements = oddsParents[0].GetElementCollectionByTagName("span")
                    .GetElementsByContainsAttribute("data-link", "koeff");

                // The price is parsed with decimal.TryParse using the invariant culture. A missing
                // price span or text that does not parse, such as a suspended market, stops the
                // surf and asks for a manual check.
                if (oddsElements.Count == 0 || !decimal.TryParse(oddsElements[0].TextContent, NumberStyles.Number, CultureInfo.InvariantCulture, out var oddsValue))
                {
                    Log(autoSurfInfo.BookieNr,
                        string.Format("Failed to inspect odds for {0}. Varify manually", autoSurfInfo.Participant));

                    return AutoSurfResult.Failed;
                }

                // VerifyOdds compares the page price with the expected one. Any result ranked
                // below PossibleSurf ends with Failed, and nothing is clicked.
                var oddsComparison = VerifyOdds(oddsValue, autoSurfInfo);

                if (oddsComparison < Common.Constants.OddsComparisonEnum.PossibleSurf)
                {
                    return AutoSurfResult.Failed;
                }
                // Dots and hyphens in OddsId get two backslash characters in front, so an id of
                // 12.3-4 becomes 12\\.3\\-4 in the script text. This escaping keeps those
                // characters from being read as selector syntax.
                var jQuery = JQuery.GetCode(string.Format("div[data-evid={0}]", GetAutoSurfData(autoSurfInfo).OddsId.Replace(".", "\\\\.").Replace("-", "\\\\-")), "click()").Replace("$rb", "$");
                browser.Navigate(jQuery);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new ShowBetslip();
            }
        }

        private class ShowBetslip : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The condition is met once the markup of the sports_right panel contains the
                // OddsId, which is taken as the selection having reached the betslip.
                return ((GeckoDomDocument)browser.Document).GetElementById("sports_right").InnerHtml.Contains(GetAutoSurfData(autoSurfInfo).OddsId);
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var betslip = ((GeckoDomDocument)browser.Document).GetElementById("sports_right");
                var style = betslip.GetAttribute("style");
                // The menu button is clicked when the panel has no style attribute, or a style
                // without the word hidden. A style containing hidden leaves the panel as it is.
                if (style == null || !style.Contains("hidden"))
                {
                    var jQuery = JQuery.GetCode("div[class=fixRightMenuBut]", "click()").Replace(JQuery.Shortcut, "$");
                    browser.Navigate(jQuery);
                }

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Ends the chain once the betslip step has run.
                return new AutoSurfFinished();
            }
        }
    }
}
