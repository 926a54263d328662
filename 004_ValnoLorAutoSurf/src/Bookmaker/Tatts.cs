/*
 * Drives the Tatts site through a chain of steps. PreLogin opens the login or affiliate page.
 * Login fills and submits the form when DoLogin is set. Event loads the event URL over https, and
 * Odds finds the selection, checks its price and runs its click handler. Each step names its
 * successor through GetNextStep, and GetStep lets a run re-enter at Event or Odds directly. The
 * steps share state only through the AutoSurfInfo passed to every call, and Odds ends the chain
 * with AutoSurfFinished.
 */
using Gecko;
using Gecko.DOM;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using System;
using System.Linq;
using System.Web;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class Tatts : AutoSurfBookmaker
    {
        /// <summary>
        /// Passes a new ValnoLor.Bookmaker.Tatts instance to the base and turns auto-surf on.
        /// </summary>
        public Tatts() : base(new global::ValnoLor.Bookmaker.Tatts())
        {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// Maps a requested restart point to its step: RunEvent resumes at Event, VerifyOdds at
        /// Odds, and any other type starts over at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.RunEvent) return new Event();
            if (autoSurfType == AutoSurfType.VerifyOdds) return new Odds();

            return new PreLogin();
        }

        /// <summary>
        /// Highlights the odds row using plain tr rows and td cells. No id or class filter applies,
        /// since both are passed as empty strings.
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
            public override string ToString()
            {
                return "PreLogin";
            }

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
                // DoLogin picks the first page: the login URL when credentials are used, otherwise
                // the affiliate URL. GetNextStep branches on the same flag, so the page opened
                // here and the next step always agree.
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
            public override string ToString()
            {
                return "Login";
            }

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
                // Guard for a Login step run without DoLogin: it falls back to the affiliate page
                // and reports plain success.
                if (!autoSurfInfo.DoLogin)
                {
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                    return AutoSurfResult.Success;
                }

                // A logout button on the page means a session is already open. The form is
                // skipped, the existing login is recorded, and SuccessRunNext is returned.
                bool syndicateLogin = browser.Document.GetElementsByClassName("button-logout").Length > 0;
                if (syndicateLogin)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                // JavaScriptStringEncode escapes quotes and backslashes so the value fits inside
                // the single-quoted val('...') literal. The username, password and click scripts
                // are sent in that order so the form is filled before it is submitted.
                string js = JQuery.GetCode("#Username", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username))).Replace(JQuery.Shortcut, "$");
                browser.Navigate(js);

                js = JQuery.GetCode("#Password", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password))).Replace(JQuery.Shortcut, "$");
                browser.Navigate(js);

                js = JQuery.GetCode("input[id=Login]", "click()").Replace(JQuery.Shortcut, "$");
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
            public override string ToString()
            {
                return "Event";
            }

            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }
            
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                browser.Navigate(autoSurfInfo.Url.OriginalString.Replace("http://", "https://"));
                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A user retry from this step re-enters at Event through GetStep.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.RunEvent; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

        class Odds : AutoSurfStep
        {
            public override string ToString()
            {
                return "Odds";
            }

            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get { return false; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The stored tag carries the HTML entity &#39; for apostrophes. Decoding it lets
                // the text match the raw onclick attribute value.
                string oddsTag = autoSurfInfo.OddsInfo.Replace("&#39;", "'");

                // First() throws when no span's onclick contains the tag, so a missing selection
                // ends the step with an exception rather than a result. The span is painted red
                // until the price is accepted.
                GeckoElement tagElement = browser.Document.GetElementsByTagName("span").GetElementsByContainsAttribute("onclick", oddsTag).First();
                tagElement.SetAttribute("style", "background: red");

                // Scrolls so the matched element sits 100 pixels below the top of the view,
                // locating it by its onclick value inside a double-quoted attribute selector.
                string js = JQuery.GetCode("html,body", string.Format("animate({{scrollTop: $(\"[onclick=\\\"{0}\\\"]\").offset().top - 100}})", oddsTag)).Replace(JQuery.Shortcut, "$");
                browser.Navigate(js); // Animate css scroll

                // The span text goes through TrimStringBeforeAndIncluding with ')' before parsing.
                // Anything OddsUtil cannot read as decimal odds raises FindOddsException.
                string liveOdds = StringHelper.TrimStringBeforeAndIncluding(tagElement.TextContent, ")");

                decimal decimalOdds;
                if (!OddsUtil.TryParseToEU(liveOdds, out decimalOdds))
                    throw new FindOddsException(string.Format("Failed to parse {0} to decimal odds", liveOdds));

                Constants.OddsComparisonEnum verified = VerifyOdds(decimalOdds, autoSurfInfo);
                // Only OutsideMaxOdds and WithinRange count as acceptable. Any other comparison
                // leaves the span red and still returns Success.
                bool valueOK = (verified == Constants.OddsComparisonEnum.OutsideMaxOdds ||
                                verified == Constants.OddsComparisonEnum.WithinRange);
                if (valueOK)
                {
                    // Runs the selection's own onclick code, wrapped in void so the javascript:
                    // navigation yields undefined and does not replace the page. The span is then
                    // marked light green.
                    js = "javascript: void( " + oddsTag + " );";
                    browser.Navigate(js);
                    tagElement.SetAttribute("style", "background: #E1F5A9");
                }
                
                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A user retry from here re-enters at Odds through GetStep.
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
