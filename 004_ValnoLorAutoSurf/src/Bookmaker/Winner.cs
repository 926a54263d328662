/*
 * Automates the Winner site in five steps. PreLogin opens the login or affiliate page, and Login
 * fills and submits the logged-out form. Event waits until the welcome span shows the username,
 * then opens the event URL. ExpandOdds clicks every open market section and then the one for the
 * bet's market. Odds reads the selection's price and adds it to the slip when acceptable.
 * GetExpanderTag, which also depends on the sport for Asian handicaps, is shared by ExpandOdds and
 * Odds so both look for the same section header.
 */
using Gecko;
using Gecko.DOM;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class Winner : AutoSurfBookmaker
    {
        /// <summary>
        /// Pairs this driver with a new ValnoLor.Bookmaker.Winner instance and enables auto-surf.
        /// </summary>
        public Winner() : base(new global::ValnoLor.Bookmaker.Winner())
        {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// RunEvent resumes at Event, VerifyOdds at Odds, and anything else starts at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.RunEvent) return new Event();
            if (autoSurfType == AutoSurfType.VerifyOdds) return new Odds();

            return new PreLogin();
        }

        /// <summary>
        /// Maps the market type to the CSS class of its section header. AsianHandicap on Basketball
        /// gives expander-GC1130, while any other sport gives expander-GC1113. Unlisted market
        /// types return an empty string, which skips expanding and lets Odds start at once.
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
                if (autoSurfInfo.Sport == Constants.SportEnum.Basketball)
                    expanderTag = "expander-GC1130";
                else
                    expanderTag = "expander-GC1113";
            }
            else if (autoSurfInfo.OddsType == "EuropeanHandicap")
            {
                expanderTag = "expander-GC2";
            }
            return expanderTag;
        }

        /// <summary>
        /// Highlights with tr rows and td cells; the id and odds tag class are passed empty.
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
                // DoLogin decides whether the login page or the affiliate page is opened first,
                // matching the branch in GetNextStep.
                if (autoSurfInfo.DoLogin)
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.LoginURL);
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

            /// <summary>
            /// Within this class Login is created only by PreLogin.GetNextStep when DoLogin is set.
            /// The form is therefore filled without first checking for an existing session.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // JavaScriptStringEncode escapes quotes so the credential fits the single-quoted
                // val('...') literal. The username, password and click scripts are sent in that
                // order so the form is complete before it is submitted.
                string js = JQuery.GetCode(".when-logged-out form input[name=\"username\"]", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username))).Replace(JQuery.Shortcut, "$");
                browser.Navigate(js);

                js = JQuery.GetCode(".when-logged-out form input[name=\"password\"]", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password))).Replace(JQuery.Shortcut, "$");
                browser.Navigate(js);

                js = JQuery.GetCode(".when-logged-out form .log-in", "click()").Replace(JQuery.Shortcut, "$");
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
                // With login, only the exact login URL counts, so this step waits on the page reached
                // after the login submit. Without login, any URL is accepted.
                return !autoSurfInfo.DoLogin || (url == autoSurfInfo.AutoSurfBookmaker.Bookmaker.LoginURL);
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // With login, the event page is opened only once the welcome span shows the
                // configured username, compared trimmed and case-insensitively. Without login, the
                // condition passes at once. A missing span keeps the condition waiting.
                if (!autoSurfInfo.DoLogin) return true;
                var welcome = browser.Document.GetElementsByTagName("span").GetElementsByAttribute("id", "welcome_id").FirstOrDefault();
                return welcome != null && welcome.TextContent.Trim().ToLowerInvariant() == string.Format("{0}", autoSurfInfo.Username).ToLowerInvariant();
            }

            /// <summary>
            /// Loads the event URL as stored once the welcome condition holds; no scheme rewrite is
            /// applied.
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
            /// Event always leads to ExpandOdds, which does nothing when no section tag is known.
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
                // Matches when the current address contains the event URL, so trailing query or
                // fragment text still counts.
                return url.Contains(autoSurfInfo.Url.OriginalString);
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Only markets with a known section are handled. Every open section is clicked
                // first, then the target header is clicked last if it exists on the page.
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
            /// A retry from here re-enters at Odds, since GetStep maps VerifyOdds to Odds.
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
            /// Walks up to the nearest div ancestor and reports whether its class contains
            /// expander-collapsed. Only that first div is checked, and no div ancestor means not
            /// collapsed.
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
                // Nested divs each return the same descendant h6 headers, so the set keeps every
                // tag to a single click.
                HashSet<string> clicked = new HashSet<string>();
                foreach (GeckoHtmlElement container in browser.Document.GetElementsByTagName("div"))
                {
                    // Containers with no class or a collapsed class are skipped, but their headers
                    // can still be reached through an enclosing open div.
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

                        // Removing expander-button from the class leaves the section tag, e.g.
                        // "expander-button expander-GC1130" becomes "expander-GC1130", used as the
                        // jQuery selector.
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
                // OddsInfo 678 gives seln-678. Its price must sit in a span whose class is exactly
                // "price dec". Either one missing raises FindOddsException.
                GeckoElement button = browser.Document.GetElementsByTagName("button").GetElementsByContainsAttribute("class", string.Format("seln-{0}", autoSurfInfo.OddsInfo)).FirstOrDefault();
                if (button == null)
                    throw new FindOddsException(string.Format("Selection seln-{0} not found", autoSurfInfo.OddsInfo));
                GeckoElement span = button.GetElementsByTagName("span").FirstOrDefault(e => e.GetAttribute("class") == "price dec");
                if (span == null)
                    throw new FindOddsException(string.Format("Price for selection seln-{0} not found", autoSurfInfo.OddsInfo));

                decimal decimalOdds;
                string oddsValue = span.TextContent;
                // Price text OddsUtil cannot read as decimal odds stops the step with
                // FindOddsException.
                if (!OddsUtil.TryParseToEU(oddsValue, out decimalOdds))
                    throw new FindOddsException(string.Format("Failed to parse {0} to decimal odds", oddsValue));

                Constants.OddsComparisonEnum verified = VerifyOdds(decimalOdds, autoSurfInfo);
                // Only OutsideMaxOdds and WithinRange are accepted. Other comparisons skip the
                // click and still return Success.
                bool valueOK = (verified == Constants.OddsComparisonEnum.OutsideMaxOdds ||
                                verified == Constants.OddsComparisonEnum.WithinRange);
                if (valueOK)
                {
                    // A button already carrying on-slip is not clicked again. The style attribute
                    // is removed once the price is accepted, whether or not a click was sent.
                    if (!button.ClassName.Contains("on-slip"))
                    {
                        string js = JQuery.GetCode(string.Format(".seln-{0}", autoSurfInfo.OddsInfo), "click()").Replace(JQuery.Shortcut, "$");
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
