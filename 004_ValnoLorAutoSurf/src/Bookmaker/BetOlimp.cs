/*
 * Automates a bookmaker site through a chain of steps, from the landing page up to an opened bet
 * slip. GetStep can start a run at Event or Odds; any other type starts at PreLogin. PreLogin
 * loads either the event URL or the affiliate URL. Login follows PreLogin when logging in, Event
 * when not, and both lead on to Odds, AddToBetslip and OpenBetslip. Each step either runs at once,
 * runs after the document completes, or waits until RequiredConditionMet returns true. Every step
 * object is created fresh by GetNextStep, so poll counters start at zero for each run. The odds
 * and AddToBetslip steps read market and selection ids from OddsInfo.
 */
using System;
using System.Linq;
using System.Web;
using Gecko;
using Gecko.DOM;
using Gecko.ValnoLor;
using static ValnoLor.Bookmaker.StanJames;
using ValnoLor.Common;
using ValnoLor.Logging;

namespace ValnoLor.AutoSurf.Bookmaker {
    class BetOlimp : AutoSurfBookmaker {

        public BetOlimp()
            : base(new ValnoLor.Bookmaker.BetOlimp()) {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// Only Event and Odds map to their own steps. Every other type, login included, falls back
        /// to PreLogin, so such a run starts by navigating.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType) {
            if (autoSurfType == AutoSurfType.Event)
                return new Event();
            else if (autoSurfType == AutoSurfType.Odds)
                return new Odds();
            else
                return new PreLogin();
        }

        /// <summary>
        /// Left empty, so no row is highlighted for this bookmaker, whatever success says.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo,
            bool success) {
        }

        class PreLogin : AutoSurfStep {
            public override string ToString() {
                return "PreLogin";
            }

            public override StartType StartType {
                get { return StartType.RunImmediately; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }

            public override AutoSurfResult Run(
                RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                // When logging in, the event URL is loaded first so Login can find the form there.
                // Otherwise the affiliate URL is loaded, and Event moves on to the event URL
                // later.
                if ( autoSurfInfo.DoLogin )
                    browser.Navigate(autoSurfInfo.Url.OriginalString);
                else
                    browser.Navigate( autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL );
                return AutoSurfResult.Success;                
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                // Tests the same DoLogin flag as Run, so the page loaded and the step chosen
                // always agree.
                if ( autoSurfInfo.DoLogin )
                    return new Login();
                else
                    return new Event( );                
            }
        }

        class Login : AutoSurfStep {
            public override string ToString() {
                return "Login";
            }

            public override StartType StartType {
                get { return StartType.RunWhenConditionMet; }
            }

            /// <summary>
            /// Counts polls that found the username field or the account details element. It is
            /// never reset, so the total need not come from consecutive polls.
            /// </summary>
            private int attempts = 0;
            public override bool RequiredConditionMet(
                RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {

                 // looking for either the username field or <div class="accdetails">
                
                if ( browser.Document.GetElementByName("username") != null ||
                    ((GeckoDomDocument)browser.Document).GetElementsByClassName("accdetails").Length > 0 ) {
                    
                    // Polls 1 to 7 raise the counter to 7. Poll 8 sees 7 > 6 and returns true, so
                    // the markers must be seen on eight polls before Run starts.
                    if ( attempts > 6 )
                        return true;
                    else
                        attempts++;
                    
                }

                return false;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }

            public override bool RequiresJQuery {
                get { return false; }
            }

            public override AutoSurfResult Run(
                RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {

                // check if the account details panel is displayed
                GeckoElement div = ((GeckoDomDocument)browser.Document).GetElementById("MsgAccountsDetailsComponent19");
                // The panel counts as shown only when its inline style holds "block". If the
                // element has no style attribute, it counts as not shown.
                if ( div != null && (div.GetAttribute("style") ?? "").Contains("block") ) {
                    // Reports the existing session and skips filling the form. The step still
                    // returns Success, so Odds follows as on a fresh login.
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.Success;
                }

                // JavaScriptStringEncode escapes quotes and backslashes, so a username cannot
                // close the single-quoted literal inside val('...'). The $rb shortcut is replaced
                // with the page's global jQuery name.
                string code = JQuery
                    .GetCode("input[name=username]", "val('" + HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username) + "')")
                    .Replace("$rb", "jQuery");
                browser.Navigate( code );

                code = JQuery
                    .GetCode("input[name=password]", "val('" + HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password) + "')")
                    .Replace("$rb", "jQuery");
                browser.Navigate( code );

                // The click is issued only after both fields have been given values, so the form
                // is submitted with the credentials in place.
                code = JQuery
                    .GetCode("#xLogin", "click()")
                    .Replace("$rb", "jQuery");
                browser.Navigate( code );

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new Odds();
            }
        }

