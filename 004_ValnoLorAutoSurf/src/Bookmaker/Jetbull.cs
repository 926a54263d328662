/*
 * Drives Jetbull's mobile site in the embedded Gecko browser as a chain of steps. GetStep picks
 * the entry step, and each step's GetNextStep names the next one: PreLogin, then Login when
 * DoLogin is set, then Event, then Odds, which hands over to AutoSurfFinished. Steps keep no
 * fields of their own and read everything from the AutoSurfInfo passed in. Event and Odds each
 * deserialize the OddsInfo JSON to get the match and odds ids. Form fills, clicks and scrolling
 * are done by navigating the browser to generated script snippets, and Odds reports Success only
 * when the page's price compares as Higher or above.
 */
using Gecko;
using Newtonsoft.Json;
using static ValnoLor.Bookmaker.Noxwin;
using ValnoLor.Common;
using System;
using System.Collections.Generic;
using AutoSurfBookmaker = ValnoLor.AutoSurf.AutoSurfBookmaker;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    /// <summary>
    /// Wraps the shared Jetbull bookmaker definition and turns on AutoSurfSupported; all page logic
    /// lives in the nested step classes.
    /// </summary>
    class Jetbull : AutoSurfBookmaker
    {
        public Jetbull()
            : base(new ValnoLor.Bookmaker.Jetbull())
        {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// Event and Odds start partway through the chain; every other type, including a full run,
        /// starts at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            switch (autoSurfType)
            {
                case AutoSurfType.Event:
                    return new Event();
                case AutoSurfType.Odds:
                    return new Odds();
                default:
                    return new PreLogin();
            }
        }

        /// <summary>
        /// Passes tr as the row tag and td as the odds cell tag to the shared helper; both odds
        /// strings are passed empty.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string odds = string.Empty;
            string rowTagType = "tr";
            string oddsTag = "td";
            string newOdds = string.Empty;
            JQuery.HighlightOddsRow(browser, autoSurfInfo, rowTagType, oddsTag, newOdds, odds, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {

        }

        /// <summary>
        /// First step: it runs without waiting for a page and accepts any URL. With DoLogin it
        /// opens the mobile login page, whose redirect parameter returns to the sports home;
        /// otherwise it opens the affiliate URL.
        /// </summary>
        class PreLogin : AutoSurfStep
        {
            public override StartType StartType
            {
                get
                {
                    return ValnoLor.AutoSurf.StartType.RunImmediately;
                }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    browser.Navigate("https://m.jetbull.com/en/Login?redirect=%2FSports%2FHome");
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// This branch must agree with Run: Login expects the login page, while Event starts
            /// from the affiliate landing page.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();
                else
                    return new Event();

            }
        }

        /// <summary>
        /// Opens the sports section once the document has loaded and then hands over to Event.
        /// </summary>
        class PreEvent : AutoSurfStep
        {
            public override StartType StartType
            {
                get
                {
                    return ValnoLor.AutoSurf.StartType.RunAfterDocumentCompleted;
                }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                browser.Navigate("https://m.jetbull.com/Sports/");
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }
        }

        /// <summary>
        /// Fills and submits the login form unless the page already shows a logged-in session.
        /// </summary>
        class Login : AutoSurfStep
        {
            public override StartType StartType
            {
                get
                {
                    return ValnoLor.AutoSurf.StartType.RunAfterDocumentCompleted;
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
                    return false;
                }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // A button whose text contains deposit is taken as proof of an existing session.
                // In that case AlreadyLoggedIn is reported and SuccessRunNext is returned without
                // touching the form.
                bool success = browser.Document.GetElementsByTagName("button").GetElementsByContainsText("deposit").Count > 0;

                if (success)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }
                else
                {
                    // Backslashes are doubled before quotes are escaped, so the value fits inside
                    // the single-quoted val() argument. For example, O'Brien becomes O\'Brien and
                    // a\b becomes a\\b. If quotes were escaped first, the backslash they add would
                    // then be doubled as well. Every $rb in the generated snippet is rewritten to
                    // $.
                    string code = JQuery.GetCode("#loginUsername", string.Format("val('{0}')", autoSurfInfo.Username.Replace("\\", "\\\\").Replace("'", "\\'"))).Replace("$rb", "$");
                    browser.Navigate(code);

                    string code1 = JQuery.GetCode("#loginPassword", string.Format("val('{0}')", autoSurfInfo.Password.Replace("\\", "\\\\").Replace("'", "\\'"))).Replace("$rb", "$");
                    browser.Navigate(code1);

                    // The click is issued last, after both fields have been filled.
                    string code2 = JQuery.GetCode("#btnLogin", "click()").Replace("$rb", "$");
                    browser.Navigate(code2);

                    return AutoSurfResult.Success;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }
        }

        /// <summary>
        /// Opens the match page for the bet's MatchId and then hands over to Odds.
        /// </summary>
        class Event : AutoSurfStep
        {
            public override StartType StartType
            {
                get
                {
                    return ValnoLor.AutoSurf.StartType.RunAfterDocumentCompleted;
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
                // With login, Event waits until the browser is on the mnbt.jetbull.com host that
                // serves match pages; this is a prefix test on the https URL. Without login, any
                // URL is accepted.
                if (autoSurfInfo.DoLogin)
                    return url.StartsWith("https://mnbt.jetbull.com/");
                else
                    return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // OddsInfo is a JSON string. For example, MatchId 4711 gives the match page
                // fe_match?id=4711.
                var oddsInfo = JsonConvert.DeserializeObject<OddsInfo>(autoSurfInfo.OddsInfo);
                browser.Navigate(string.Format("https://mnbt.jetbull.com/fe_match?id={0}", oddsInfo.MatchId));

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A user retry restarts from this same step.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get
                {
                    return AutoSurfType.Event;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

        /// <summary>
        /// Checks the selected price against the expected odds, then clicks the selection and
        /// scrolls to it.
        /// </summary>
        class Odds : AutoSurfStep
        {
            public override StartType StartType
            {
                get
                {
                    return ValnoLor.AutoSurf.StartType.RunAfterDocumentCompleted;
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

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var oddsInfo = JsonConvert.DeserializeObject<OddsInfo>(autoSurfInfo.OddsInfo);
                bool oddsMatch = false;
                // Collects anchors whose data-oddsid equals the wanted OddsId; only the first one
                // is read.
                List<GeckoElement> odds = browser.Document.GetElementsByTagName("a").GetElementsByAttribute("data-oddsid", oddsInfo.OddsId.ToString());
                if (odds.Count > 0)
                {
                    // The price is the text of the second child of the anchor's second child node.
                    // Child node lists include whitespace text nodes, so changes in the markup's
                    // spacing shift these positions.
                    string odd = ((GeckoNode)odds[0]).ChildNodes[1].ChildNodes[1].TextContent;

                    decimal parsedOdds;
                    // Text that cannot be parsed as decimal odds is logged, and the step fails
                    // before anything is clicked.
                    if (!OddsUtil.TryParseToEU(odd, out parsedOdds))
                    {
                        AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, string.Format("Failed to parse {0} to decimal odds", odd));
                        return AutoSurfResult.Failed;
                    }
                    var result = VerifyOdds(parsedOdds, autoSurfInfo);
                    // This relies on enum order: Higher and every value declared after it count as
                    // a match.
                    oddsMatch = result >= Constants.OddsComparisonEnum.Higher;
                }

                // The click and scroll happen even when no anchor was found or the price compared
                // lower; only the returned result reflects the check.
                string code = JQuery.GetCode(string.Format("a[data-oddsid={0}]", oddsInfo.OddsId), "click()").Replace("$rb", "$");
                browser.Navigate(code);

                // Scrolls html and body with jQuery animate to the anchor's top offset. The OddsId
                // is placed into the selector without quotes.
                code = "javascript: void ( $('html, body').animate({'scrollTop': $('a[data-oddsid=" + oddsInfo.OddsId + "]').offset().top}, 'slow', 'swing') )";
                browser.Navigate(code);


                return oddsMatch ? AutoSurfResult.Success : AutoSurfResult.Failed;
            }

            public override AutoSurfType UserRetryStep
            {
                get
                {
                    return AutoSurfType.Odds;
                }
            }

            /// <summary>
            /// Odds is the last step, and AutoSurfFinished ends the chain.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
