/*
 * Automates betting on one bookmaker's site in an embedded Gecko browser, as a chain of steps
 * where each step's GetNextStep picks the step that follows. PreLogin opens the site, the
 * affiliate URL or an add-to-slip URL. Login either sees that the user is already signed in or
 * fills in and submits the login form through injected script. Event opens the slip URL. Odds
 * reads the chosen selection's price, and its line where the odds type has one, from the page. The
 * slip URL is built once by GetUrl and kept in a static field that the constructor clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Web;

using ValnoLor.AutoSurf;
using ValnoLor.Common;
using ValnoLor.Logging;
using Gecko;

namespace ValnoLor.AutoSurf.Bookmaker
{
    /// <summary>
    /// Bookmaker adapter that marks auto-surf as supported and hands out the step objects that
    /// drive the browser.
    /// </summary>
    class WilliamHill : AutoSurfBookmaker
    {
        /// <summary>
        /// Cached add-to-slip URL, shared by every instance and every step; it is null until GetUrl
        /// first runs.
        /// </summary>
        private static String _url;

        public WilliamHill()
            : base(new ValnoLor.Bookmaker.WilliamHill())
        {
            // Clearing the static cache here makes a new adapter build its slip URL from the next
            // AutoSurfInfo instead of reusing one built for an earlier event.
            _url = null;
            AutoSurfSupported = true;
        }

        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            // Event and Odds map to their own steps; any other type starts the chain at PreLogin.
            if (autoSurfType == AutoSurfType.Event)
                return new Event();
            else if (autoSurfType == AutoSurfType.Odds)
                return new Odds();
            else
                return new PreLogin();
        }

        /// <summary>
        /// Builds the add-to-slip URL on the first call and returns the cached string on later
        /// calls, even when autoSurfInfo differs.
        /// </summary>
        private static String GetUrl(AutoSurfInfo autoSurfInfo)
        {
            if (String.IsNullOrEmpty(_url))
            {
                String sel = "http://sports.williamhill.com/bet/en-gb/addtoslip?action=BuildSlip&price=y&ew=n&sel={0}&url={1}";
                // The slip template is passed through ApplyDomain, so the configured domain can
                // replace the default host before the placeholders are filled.
                sel = autoSurfInfo.AutoSurfBookmaker.ApplyDomain(sel, autoSurfInfo.DomainInfo);

                String dom = "/betting";
                // Precondition: the event URL must contain "/betting". Everything from that point
                // on becomes the return path, so "/x/betting/football/match" yields
                // "/betting/football/match".
                String url = autoSurfInfo.Url.OriginalString.Substring(autoSurfInfo.Url.OriginalString.IndexOf(dom));
                // The selection id is OddsInfo without its "oddsBtn_" prefix, so "oddsBtn_123"
                // gives sel=123.
                _url = String.Format(sel, autoSurfInfo.OddsInfo.Replace("oddsBtn_", ""), url);
            }

            return _url;
        }

        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            String sel = String.Empty;
            String tagName = "tr";
            String tagItemName = "td";
            String itemSelecter = string.Empty;
            // Odds are highlighted by table row, using td cells and empty item and row selectors.
            JQuery.HighlightOddsRow(browser, autoSurfInfo, tagName, tagItemName, itemSelecter, sel, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {

        }
        #region PreLogin
        /// <summary>
        /// First step, run without waiting for a page load, because it performs the first
        /// navigation itself.
        /// </summary>
        private class PreLogin : AutoSurfStep
        {
            public override ValnoLor.AutoSurf.StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunImmediately; }
            }

            public override bool RequiredUrl(String url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, String currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // With login, live events open only the host and leave the event to the Event
                // step. Other events go straight to the slip URL, so after Login the chain skips
                // Event and goes to Odds.
                if (autoSurfInfo.DoLogin)
                {
                    if (autoSurfInfo.Sport == ValnoLor.Common.Constants.SportEnum.Live)
                    {
                        browser.Navigate(autoSurfInfo.Url.Host);
                    }
                    else
                    {
                        String url = GetUrl(autoSurfInfo);
                        browser.Navigate(url);
                    }
                }
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();
                else
                    return new Event();
            }
        }
        #endregion
        #region Login
        private class Login : AutoSurfStep
        {
            public override ValnoLor.AutoSurf.StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(String url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            /// <summary>
            /// The userDetails element serves as the sign-in marker. If it is present, login is
            /// skipped and SuccessRunNext is returned.
            /// </summary>
            public override AutoSurfResult Run(RebelBrowser browser, String currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var el = browser.Document.GetElementById("userDetails");
                bool isLoggedIn = el != null;

                if (isLoggedIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }
                else
                {
                    // Each page helper (changeUsernameBox, changePwdBox) is called before its
                    // field is filled. The fields are set through jQuery val() calls, sent as
                    // javascript: navigations in this order and ending with the sign-in click.
                    String busername = "javascript:void( document.changeUsernameBox() )";
                    browser.Navigate(busername);

                    // JavaScriptStringEncode escapes quotes and backslashes in the credential, so
                    // the value cannot break out of the single-quoted script literal.
                    busername = JQuery.GetCode("#username", String.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username)));
                    browser.Navigate(busername);

                    String bpassword = "javascript:void( document.changePwdBox() )";
                    browser.Navigate(bpassword);

                    bpassword = JQuery.GetCode("#password", String.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password)));
                    browser.Navigate(bpassword);

                    String signIn = JQuery.GetCode("#signInBtn", "click()");
                    browser.Navigate(signIn);

                    return AutoSurfResult.Success;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Live events still need their event page opened, but other events are already on
                // the slip URL from PreLogin, so they go to Odds.
                if (autoSurfInfo.Sport == ValnoLor.Common.Constants.SportEnum.Live)
                    return new Event();
                else
                    return new Odds();
            }
        }
        #endregion
        #region Event
        private class Event : AutoSurfStep
        {
            public override ValnoLor.AutoSurf.StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override bool RequiredUrl(String url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // The step runs only once the browser is on a page whose URL contains the
                // sportsbook's "/bet/" path.
                if (url.Contains("http://sports.williamhill.com/bet/"))
                    return true;
                else
                    return false;
            }

            public override AutoSurfResult Run(RebelBrowser browser, String currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Reuses the cached slip URL, so Event and PreLogin open the same address.
                String url = GetUrl(autoSurfInfo);
                browser.Navigate(url);

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Event; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }
        #endregion
        #region Odds
        private class Odds : AutoSurfStep
        {
            public override ValnoLor.AutoSurf.StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override bool RequiredUrl(String url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Accepts any page whose URL contains the event's original URL, or the literal
                // "Odds", which is the enum name returned by ToString.
                return url.Contains(autoSurfInfo.Url.OriginalString) || url.Equals(AutoSurfType.Odds.ToString());
            }

            public override AutoSurfResult Run(RebelBrowser browser, String currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The number taken from OddsInfo becomes part of element ids. For example, 123
                // searches for ids containing "hr_lp_oddsBtn_123" on live anchors, or
                // "ip_selection123price" on divs otherwise.
                String row = autoSurfInfo.OddsInfo.GetNumber().ToString();

                List<GeckoElement> divs;
                if (autoSurfInfo.Sport == ValnoLor.Common.Constants.SportEnum.Live)
                    divs = browser.Document.GetElementsByTagName("a").GetElementsByContainsAttribute("id", String.Format("hr_lp_oddsBtn_{0}", row));
                else
                    divs = browser.Document.GetElementsByTagName("div").GetElementsByContainsAttribute("id", String.Format("ip_selection{0}price", row));

                // Because the match is by id containment, several elements can match; only the
                // first is read below.
                if (divs.Count == 0)
                {
                    Log(autoSurfInfo.BookieNr, String.Format("Failed to find odds for {0}", autoSurfInfo.Participant));
                    return AutoSurfResult.Failed;
                }
                // Odds types that carry a line (handicap or limit) must also match the line text
                // shown on the page.
                if (ValnoLor.Common.Constants.OddsType.HasLimit(autoSurfInfo.OddsType))
                {
                    var divsChanges = browser.Document.GetElementsByTagName("div").GetElementsByContainsAttribute("id", String.Format("ip_selection{0}name", row));

                    if (divsChanges.Count == 0)
                    {
                        // Pauses only when a debugger is attached; otherwise the failure is just
                        // logged.
                        if (Debugger.IsAttached)
                            Debugger.Break();

                        Log(autoSurfInfo.BookieNr, String.Format("Failed to find line for {0}", autoSurfInfo.Participant));
                        return AutoSurfResult.Failed;
                    }

                    String handicap= divsChanges[0].TextContent;
                    // GetNumber pulls the numeric part of the line text, for example "Over 2.5"
                    // gives 2.5, and that is compared with ParticipantHandicapNorm.
                    decimal foundHandicap = handicap.GetNumber();


                    if (foundHandicap != autoSurfInfo.ParticipantHandicapNorm) 
                    {
                        Log(autoSurfInfo.BookieNr,
                            String.Format("Expected {0} {1}, found {2}", 
                            ValnoLor.Common.Constants.OddsType.IsHandicap(autoSurfInfo.OddsType) ? "handicap" : "limit",
                            autoSurfInfo.ParticipantHandicapNorm,
                            foundHandicap));

                        // On a line mismatch the page's remove_all script empties the bet slip, so
                        // the wrong selection is not left on it.
                        browser.Navigate("javascript:void( document.betslip.remove_all() );");

                        return AutoSurfResult.Failed;

                    }
                }
                String odds = divs[0].TextContent;
                decimal foundOddsDouble;

                // TryParseToEU converts the displayed price to decimal odds; if the text cannot be
                // parsed, the step fails.
                if (!OddsUtil.TryParseToEU(odds, out foundOddsDouble))
                {
                    Log(autoSurfInfo.BookieNr, String.Format("Failed to parse {0} to decimal odds", odds));
                    return AutoSurfResult.Failed;
                }

                ValnoLor.Common.Constants.OddsComparisonEnum verifyOdds = VerifyOdds(foundOddsDouble, autoSurfInfo);
                bool oddsTooLow = verifyOdds >= ValnoLor.Common.Constants.OddsComparisonEnum.NotBetterThan;

                return AutoSurfResult.Success;
            }


            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Odds; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Odds is the last step, so the chain ends with AutoSurfFinished.
                return new AutoSurfFinished();
            }
        }
        #endregion
    }
}
