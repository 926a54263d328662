/*
 * Drives the browser through BetClic steps: an optional login, opening the event page, and
 * clicking a chosen selection when its odds are still acceptable. When logging in, PreLogin opens
 * the event Url itself and Login looks for the login form on that page; otherwise the affiliate
 * page opens first. Event navigates only when the current path and query differ from the target.
 * Odds runs only after an "eventMarket" element appears in the document. Each step's GetNextStep
 * names its successor, ending in AutoSurfFinished.
 */
using ValnoLor.Common;
using Gecko;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class BetClic : AutoSurfBookmaker
    {
        public BetClic()
            : base(new ValnoLor.Bookmaker.BetClic()) {
            AutoSurfSupported = true;
        }
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType) {
            if (autoSurfType == AutoSurfType.Event) {
                return new Event();
            } else if (autoSurfType == AutoSurfType.Odds) {
                return new Odds();
            }
            return new PreLogin();
        }
        /// <summary>
        /// Delegates to JQuery.HighlightOddsRow with row tag tr, cell tag td, and an empty style
        /// and element test.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success) {
            string cssstyle = string.Empty;
            string tag = "tr";
            string tdTag = "td";
            var elementTest = string.Empty;
            JQuery.HighlightOddsRow(browser, autoSurfInfo, tag, tdTag, elementTest, cssstyle, success);
        }

        class PreLogin : AutoSurfStep
        {
            public override StartType StartType {
                get {
                    return StartType.RunImmediately;
                }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                if (autoSurfInfo.DoLogin) {
                    // With DoLogin set, the event page itself is opened, and Login then works on
                    // whatever page loads.
                    browser.Navigate(autoSurfInfo.Url.OriginalString);
                } else {
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                }
                return AutoSurfResult.Success;
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                if (autoSurfInfo.DoLogin) {
                    return new Login();
                }
                return new Event();
            }
        }

        class Login : AutoSurfStep
        {
            public override StartType StartType {
                get {
                    return StartType.RunAfterDocumentCompleted;
                }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                // Any page without a "login-submit" element is treated as logged in, and the chain
                // moves on without filling the form.
                GeckoNode loginButton = ((GeckoDomDocument)browser.Document).GetElementById("login-submit");
                bool loggedIn = loginButton == null;
                if (loggedIn) {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }
                var userName = browser.Document.GetElementById("login-username");
                var passWord = browser.Document.GetElementById("login-password");
                var submit = browser.Document.GetElementById("login-submit");

                // The form is filled and submitted only when all three elements exist; otherwise
                // the step returns Success having done nothing.
                if (userName != null && passWord != null && submit != null) {
                    userName.SetAttribute("value", autoSurfInfo.Username);
                    passWord.SetAttribute("value", autoSurfInfo.Password);
                    // The $rb identifier in the generated click code is rewritten to $, so the
                    // click runs through the page's own $.
                    var code = JQuery.GetCode("#login-submit", "click()")
                        .Replace("$rb", "$");
                    browser.Navigate(code);

                }
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new Event();
            }


        }

        

        class Event : AutoSurfStep
        {
            public override StartType StartType {
                get {
                    return StartType.RunAfterDocumentCompleted;
                }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                var url = browser.Url;
                // Only PathAndQuery is compared, so a different scheme, host or fragment does not
                // trigger navigation. If the paths already match, nothing is reloaded.
                if (url.PathAndQuery != autoSurfInfo.Url.PathAndQuery) {
                    browser.Navigate(autoSurfInfo.Url.OriginalString);
                }
                return AutoSurfResult.Success;
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new Odds();
            }

        }


        class Odds : AutoSurfStep
        {
            public override StartType StartType {
                get {
                    return StartType.RunWhenConditionMet;
                }
            }
            /// <summary>
            /// The Odds step stays pending until an element with id "eventMarket" exists in the
            /// document.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                var event_market = browser.Document.GetElementById("eventMarket");
                return event_market != null;
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }
            public override bool RequiresJQuery {
                get {
                    return true;
                }
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                var span_list = browser.Document.GetElementsByTagName("span");
                var list = span_list.GetElementsByAttribute("data-selection-id", autoSurfInfo.OddsInfo);
                // A missing selection logs and returns Failed. An unparsable odds text throws
                // FindOddsException instead.
                if (list.Count == 0) {
                    Log(autoSurfInfo.BookieNr,"Failed to find odds");
                    return AutoSurfResult.Failed;
                }
                // Decimal commas become points before parsing, so "2,50" is read as "2.50".
                string unparsedOdds = list[0].TextContent.Replace(",", ".");
                decimal odds;
                if (!OddsUtil.TryParseToEU(unparsedOdds, out odds)) {
                    throw new FindOddsException(string.Format("Failed to parse odds from [{0}]", unparsedOdds));
                }

                Constants.OddsComparisonEnum oddsComparisonEnum = VerifyOdds(odds, autoSurfInfo);
                var oddsIsSameOrBetter = oddsComparisonEnum >= Constants.OddsComparisonEnum.SameOrBetterOdds;
                if (oddsIsSameOrBetter) {
                    // OddsInfo is placed into the attribute selector unquoted. The click is issued
                    // only for same-or-better odds, and the step returns Success either way.
                    var code = JQuery.GetCode("span[data-selection-id=" + autoSurfInfo.OddsInfo + "]", "click()")
                        .Replace("$rb", "$");
                    browser.Navigate(code);
                }
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new AutoSurfFinished();
            }

        }

    }
}