         class Event : AutoSurfStep {
            public override string ToString() {
                return "Event";
            }

            public override StartType StartType {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }

            public override AutoSurfResult Run(
                RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                // Loads the event URL from any page, since RequiredUrl accepts every URL.
                browser.Navigate( autoSurfInfo.Url.OriginalString );
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep {
                get { return AutoSurfType.Event; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new Odds();
            }
        }

        class Odds : AutoSurfStep {
            public override string ToString() {
                return "Odds";
            }
            
            public override StartType StartType {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiresJQuery {
                get { return false; }
            }

            /// <summary>
            /// Uses the same rule as Login: eight matching polls in total before Run starts.
            /// </summary>
            private int attempts = 0;
            public override bool RequiredConditionMet(
                RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {

                GeckoElement template = ((GeckoDomDocument)browser.Document).GetElementById("OptLoginComponent18");

                // tricky, we can't be sure if the browser already has cached a 'logged in'
                // state, we can check if the right thing is displayed
                if ( template != null ) {
                    string style = template.GetAttribute("style") ?? "";
                    // With DoLogin the step waits until the login element is hidden ("none");
                    // without it, until the element is shown ("block"). Odds are therefore clicked
                    // only once the page shows the expected logged-in or logged-out state. A
                    // missing element or style attribute keeps it waiting.
                    if ( (autoSurfInfo.DoLogin && style.Contains("none")) ||
                        (!autoSurfInfo.DoLogin && style.Contains("block")) ) {
                        if ( attempts > 6 )
                            return true;
                        else
                            attempts++;                    
                    }
                }                

                return false;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                // Accepts any URL containing the event URL, such as one with a query string
                // appended. It also accepts the literal text "Odds", which is what
                // AutoSurfType.Odds.ToString() yields.
                return url.Contains(autoSurfInfo.Url.OriginalString) || url.Equals(AutoSurfType.Odds.ToString());
            }

            public override AutoSurfResult Run(
                RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {

                // Only MarketId from the parsed odds data is used in this step.
                StanJamesData json = ValnoLor.Bookmaker.StanJames.StanJamesData.FromString(autoSurfInfo.OddsInfo);

                var elements = ((GeckoDomDocument)browser.Document).GetElementsByTagName("a");

                if ( elements == null )
                    return AutoSurfResult.Failed;
                
                    // Keeps only anchors whose id matches the numbered category-link pattern. If
                    // none are found the step fails at once instead of waiting.
                    var altElements = elements.GetElementsByAttributeMatches(
                        "id", "OptMarketGroupListComponent34-categorylink-[0-9]+");

                    if ( altElements.Count == 0 )
                        return AutoSurfResult.Failed;

                // check if any element has multiple market ids
                if ( altElements.Any(
                    a => a.GetAttribute("behavior.selectcategory.marketids").Split(
                        new char[] {'|'}).Length > 3 ) ) {
                            var link7 = (GeckoAnchorElement)((GeckoDomDocument)browser.Document).GetElementById(
                                "OptMarketGroupListComponent34-categorylink-7");
                        link7.SetAttribute("behavior.selectcategory.marketids", json.MarketId);
                        link7.Click();
                    } else {
                        var link9 = (GeckoAnchorElement)((GeckoDomDocument)browser.Document).GetElementById(
                        "OptMarketGroupListComponent34-categorylink-9");                        
                        link9.Click();
                    }            
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep {
                get { return AutoSurfType.Odds; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new AddToBetslip();
            }
        }

         class AddToBetslip : AutoSurfStep {
            public override StartType StartType {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredConditionMet(
                RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {

                StanJamesData json = ValnoLor.Bookmaker.StanJames.StanJamesData.FromString(autoSurfInfo.OddsInfo);
                // Both ids are built from the parsed data, e.g. MarketId "55" gives an id ending
                // in "mg-header-55".
                var headerId = string.Format("StanJamesMarketGroupListComponent42-mg-header-{0}", json.MarketId);
                var selectionId = string.Format("StanJamesMarketGroupListComponent42-selection-{0}", json.SelectionId);

                var headerElement = ((GeckoDomDocument)browser.Document).GetElementById(headerId);

                // find a link to the market which is selected
                if ( headerElement != null ) {
                    var oddsElement = ((GeckoDomDocument)browser.Document).GetElementById(selectionId);
                    if ( oddsElement != null ) {                            
                        return true;
                    }
                    // Clicks the market header only while its loaded attribute is the string
                    // "false". Because this runs on every poll, the click repeats until that
                    // attribute changes; after that the step just waits for the selection element.
                    if (headerElement.GetAttribute("behavior.togglemarketdisplay.loaded") == "false") {
                        string code = JQuery
                            .GetCode("table[id=" + headerId.Replace(".","\\\\.").Replace("-","\\\\-") + "]", "click()")
                            .Replace(JQuery.Shortcut, "jQuery");
                        browser.Navigate( code );  
                    }
                }
                // Keeps polling while the header is missing or the selection has not appeared yet.
                return false;
            }

            public override bool RequiresJQuery {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }

            public override AutoSurfResult Run(
                RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                StanJamesData json = ValnoLor.Bookmaker.StanJames.StanJamesData.FromString(autoSurfInfo.OddsInfo);
                var selectionId = string.Format("StanJamesMarketGroupListComponent42-selection-{0}", json.SelectionId);

                // Relies on the element that RequiredConditionMet just found. The cast requires it
                // to be an anchor.
                var link = (GeckoAnchorElement)((GeckoDomDocument)browser.Document).GetElementById(selectionId);
                link.Click();

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new OpenBetslip();
            }
        }
         class OpenBetslip : AutoSurfStep {
            public override StartType StartType {
                get { return StartType.RunWhenConditionMet; }
            }

            /// <summary>
            /// The post-increment means polls 1 to 3 see 0, 1 and 2 and return false, whatever the
            /// page holds. From poll 4 on, the step only checks that the toggle wrapper exists.
            /// </summary>
            private int _iterations = 0;
            public override bool RequiredConditionMet(
                RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                    
                    if(_iterations++ > 2) {
                        var toggleLink = ((GeckoDomDocument)browser.Document).GetElementById("StanJamesBetSlipToggleComponent15-betslipLinkWrapper");
                        return toggleLink != null;
                    }
                    return false;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }

            public override AutoSurfResult Run(
                RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {

                // check if open already
                GeckoElement link = ((GeckoDomDocument)browser.Document).GetElementById("StanJamesBetSlipToggleComponent15-betslipLinkWrapper");
                // If the wrapper's class already carries the active marker, Run returns without
                // calling the toggle.
                if ( link.GetAttribute("class").Contains("betslip_link_wrapper_active") ) {
                    return AutoSurfResult.Success;
                }

                // void discards the call's result, so the javascript: URL does not replace the
                // document with it.
                string url = "javascript:void ( BS.BodyToggle() )";

                browser.Navigate( url );
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new AutoSurfFinished();
            }
        }
    }
}
