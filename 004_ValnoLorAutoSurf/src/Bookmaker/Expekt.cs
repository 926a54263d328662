/*
 * Drives a bookmaker site through a chain of auto-surf steps. PreLogin opens either the target URL
 * or the affiliate URL, and Login fills and submits the login form. Event brings the browser to
 * the target event on whatever host actually loaded, Market switches the listing to the wanted
 * market, and Odds waits for the selection link, checks its price and clicks it. Each step's
 * GetNextStep builds the following step, and GetStep picks where a run starts from its
 * AutoSurfType. GetMarketCode maps sport and market names to the site's market codes, which Market
 * uses both to compare and to navigate.
 */
using System;
using System.Linq;
using System.Web;
using Gecko.DOM;
using ValnoLor.Common;
using Gecko;
using ValnoLor.Logging;
using Gecko.Collections;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    /// <summary>
    /// Passes a new common bookmaker object to the base and marks auto-surf as supported; the
    /// nested step classes below hold the per-page logic.
    /// </summary>
    class Expekt: AutoSurfBookmaker
    {
        public Expekt()
            : base(new ValnoLor.Bookmaker.Expekt())
        {
            this.AutoSurfSupported = true;
        }

        /// <summary>
        /// GetEvent starts at Event and GetOdds at Odds. Every other type falls back to PreLogin,
        /// so a full run begins with navigation and login.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.GetEvent)
                return new Event();
            else if (autoSurfType == AutoSurfType.GetOdds)
                return new Odds();

            return new PreLogin();
        }

        /// <summary>
        /// Returns the site's market code for a sport and market name, or an empty string when the
        /// pair is not mapped; for example Basketball with "OverUnder" gives "Bkb_Tpt". Baseball,
        /// FieldHockey, Golf and Handball only break, so they always yield the empty string. A
        /// sport with no case at all throws ArgumentOutOfRangeException.
        /// </summary>
        internal static string GetMarketCode(Constants.SportEnum sport, string market)
        {
            switch (sport)
            {
                case Constants.SportEnum.Darts:
                    if (market == "Win") return "Ten_Mr2";
                    break;
                case Constants.SportEnum.Soccer:
                // Soccer, Football and AmericanFootball fall through to one shared set of codes.
                case Constants.SportEnum.Football:
                case Constants.SportEnum.AmericanFootball:
                    if (market == "Threeway") return "Ftb_Mr3";
                    if (market == "Win") return "Ftb_5";
                    if (market == "DoubleChance") return "Ftb_Fbc";
                    if (market == "EuropeanHandicap") return "Ftb_23";
                    if (market == "OverUnder") return "Ftb_10";
                    break;
                case Constants.SportEnum.Basketball:
                    if (market == "Win") return "Bkb_Mr2";
                    if (market == "AsianHandicap") return "Bkb_Han";
                    if (market == "OverUnder") return "Bkb_Tpt";
                    break;
                case Constants.SportEnum.AussieRules:
                    if (market == "Win") return "Amf_Mrs";
                    if (market == "AsianHandicap") return "Amf_Han";
                    if (market == "OverUnder") return "Amf_Tpt";
                    break;
                case Constants.SportEnum.Baseball:
                    break;
                case Constants.SportEnum.FieldHockey:
                    break;
                case Constants.SportEnum.Golf:
                    break;
                case Constants.SportEnum.Handball:
                    break;
                case Constants.SportEnum.IceHockey:
                    if (market == "Win") return "Msb_Mwi";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("sport");
            }

            // An unmapped pair gives an empty string, not null. Market then compares against
            // "mkt-" alone and sends an empty SelectedMarketType value.
            return "";
        }

        /// <summary>
        /// Delegates to the shared jQuery helper, using "tr" and "td" as the row and cell tags and
        /// passing two empty arguments and the success flag through.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            JQuery.HighlightOddsRow(browser, autoSurfInfo, "tr", "td", "", "", success);
        }

        /// <summary>
        /// Finds the frame named "lefthome". For every element with class "tslipcontents" that
        /// holds exactly one link, it points that frame at the link's href joined to the site's
        /// fixed https origin.
        /// </summary>
        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
            var lefthomeFrame = browser.Window.Frames.FindByName<GeckoFrameElement>("lefthome");
            var ticketseals = lefthomeFrame.ContentWindow.Document.GetElementsByClassName("tslipcontents");
            foreach (var tickSeal in ticketseals)
            {
                var ticket = (GeckoElement)tickSeal;
                if (ticket.GetElementsByTagName("a").Length==1)
                {
                    var link = ticket.GetElementsByTagName("a")[0];
                    // The href is appended to the origin as a plain string, so it is expected to
                    // be a path on that site.
                    var url = "https://www.expekt.com" + link.GetAttribute("href");

                    // The URL is first escaped for a single-quoted JavaScript string. Each '%'
                    // then becomes '%25' because a javascript: URL is percent-decoded before its
                    // script runs, and that decoding would otherwise alter existing escapes in the
                    // link.
                    var jsUrl = HttpUtility.JavaScriptStringEncode(url).Replace("%", "%25");
                    // Navigating to a javascript: URL changes only the frame's location, leaving
                    // the top-level page in place.
                    browser.Navigate("javascript:void( window.frames['lefthome'].document.location = '" + jsUrl + "' ) ");

                }
            }
        }
		
        #region AutoSurf Steps

        /// <summary>
        /// First step of a full run: it starts immediately without waiting for a page load and
        /// accepts any URL.
        /// </summary>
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
                // When login is needed it opens the target URL directly, otherwise the affiliate
                // URL. GetNextStep then leads to Login or Event to match.
                if (autoSurfInfo.DoLogin)
                    browser.Navigate(autoSurfInfo.Url.OriginalString);
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Not logged in
                if (autoSurfInfo.DoLogin)
                    return new Login();

                // Logged in / Not required
                return new Event();
            }
        }

        /// <summary>
        /// Runs after a page on the configured domain has loaded. It needs jQuery injected because
        /// every form action goes through generated jQuery snippets.
        /// </summary>
        class Login : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // A plain substring test, so a URL qualifies if the domain text appears anywhere
                // in it, including its path or query.
                return url.Contains(autoSurfInfo.DomainInfo.Domain);
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Check that user is not already logged in
                var isLoggedIn = browser.Document.GetElementById("login-submit") == null;

                // The submit button's absence is taken to mean the user is logged in, so any page
                // lacking that element skips the form.
                if(isLoggedIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    // SuccessRunNext goes straight on to Event without filling the form.
                    return AutoSurfResult.SuccessRunNext;
                }

                // The username is escaped for a single-quoted JavaScript string inside val(). The
                // "$rb" token in the generated snippet is rewritten to "$" before the snippet is
                // navigated to as script.
                var code = JQuery.GetCode("#login-username", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username))).Replace("$rb", "$");
                browser.Navigate(code);

                code = JQuery.GetCode("#login-password", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password))).Replace("$rb", "$");
                browser.Navigate(code);

                // Click login
                code = JQuery.GetCode("#login-submit", "click()").Replace("$rb", "$");
                // The click comes last so both fields are filled before the form is posted.
                browser.Navigate(code);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }
        }

        /// <summary>
        /// Puts the browser on the target event page, running after each completed document load.
        /// </summary>
        class Event: AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Don't allow an AfterDocumentCopleted step to be run multiple times
                if (url.Contains("adsrvr.org"))
                    return false;
                return true;
            }

            /// <summary>
            /// Adapts the target URL to the host that actually loaded. With a target on host A and
            /// a current page on host B, matchUrl is the target with A replaced by B. If the
            /// current URL differs from it, the browser goes there and returns Success. Otherwise a
            /// run without login navigates to matchUrl, while a logged-in run returns
            /// SuccessRunNext and goes on to Market.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var url = new Uri(currentUrl);
                var matchUrl = autoSurfInfo.Url.OriginalString;

                if (autoSurfInfo.Url.Host != url.Host)
                {
                    // string.Replace swaps every occurrence of the old host text anywhere in the
                    // URL, not just the host part.
                    matchUrl = matchUrl.Replace(autoSurfInfo.Url.Host, url.Host);
                    if (currentUrl != matchUrl)
                    {
                        browser.Navigate(matchUrl);
                        return AutoSurfResult.Success;
                    }
                }

                // Without login, PreLogin only opened the affiliate URL, so the target is loaded
                // explicitly here even when the hosts already match.
                if (!autoSurfInfo.DoLogin)
                {
                    browser.Navigate(matchUrl);
                    return AutoSurfResult.Success;
                }

                return AutoSurfResult.SuccessRunNext;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Market();
            }
        }

        /// <summary>
        /// Makes sure the listing shows the wanted market before Odds looks for the selection.
        /// </summary>
        class Market : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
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
                // The element with id "bet-types" holds the market choices; a highlighted entry
                // inside it marks the one currently shown.
                var marketTypes = browser.Document.GetElementById("bet-types");

                // Find real odds via visible bet market type
                if (marketTypes == null)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Failed to find selected market. Assuming correct market is selected.");
                    return AutoSurfResult.SuccessRunNext;
                }

                // The first "hlit" element's for attribute is taken as the selected market's id.
                var found = marketTypes.GetElementsByClassName("hlit");

                string currentMarketCode = found[0].GetAttribute("for");

                // Example: Basketball with "AsianHandicap" expects "mkt-Bkb_Han". If the
                // highlighted entry's for is "mkt-Bkb_Mr2" they differ, and the browser loads the
                // odds listing on the current host with SelectedMarketType=Bkb_Han.
                if (NeedToSwitchMarket(currentMarketCode, autoSurfInfo.OddsType, autoSurfInfo.Sport))
                {
                    var url = new Uri(currentUrl);
                    // The query rebuilds the site's odds search with only the market type filled
                    // in, always over https on the current host.
                    var url2 = "https://" + url.Host + "/odds?StrFrom=&Live=true&Live=false&marketTypeCode=on&SelectedMarketTypeCategory=All&SelectedMarketType=" + GetMarketCode(autoSurfInfo.Sport, autoSurfInfo.OddsType) + "&LastPreliveEventDate=&SearchToken=";
                    browser.Navigate(url2);
                }

                // Returns Success whether or not a switch began; Odds waits through
                // RequiredConditionMet until its selection appears.
                return AutoSurfResult.Success;
            }

            /// <summary>
            /// Compares the selected id with "mkt-" plus the mapped code. An unmapped pair gives
            /// just "mkt-", so any other selected id triggers a switch.
            /// </summary>
            private bool NeedToSwitchMarket(string currentMarketCode, string wantedMarket, Constants.SportEnum sport)
            {                
                string code = "mkt-" + GetMarketCode(sport, wantedMarket);

                return currentMarketCode != code;
            }

            /// <summary>
            /// Market and Odds both report GetOdds as their retry type, and GetStep maps that back
            /// to Odds.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.GetOdds; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

        /// <summary>
        /// Finds the wanted selection, checks its price against the expected odds and clicks it.
        /// </summary>
        class Odds : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            /// <summary>
            /// Starts only once some link has a data-selection-id equal to OddsInfo, so it waits
            /// for the market page to render the selection.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var links = browser.Document.GetElementsByTagName("a");
                var odds = links.GetElementsByAttribute("data-selection-id", autoSurfInfo.OddsInfo);
                return odds.Count > 0;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var links = browser.Document.GetElementsByTagName("a");
                // Searches again rather than reusing the condition's result. If nothing is found,
                // it logs the participant and returns Failed.
                var odds = links.GetElementsByAttribute("data-selection-id", autoSurfInfo.OddsInfo);
                if (odds.Count == 0)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, string.Format("Failed to find odds for {0}", autoSurfInfo.Participant));
                    return AutoSurfResult.Failed;
                }

                // The second span inside the first matching link is read as the price. A comma
                // separator becomes a dot before parsing, so "2,35" becomes "2.35".
                var oStr = odds[0].GetElementsByTagName("span")[1].TextContent.Replace(",", ".");

                decimal o = 1;
                // TryParseToEU gives European decimal odds. A parse failure throws
                // FindOddsException instead of returning Failed.
                if (!OddsUtil.TryParseToEU(oStr, out o))
                    throw new FindOddsException(string.Format("Failed to parse odds {0}", oStr));

                var oddsChange = AutoSurfBookmaker.VerifyOdds(o, autoSurfInfo);

                const Constants.OddsComparisonEnum tooLow = Constants.OddsComparisonEnum.MuchLower;
                // The click happens when the comparison is MuchLower or any value ordered after it
                // in the enum; only values ordered before MuchLower skip it.
                bool clickIt = (oddsChange >= tooLow);

                if (clickIt)
                {
                    // The click uses an attribute selector on the same data-selection-id value,
                    // with "$rb" rewritten to "$" as in Login.
                    var code = JQuery.GetCode(string.Format("a[data-selection-id={0}]", autoSurfInfo.OddsInfo), "click()").Replace("$rb", "$");
                    browser.Navigate(code);
                }

                // Success is returned whether or not the link was clicked, and the run then ends
                // with AutoSurfFinished.
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.GetOdds; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }

        #endregion
    }
}
