/*
 * Drives a browser through a bookmaker's sportsbook as a chain of steps, each of which decides
 * when it may run, does one navigation or script injection, and names the step that follows. A
 * full run starts at PreLogin, which parses the odds parameters into the shared static _oddsInfo.
 * It then goes through Login or Sportsbook, then Sport, AllRegions, Region, OddsType and Odds, and
 * ends at AutoSurfFinished. GetStep can also enter directly at AllRegions or Odds. Those two steps
 * reparse _oddsInfo in Run, but their RequiredConditionMet reads it first, so on direct entry it
 * holds whatever an earlier run stored. Clicks are sent as javascript: URLs passed to Navigate,
 * built either by JQuery.GetCode or from the page's own onclick attributes.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Web;
using ValnoLor.AutoSurf;
using ValnoLor.AutoSurf.Bookmaker;
using Gecko;
using System.Collections.Generic;
using System.Linq;
using static ValnoLor.Bookmaker.Tipico;
using ValnoLor.Common;
using System;
using Constants = ValnoLor.Common.Constants;


namespace ValnoLor.AutoSurf.Bookmaker
{
    class Rivalo : AutoSurfBookmaker
    {
        /// <summary>
        /// Wraps the matching bookmaker definition from ValnoLor.Bookmaker and marks autosurf as
        /// available for it.
        /// </summary>
        public Rivalo()
            : base(new ValnoLor.Bookmaker.Rivalo())
        {
            this.AutoSurfSupported = true;
        }
        /// <summary>
        /// Maps the requested entry point to its first step: event lookup starts at AllRegions,
        /// odds lookup at Odds, and any other type runs the whole chain from PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.BookmakerAutoSurfGetEvent)
                return new AllRegions();
            if (autoSurfType == AutoSurfType.BookmakerAutoSurfGetOdds)
                return new Odds();
            return new PreLogin();
        }

        /// <summary>
        /// This field is static and shared by all instances and steps. It is written in PreLogin
        /// and when AllRegions or Odds run.
        /// </summary>
        static OddsInfo _oddsInfo;

        /// <summary>
        /// Replaces the shared parameters with a fresh parse of the autosurf info string; because
        /// the field is static, every instance and step that reads _oddsInfo afterwards sees the
        /// new value.
        /// </summary>
        private static void SetAutosurfParameters(string oddsInfo)
        {
            _oddsInfo = OddsInfo.FromString(oddsInfo);
        }

        /// <summary>
        /// Passes "tr" as the region selector and "td" as the odds row selector, with an empty
        /// market id and an empty event id, to the shared jQuery highlighter.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            const string eventId = "";
            const string tdRegionId = "tr";
            const string tdOddsIdRow = "td";
            string marketId = string.Empty;
            JQuery.HighlightOddsRow(browser, autoSurfInfo, tdRegionId, tdOddsIdRow, marketId, eventId, success);
        }

        class PreLogin : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunImmediately; }
            }
            /// <summary>
            /// Accepts every URL, so only StartType governs when this step runs.
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // This must run before any later step reads _oddsInfo. Entering through GetStep at
                // AllRegions or Odds does not pass through here, so those steps set it themselves
                // when they run.
                Rivalo.SetAutosurfParameters(autoSurfInfo.OddsInfo);
                // When logging in, the sportsbook page is opened so that Login can find its form
                // there; otherwise the bookmaker's affiliate URL is opened.
                if (autoSurfInfo.DoLogin)
                {
                    browser.Navigate("https://www.rivalo.com/en/sportsbook/");
                }
                else
                {
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                }
                return AutoSurfResult.Success;
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin) return new Login();
                return new Sportsbook();
            }
        }

        class Login : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            /// <summary>
            /// Ready once the page either shows the logout button, or has the login container
            /// together with the three inputs loc, viewId and queryString that Run copies into the
            /// post.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var domDocument = (GeckoDomDocument)browser.Document;
                var logoutDiv = domDocument.GetElementById("logoutButton");
                if (logoutDiv != null) return true;
                var loginDiv = domDocument.GetElementById("loginDiv");
                if (loginDiv != null)
                {
                    var elements = domDocument.GetElementsByTagName("input");
                    if (elements.GetElementByName("loc") != null && elements.GetElementByName("viewId") != null && elements.GetElementByName("queryString") != null)
                    {
                        return true;
                    }
                }
                return false;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var domDocument = (GeckoDomDocument)browser.Document;
                var logoutDiv = domDocument.GetElementById("logoutButton");
                // A logout button means the session is already live, so the step reports this and
                // returns SuccessRunNext to move on without posting.
                if (logoutDiv != null)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }
                // The three form values are sent back unchanged alongside the credentials;
                // RequiredConditionMet has already checked that each input exists before Run reads
                // it.
                var elements = domDocument.GetElementsByTagName("input");
                string loc = elements.GetElementByName("loc").GetAttribute("value");
                string viewId = elements.GetElementByName("viewId").GetAttribute("value");
                string queryString = elements.GetElementByName("queryString").GetAttribute("value");
                var postData = new Dictionary<string, string>
                    {
                        {"login", autoSurfInfo.Username},
                        {"password", autoSurfInfo.Password},
                        {"loc", loc},
                        {"viewId", viewId},
                        {"queryString", queryString},
                    };
                // Posts the fields to the domain's login URL, also passing the original start URL.
                browser.NavigateAndPost(autoSurfInfo.DomainInfo.LoginUrl, autoSurfInfo.Url.OriginalString, postData);
                return AutoSurfResult.Success;
            }

            /// <summary>
            /// Both the login path and the non-login path meet at Sport.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Sport();
            }
        }

        class Sportsbook : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            /// <summary>
            /// Reached only on the non-login path, once the affiliate page has finished loading; it
            /// then opens the sportsbook page that Sport works on.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                browser.Navigate("https://www.rivalo.com/en/sportsbook/");
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Sport();
            }
        }

        class Sport : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                Debug.WriteLine(url);
                return true;
            }

            public override bool RequiresJQuery
            {
                get
                {
                    return true;
                }
            }
            /// <summary>
            /// Clicks anchors whose id contains a hyphen followed by the sport id; for SportId 5,
            /// the C# literal produces the selector text a[id*=\\-5].
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var js = JQuery.GetCode(string.Format("a[id*=\\\\-{0}]", _oddsInfo.SportId), "click()");
                var url = js;
                browser.Navigate(url);
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AllRegions();
            }
        }

        class AllRegions : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                Debug.WriteLine(url);
                return true;
            }

            /// <summary>
            /// Waits until the element comp-GROUP_&lt;RegionId&gt; exists; the child count it logs
            /// is only for diagnostics.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var domDocument = (GeckoDomDocument)browser.Document;
                var regionDiv = domDocument.GetElementById(string.Format("comp-GROUP_{0}", _oddsInfo.RegionId));
                if (regionDiv == null)
                {
                    Debug.WriteLine("regionDiv null");
                    return false;
                }
                Debug.WriteLine(regionDiv.ChildNodes.Length + " regions shown");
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
                Rivalo.SetAutosurfParameters(autoSurfInfo.OddsInfo);
                var domDocument = (GeckoDomDocument)browser.Document;
                // Finds anchors whose id contains the region id; when there are none, nothing is
                // clicked and Success still passes control on to Region.
                var elements = domDocument.GetElementsByTagName("a").GetElementsByContainsAttribute("id", _oddsInfo.RegionId);
                if (elements.Count > 0)
                {
                    // The DOM walk goes up two parents and back two siblings, and it throws when
                    // the layout differs, for example when there is no class attribute; the catch
                    // turns this into SuccessRunNext, so the chain moves to Region without a
                    // click.
                    try
                    {
                        var moreButtonId = elements[0].Parent.Parent.PreviousSibling.PreviousSibling.Attributes["class"].NodeValue;
                        // Clicks divs whose id contains "further".
                        var js = JQuery.GetCode("div[id*=further]", "click()");
                        var url = js;
                        browser.Navigate(url);
                    }
                    catch
                    {
                        return AutoSurfResult.SuccessRunNext;
                    }

                }
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Region();
            }
        }

        class Region : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                Debug.WriteLine(url);
                return true;
            }

            /// <summary>
            /// Ready once an anchor for the region exists and that anchor's grandparent has a
            /// non-empty style attribute; both conditions are checked again on every poll.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var domDocument = (GeckoDomDocument)browser.Document;
                var elements = domDocument.GetElementsByTagName("a").GetElementsByContainsAttribute("id", _oddsInfo.RegionId);
                if (elements.Count == 0)
                {
                    Debug.WriteLine("no region found");
                    return false;
                }
                if (string.IsNullOrEmpty(elements[0].Parent.Parent.GetAttribute("style")))
                {
                    Debug.WriteLine("style is null");
                    return false;
                }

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
                // Starting from the region anchor, descends to its last child and clicks that
                // child's first child.
                var js = JQuery.GetCode(string.Format("a[id*={0}]", _oddsInfo.RegionId), "children().last().children().first().click()");
                var url = js;
                browser.Navigate(url);
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new OddsType();
            }
        }

        class OddsType : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            private string GetEventId(AutoSurfInfo autoSurfInfo)
            {
                // Takes the digits between "/g" and the final slash of the start URL, so
                // ".../g12345/" gives "12345"; a URL that does not end in that form gives null.
                Match match = Regex.Match(autoSurfInfo.Url.OriginalString, @".*/g(?<Id>[0-9]+)/$");
                return match.Success ? match.Groups["Id"].Value : null;
            }

            private string GetRegionId(GeckoElement regionDiv)
            {
                var id = regionDiv.GetAttribute("id");
                // Replaces the whole id with the captured digits, so "x_groupId_42_type_y" gives
                // "42"; an id that does not match is returned unchanged.
                var regionId = Regex.Replace(id, ".*groupId_([0-9]+)_type.*", "$1");
                return regionId;
            }

            private string GetLeagueId(GeckoElement leagueDiv)
            {
                var id = leagueDiv.GetAttribute("id");
                // "block_comp-UPCOMING_7" gives "7"; any text after the digits is kept, and an id
                // that does not match comes back as it is.
                var leagueId = Regex.Replace(id, ".*comp-UPCOMING_([0-9]+)", "$1");
                return leagueId;
            }

            /// <summary>
            /// Collapses the other regions one per poll until only the region holding the match is
            /// left, and only then reports ready. Every call that still sees more than one region
            /// block clicks one removeAll image and returns false, so the engine polls again after
            /// the page updates.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var domDocument = (GeckoDomDocument)browser.Document;
                var elements = domDocument.GetElementsByTagName("div");
                if (elements != null)
                {
                    try
                    {

                        // Indexing with [0] throws while the event is not yet on the page; the
                        // empty catch turns that into false, so polling continues.
                        var eventDiv = elements.GetElementsByContainsAttribute("id", string.Format("_program_groupSelectionEvent_eventId_{0}",
                                                                                          _oddsInfo.MatchId))[0];
                        // Ok now lets collapse other regions
                        var regionDivList = elements.GetElementsByContainsAttribute("id", "_program_blocks_compoundEventBlock_groupId_");
                        if (regionDivList.Count == 1)
                        {
                            // jesus we're done!
                            if (eventDiv != null)
                            {
                                // When logging in, readiness also requires the logout button to be
                                // present.
                                if (autoSurfInfo.DoLogin)
                                {
                                    return !(domDocument.GetElementById("logoutButton") == null);
                                }
                                return true;
                            }
                        }
                        else
                        {
                            // The event div sits four levels below its region block, so two double
                            // Parent hops reach the block whose id is compared in the loop.
                            var myDiv = eventDiv.Parent.Parent;
                            var mRegionDiv = myDiv.Parent.Parent; // the region i want to keep
                            // loop all regions and find a region not the one i want
                            foreach (var regionDiv in regionDivList)
                            {
                                if (regionDiv.GetAttribute("id") == mRegionDiv.GetAttribute("id")) continue;
                                var rId = GetRegionId(regionDiv);
                                // The number from GetRegionId goes into the nav block id, so
                                // region 42 targets #jq-navBlock-GROUP-42.
                                var url = string.Format("javascript:( jQuery('#jq-navBlock-GROUP-{0} img[onclick*=removeAll]').click() );", rId);
                                browser.Navigate(url);
                                // Only one region is collapsed per call; the others are handled in
                                // later polls.
                                break;
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                return false;
            }

            /// <summary>
            /// Tries three approaches in order. If the odds cell with result_pk equal to OddsId is
            /// already present, nothing more is needed. Otherwise it fires the market tab whose
            /// onclick mentions MarketId, or else it clicks the first div inside the event's
            /// limits_hover box. It returns Failed only when none of these applies.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var domDocument = (GeckoDomDocument)browser.Document;
                var elements = domDocument.GetElementsByTagName("div");

                try
                {
                    // Indexing with [0] throws when there is no match; the empty catch falls
                    // through to the market search.
                    var oddsDiv = elements.GetElementsByAttribute("result_pk", _oddsInfo.OddsId)[0];
                    if (oddsDiv != null)
                    {
                        return AutoSurfResult.Success;
                    }
                }
                catch
                {

                }

                var marketList = elements.GetElementsByContainsAttribute("onclick", "selectResultTypeId(this,");
                foreach (var market in marketList)
                {
                    if (market.GetAttribute("onclick").Contains(_oddsInfo.MarketId))
                    {
                        // A class containing "on" marks the tab as already selected, so it is not
                        // clicked again, but the step still succeeds.
                        if (market.GetAttribute("class").Contains("on") == false)
                        {
                            var code = market.GetAttribute("onclick");
                            var js = "javascript:( " + code + " );";
                            browser.Navigate(js);

                        }
                        return AutoSurfResult.Success;
                    }
                }

                // Looks for the event's market container by an id fragment built from MatchId, for
                // example "_eventId_77_resultTypeId_".
                var marketDiv = elements.GetElementsByContainsAttribute("id", string.Format("_eventId_{0}_resultTypeId_", _oddsInfo.MatchId)).FirstOrDefault();
                if (marketDiv != null)
                {
                    var divListOnMarket = marketDiv.GetElementCollectionByTagName("div");

                    var hoverLimitDiv = divListOnMarket.GetElementsByContainsAttribute("class", "limits_hover").FirstOrDefault();
                    if (hoverLimitDiv != null)
                    {
                        var gotToDiv = hoverLimitDiv.GetElementsByTagName("div").FirstOrDefault();
                        if (gotToDiv != null)
                        {
                            // Builds the same path as a jQuery selector and clicks the first
                            // matching div, so the click lands on the element found just above.
                            var dologic = string.Format("javascript:( jQuery('div[id*=_eventId_{0}_resultTypeId_] div[class*=limits_hover] div')[0].click() );", _oddsInfo.MatchId);
                            browser.Navigate(dologic);
                            return AutoSurfResult.Success;
                        }
                    }
                }

                return AutoSurfResult.Failed;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

        class Odds : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }


            /// <summary>
            /// Ready when a div with result_pk equal to OddsId exists; Run relies on this when it
            /// indexes that div with [0].
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var domDocument = (GeckoDomDocument)browser.Document;
                var elements = domDocument.GetElementsByTagName("div");
                var oddsDiv = elements.GetElementsByAttribute("result_pk", _oddsInfo.OddsId).FirstOrDefault();
                return oddsDiv != null;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                Rivalo.SetAutosurfParameters(autoSurfInfo.OddsInfo);
                var domDocument = (GeckoDomDocument)browser.Document;
                var elements = domDocument.GetElementsByTagName("div");
                var oddsDiv = elements.GetElementsByAttribute("result_pk", _oddsInfo.OddsId)[0];
                decimal odds;
                string oddsString = oddsDiv.TextContent;
                // Commas are turned into dots before parsing, so "1,85" is read as 1.85; if
                // parsing fails, the step logs the text and returns Failed.
                if (!OddsUtil.TryParseToEU(oddsString.Replace(",", "."), out odds))
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, string.Format("Failed to parse {0} to decimal odds", oddsString));
                    return AutoSurfResult.Failed;
                }

                Constants.OddsComparisonEnum compareResult = VerifyOdds(odds, autoSurfInfo);
                // Clicks when VerifyOdds rates the price at WorseEvenBelowBreak or any higher enum
                // value; a lower rating fails the step without a click.
                bool doClick = compareResult >= Constants.OddsComparisonEnum.WorseEvenBelowBreak;
                if (doClick)
                {
                    // Replays the odds cell's own onclick handler as a javascript: URL.
                    var oddsBox = oddsDiv.GetAttribute("onclick");
                    browser.Navigate("javascript:( " + oddsBox + " );");
                    return AutoSurfResult.Success;
                }
                return AutoSurfResult.Failed;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
