/*
 * Automates the TitanBet site in five steps. PreLogin opens the login or affiliate page, and Login
 * fills the logged-out form unless the welcome span already shows the username. Event waits for
 * that login and opens the event URL. ExpandOdds clicks every open market section and then the one
 * for the bet's market, and Odds reads the selection's price and adds it to the slip when
 * acceptable. GetExpanderTag is shared by ExpandOdds and Odds, so both agree on which section
 * holds the market. Every step reads its inputs from the AutoSurfInfo it is given.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Bookmaker;
using Gecko;
using Gecko.DOM;
using System.Linq;
using ValnoLor.Common;
using System.Web;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class TitanBet : AutoSurfBookmaker
    {
        /// <summary>
        /// Pairs this driver with a new ValnoLor.Bookmaker.TitanBet instance and enables auto-surf.
        /// </summary>
        public TitanBet()
            : base(new global::ValnoLor.Bookmaker.TitanBet())
        {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// RunEvent re-enters at Event, VerifyOdds at Odds; every other type restarts the full
        /// chain at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.RunEvent) return new Event();
            if (autoSurfType == AutoSurfType.VerifyOdds) return new Odds();

            return new PreLogin();
        }

        /// <summary>
        /// Maps the market type to the CSS class of the section header holding it, e.g.
        /// "AsianHandicap" gives expander-GC1113. Any other type returns an empty string.
        /// ExpandOdds then does nothing, and Odds starts without waiting.
        /// </summary>
        private static string GetExpanderTag(AutoSurfInfo autoSurfInfo)
        {
            string expanderTag = string.Empty;
            if (autoSurfInfo.OddsType == "DoubleChance")
            {
                expanderTag = "expander-MSDBLC";
            }
            else if (autoSurfInfo.OddsType == "AsianHandicap")
            {
                expanderTag = "expander-GC1113";
            }
            else if (autoSurfInfo.OddsType == "EuropeanHandicap")
            {
                expanderTag = "expander-GC2";
            }
            return expanderTag;
        }

        /// <summary>
        /// Highlights with tr rows and td cells, passing empty strings for the id and the odds tag
        /// class.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string id = string.Empty;
            string row = "tr";
            string td = "td";
            string oddsTagClass = string.Empty;

            JQuery.HighlightOddsRow(browser, autoSurfInfo, row, td, id, oddsTagClass, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
            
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
                // DoLogin decides whether the login page or the affiliate page is opened first.
                if (autoSurfInfo.DoLogin)
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.LoginURL);
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Login is inserted only when credentials are to be used; otherwise the chain goes
                // straight to Event.
                if (autoSurfInfo.DoLogin)
                    return new Login();

                return new Event();
            }
        }

        class Login : AutoSurfStep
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
                // Guard for Login run without DoLogin: it opens the affiliate page and returns
                // plain success.
                if (!autoSurfInfo.DoLogin)
                {
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                    return AutoSurfResult.Success;
                }

                // The welcome span's text is trimmed and lower-cased and compared with the
                // lower-cased username, e.g. " User1 " matches "user1". A missing span makes ?.
                // yield null and the comparison false, so the form is filled. string.Format turns
                // a null username into an empty string.
                bool alreadyLoggedIn = browser.Document.GetElementsByTagName("span").GetElementsByAttribute("id", "welcome_id").FirstOrDefault()?.TextContent.Trim().ToLowerInvariant() == string.Format("{0}", autoSurfInfo.Username).ToLowerInvariant();
                if (alreadyLoggedIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                // Selectors are scoped to the .when-logged-out form, and the literal $rb in the
                // generated code is swapped for $. The username, password and click scripts must
                // go in that order so the fields are set before submitting.
                string js = JQuery.GetCode(".when-logged-out form input[name=\"username\"]", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username))).Replace("$rb", "$");
                browser.Navigate(js);

                js = JQuery.GetCode(".when-logged-out form input[name=\"password\"]", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password))).Replace("$rb", "$");
                browser.Navigate(js);

                js = JQuery.GetCode(".when-logged-out form .log-in", "click()").Replace("$rb", "$");
                browser.Navigate(js);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }
        }

        class Event : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Without login any URL is accepted; otherwise only the exact login URL matches.
                return (!autoSurfInfo.DoLogin || url == autoSurfInfo.AutoSurfBookmaker.Bookmaker.LoginURL);
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Without login there is nothing to wait for. Otherwise the welcome span must
                // match the username.
                // First() requires the span to exist.
                if (!autoSurfInfo.DoLogin)
                    return true;
                return browser.Document.GetElementsByTagName("span").GetElementsByAttribute("id", "welcome_id").First().TextContent.Trim().ToLowerInvariant() == string.Format("{0}", autoSurfInfo.Username).ToLowerInvariant();
            }

            /// <summary>
            /// Runs once the welcome check passes and loads the event URL exactly as stored, with
            /// no scheme change.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                browser.Navigate(autoSurfInfo.Url.OriginalString);
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.RunEvent; }
            }

            /// <summary>
            /// Event always leads to ExpandOdds, even when GetExpanderTag yields nothing to expand.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new ExpandOdds();
            }
        }

        class ExpandOdds : AutoSurfStep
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
                // Matches when the current address contains the event URL, so extra text after it,
                // such as a query or fragment, still counts.
                return url.Contains(autoSurfInfo.Url.OriginalString);
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Only markets with a known section are handled. All open sections are clicked
                // first, then the target header is clicked last, if present on the page.
                string expanderTag = GetExpanderTag(autoSurfInfo);
                if (!string.IsNullOrEmpty(expanderTag))
                {
                    CloseAllExpanders(browser);
                    if (browser.Document.GetElementsByTagName("h6").GetElementsByContainsAttribute("class", expanderTag).FirstOrDefault() != null)
                    {
                        browser.ExecuteJS(string.Format("$('.{0}').click()", expanderTag));
                    }
                }

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A retry from here re-enters at Odds, not ExpandOdds, since GetStep maps VerifyOdds
            /// to Odds.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.VerifyOdds; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }

            /// <summary>
            /// Finds the nearest enclosing div and reports whether its class contains
            /// expander-collapsed. Only that first div decides, and an element with no div ancestor
            /// counts as not collapsed.
            /// </summary>
            private static bool InCollapsedSection(GeckoElement e)
            {
                GeckoNode node = e.ParentNode;
                while (node != null)
                {
                    GeckoElement parent = node as GeckoElement;
                    if (parent != null && string.Equals(parent.TagName, "div", StringComparison.OrdinalIgnoreCase))
                    {
                        string cls = parent.GetAttribute("class");
                        return cls != null && cls.Contains("expander-collapsed");
                    }
                    node = node.ParentNode;
                }
                return false;
            }

            private void CloseAllExpanders(RebelBrowser browser)
            {
                // GetElementsByTagName on a div also returns h6 elements inside nested divs, so
                // one header can be met once per enclosing div. The set makes each tag clicked
                // only once.
                HashSet<string> clicked = new HashSet<string>();
                foreach (GeckoHtmlElement container in browser.Document.GetElementsByTagName("div"))
                {
                    // Divs with no class or a collapsed class are skipped as containers, though
                    // their h6 descendants may still be reached through an outer div.
                    if (container.GetAttribute("class") == null || container.GetAttribute("class").Contains("expander-collapsed"))
                    {
                        continue;
                    }

                    foreach (GeckoElement e in container.GetElementsByTagName("h6"))
                    {
                        if (e.GetAttribute("class") == null || !e.GetAttribute("class").Contains("expander-button") || InCollapsedSection(e))
                        {
                            continue;
                        }

                        // The section tag is the class text minus expander-button, e.g.
                        // "expander-button expander-GC2" becomes "expander-GC2". That value is
                        // then used as the jQuery class selector.
                        string expanderTag = e.Attributes["class"].NodeValue.Replace("expander-button", "").Trim();
                        if (!clicked.Add(expanderTag)) continue;
                        browser.ExecuteJS(string.Format("$('.{0}').click()", expanderTag));
                    }
                }
            }
        }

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

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return (url.Contains(autoSurfInfo.Url.OriginalString));
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Condition met if expanders are opened            
                string expanderTag = GetExpanderTag(autoSurfInfo);
                if (!string.IsNullOrEmpty(expanderTag))
                {
                    return browser.Document.GetElementsByTagName("h6").GetElementsByContainsAttribute("class", expanderTag).FirstOrDefault() != null;
                }

                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Looks for the first button whose class contains seln- plus OddsInfo, e.g.
                // OddsInfo 12345 gives seln-12345. A missing button, or a missing span whose class
                // is exactly "price dec", raises FindOddsException.
                GeckoElement button = browser.Document.GetElementsByTagName("button").GetElementsByContainsAttribute("class", string.Format("seln-{0}", autoSurfInfo.OddsInfo)).FirstOrDefault();
                if (button == null)
                    throw new FindOddsException(string.Format("Failed to find odds for seln-{0}", autoSurfInfo.OddsInfo));
                GeckoElement span = button.GetElementsByTagName("span").FirstOrDefault(e => e.GetAttribute("class") == "price dec");
                if (span == null)
                    throw new FindOddsException(string.Format("Failed to find odds for seln-{0}", autoSurfInfo.OddsInfo));

                decimal decimalOdds;
                string oddsValue = span.TextContent;
                // Text OddsUtil cannot read as decimal odds stops the step with FindOddsException
                // instead of returning a result.
                if (!OddsUtil.TryParseToEU(oddsValue, out decimalOdds))
                    throw new FindOddsException(string.Format("Failed to parse {0} to decimal odds", oddsValue));
                
                Constants.OddsComparisonEnum verified = VerifyOdds(decimalOdds, autoSurfInfo);
                // Only OutsideMaxOdds and WithinRange are accepted. Other comparisons skip the
                // click but the step still returns Success.
                bool valueOK = (verified == Constants.OddsComparisonEnum.OutsideMaxOdds ||
                                verified == Constants.OddsComparisonEnum.WithinRange);
                if (valueOK)
                {
                    // A button already carrying on-slip is not clicked again, so the selection is
                    // clicked at most once per run of this step. The style attribute is removed
                    // either way once the price is accepted.
                    if (!button.ClassName.Contains("on-slip"))
                    {
                        string js = JQuery.GetCode(string.Format(".seln-{0}", autoSurfInfo.OddsInfo), "click()");
                        browser.Navigate(js);
                    }
                    button.RemoveAttribute("style");
                }

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A user retry re-enters at Odds through GetStep.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.VerifyOdds; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
