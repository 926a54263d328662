/*
 * Drives the browser through a bookmaker's site as a chain of steps. PreLogin opens the start URL
 * when logging in, or the affiliate URL otherwise. From there, Login fills in and submits the
 * form, or Event reopens the start URL, and both paths hand over to Odds. Odds finds the selection
 * anchor whose data-selnid equals the raw OddsInfo string, reads its price, and clicks it when
 * VerifyOdds accepts that price. GetStep can also start directly at Event or Odds.
 */
using System;
using System.Web;
using Gecko;
using ValnoLor.AutoSurf;
using ValnoLor.AutoSurf.Bookmaker;
using ValnoLor.Common;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker {
    class Stoiximan : AutoSurfBookmaker {
        public Stoiximan()
            : base(new ValnoLor.Bookmaker.Stoiximan()) {
            this.AutoSurfSupported = true;
        }
        /// <summary>
        /// Event lookup starts at Event, odds lookup at Odds, and any other type starts at
        /// PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType) {
            if (autoSurfType == AutoSurfType.BookmakerAutoSurfGetEvent)
                return new Event();
            if (autoSurfType == AutoSurfType.BookmakerAutoSurfGetOdds)
                return new Odds();
            return new PreLogin();
        }
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success) {
            const string eventId = "";
            const string tdOddsIdRow = "";
            // Passes "tr" and "td" as the row selectors, with an empty odds id and an empty event
            // id.
            JQuery.HighlightOddsRow(browser, autoSurfInfo, "tr", "td", tdOddsIdRow, eventId, success);
        }

        /// <summary>
        /// Overrides the base behaviour with an empty body, so nothing runs after a test.
        /// </summary>
        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
        }

        class PreLogin : AutoSurfStep {
            public override StartType StartType {
                get { return StartType.RunImmediately; }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                if (autoSurfInfo.DoLogin)
                    browser.Navigate(autoSurfInfo.Url.OriginalString);
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }
            /// <summary>
            /// With login the chain goes PreLogin, Login, Odds; without it, PreLogin, Event, Odds.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                if (autoSurfInfo.DoLogin)
                    return new Login();
                return new Event();
            }
        }

        class Login : AutoSurfStep {
            public override StartType StartType {
                get { return StartType.RunAfterDocumentCompleted; }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }
            public override bool RequiresJQuery {
                get { return false; }
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                var domDocument = (GeckoDomDocument)browser.Document;
                // A balance holder whose style contains "none" is hidden, which is read as logged
                // out; any other style counts as logged in.
                bool loggedIn = !domDocument.GetElementById("js-login-full-balance-holder").GetAttribute("style").Contains("none");

                if (loggedIn) {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }
                // Each value is JavaScript-string-encoded before it goes inside single quotes, so
                // quotes or backslashes in the credentials cannot end the literal; the generated
                // shortcut is replaced with $.
                var js = JQuery.GetCode("#js-username", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username))).Replace(JQuery.Shortcut, "$");
                var url = js;
                browser.Navigate(url);
                js = JQuery.GetCode("#js-password", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password))).Replace(JQuery.Shortcut, "$");
                url = js;
                browser.Navigate(url);
                // The three navigations run in order: username, then password, then the submit
                // click.
                js = JQuery.GetCode("#js-login-submit", "click()").Replace(JQuery.Shortcut, "$");
                url = js;
                browser.Navigate(url);
                return AutoSurfResult.Success;
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new Odds();
            }
        }

        class Event : AutoSurfStep {
            public override StartType StartType {
                get { return StartType.RunAfterDocumentCompleted; }
            }
            public override bool RequiresJQuery {
                get { return false; }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                browser.Navigate(autoSurfInfo.Url.OriginalString);
                return AutoSurfResult.Success;
            }
            /// <summary>
            /// A user retry restarts this chain at event lookup.
            /// </summary>
            public override AutoSurfType UserRetryStep {
                get { return AutoSurfType.BookmakerAutoSurfGetEvent; }
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new Odds();
            }
        }

        class Odds : AutoSurfStep {
            public override StartType StartType {
                get { return StartType.RunAfterDocumentCompleted; }
            }
            public override bool RequiresJQuery {
                get { return true; }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                // Runs only on the start URL, or on a URL string equal to the enum name
                // BookmakerAutoSurfGetOdds.
                return url.Equals(autoSurfInfo.Url.OriginalString) || url.Equals(AutoSurfType.BookmakerAutoSurfGetOdds.ToString());
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                var domDocument = (GeckoDomDocument)browser.Document;
                // Matches the data-selnid attribute against OddsInfo exactly as it is, without
                // parsing it.
                var elements = domDocument.GetElementsByTagName("a").GetElementsByAttribute("data-selnid", autoSurfInfo.OddsInfo);
                if (elements.Count == 0) {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Failed to find odds. Locate and verify manually");
                    return AutoSurfResult.Failed;
                }
                // The price is the text of the first div inside the anchor whose class contains
                // "m7"; when no such div exists, the step fails with the same log line as a
                // missing anchor.
                var priceCells = elements[0].GetElementCollectionByTagName("div").GetElementsByContainsAttribute("class", "m7");
                if (priceCells.Count == 0) {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Failed to find odds. Locate and verify manually");
                    return AutoSurfResult.Failed;
                }
                decimal odds;
                string oddsString = priceCells[0].TextContent;
                // A price that cannot be parsed throws FindOddsException, whereas the two lookups
                // above return Failed.
                if (!OddsUtil.TryParseToEU(oddsString, out odds))
                    throw new FindOddsException(string.Format("Failed to parse {0} to decimal odds", oddsString));
                Constants.OddsComparisonEnum compareResult = VerifyOdds(odds, autoSurfInfo);
                // Clicks when VerifyOdds rates the price at WorseEvenBelowBreak or any higher enum
                // value.
                bool doClick = compareResult >= Constants.OddsComparisonEnum.WorseEvenBelowBreak;
                if (doClick) {
                    var js = JQuery.GetCode(string.Format("a[data-selnid={0}]", autoSurfInfo.OddsInfo), "click()").Replace(JQuery.Shortcut, "$");
                    var url = js;
                    browser.Navigate(url);
                }
                // Success is returned even when the price is rejected and nothing is clicked.
                return AutoSurfResult.Success;
            }

            /// <summary>
            /// A user retry restarts this chain at odds lookup.
            /// </summary>
            public override AutoSurfType UserRetryStep {
                get { return AutoSurfType.BookmakerAutoSurfGetOdds; }
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new AutoSurfFinished();
            }
        }
    }
}
