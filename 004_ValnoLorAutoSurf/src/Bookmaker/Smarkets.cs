/*
 * Drives an embedded browser through a chain of steps on the Smarkets exchange until it clicks the
 * best price of one selection. GetStep chooses the entry step, and each step names its successor
 * through GetNextStep: PreLogin leads to Login then PostLogin, or straight to Event, and every
 * path ends in Odds and then AutoSurfFinished. The steps keep no state of their own and read
 * everything from the AutoSurfInfo passed to each call: credentials, target URL, the contract id
 * in OddsInfo and the back or lay side in IsBack. Each step's StartType decides whether it runs
 * immediately, after the document completes, or once RequiredConditionMet holds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Properties;
using ValnoLor.Logging;
using Gecko;
using Gecko.Collections;
using Gecko.Events;
using Gecko.DOM;
using Newtonsoft.Json;

// ReSharper disable once CheckNamespace
namespace ValnoLor.AutoSurf.Bookmaker
{
    class Smarkets : AutoSurfBookmaker
    {
        /// <summary>
        /// Wraps the plain Smarkets bookmaker and sets AutoSurfSupported to true.
        /// </summary>
        public Smarkets()
            : base(new ValnoLor.Bookmaker.Smarkets())
        {
            AutoSurfSupported = true;
        }

        public override Color BackColor
        {
            get { return Color.FromArgb(0, 176, 115); }
        }

        public override Color LayColor
        {
            get { return Color.FromArgb(13, 93, 171); }
        }

        public override string BackString
        {
            get { return strings.ArbHelper_Back; }
        }

        /// <summary>
        /// Event starts by loading the target URL. AutoSurf skips navigation and goes straight to
        /// Odds, which waits on whatever page is loaded. Any other type starts at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            switch (autoSurfType)
            {
                case AutoSurfType.Event:
                    return new Event();
                case AutoSurfType.AutoSurf:
                    return new Odds();
                default:
                    return new PreLogin();
            }
        }

        /// <summary>
        /// Left empty, so no odds row is ever highlighted, whether the surf succeeded or failed.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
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
                // GetNextStep must make the same DoLogin choice as this branch, because Login only
                // accepts a URL containing members/login.
                if (autoSurfInfo.DoLogin)
                    browser.Navigate("https://smarkets.com/members/login");
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.DefaultDomainComplete);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // The cast gives both branches of the conditional the common AutoSurfStep type.
                return autoSurfInfo.DoLogin ? (AutoSurfStep)new Login() : new Event();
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
                // Login waits until the login page has finished loading.
                return url.Contains("members/login");
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // An account_tools element is taken as proof of an existing session, so no
                // credentials are posted. GetNextStep still moves on to PostLogin.
                if (browser.Document.GetElementById("account_tools") != null)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.Success;
                }

                // Json.NET serialises this anonymous object with these exact property names as the
                // request body.
                var login = new
                {
                    email = autoSurfInfo.Username,
                    password = autoSurfInfo.Password,
                    remember = "cookie",
                    warn_if_password_expiring = false
                };

                var headers = new Dictionary<string, string> { { "accept", "application/json" } };

                // Success is returned as soon as the post is issued, not when login is confirmed.
                // Odds checks the connection status later, but only when DoLogin is set.
                browser.NavigateAndPost("https://fe-api.smarkets.com/v0/sessions/", currentUrl, JsonConvert.SerializeObject(login), headers, "application/json");

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new PostLogin();
            }
        }

        class PostLogin : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                //This will make the cookie apply for the #exchange part as well (new hash change request)
                browser.Navigate(autoSurfInfo.Url.OriginalString);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }

            /// <summary>
            /// Reports this step's status at Medium log level rather than the default.
            /// </summary>
            public override LogLevel LogLevelStatus
            {
                get { return LogLevel.Medium; }
            }
        }

        /// <summary>
        /// Loads the target URL after the current document has completed, without logging in first.
        /// </summary>
        class Event : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                browser.Navigate(autoSurfInfo.Url.OriginalString);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

        /// <summary>
        /// Last real step. It waits until the selection row is rendered, checks the best price on
        /// the chosen side, and clicks it if it passes VerifyOdds.
        /// </summary>
        class Odds : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var status = browser.Document.GetElementById("connection_icon");

                // && binds tighter than ||, so without login the status is ignored. With login,
                // connection_icon must exist and its text must contain Connected.
                var statusOk = !autoSurfInfo.DoLogin || status != null && status.TextContent.Contains("Connected");

                // Rows are matched by their data-contract_id attribute against OddsInfo. The
                // condition needs at least one such row.
                var selections = browser.Document.GetElementsByTagName("tr").GetElementsByAttribute("data-contract_id", autoSurfInfo.OddsInfo);

                return selections.Count > 0 && statusOk;
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The rows are queried again because the page can change between the condition
                // check and Run. With no row left, the step fails.
                var selections = browser.Document.GetElementsByTagName("tr").GetElementsByAttribute("data-contract_id", autoSurfInfo.OddsInfo);
                if (selections.Count == 0)
                {
                    return AutoSurfResult.Failed;
                }

                // A back bet reads the offer side and a lay bet the bid side. By the DOM rule for
                // space-separated names, only elements carrying both classes, such as offer and
                // best, match.
                var offers = selections[0].GetElementsByClassName(autoSurfInfo.IsBack
                                                                      ? "offer best"
                                                                      : "bid best");

                //Any bets?
                if (offers.Length <= 0) return AutoSurfResult.Failed;

                var domElements = offers[0];

                // The chosen cell must hold both a price and a qty child, otherwise there is
                // nothing to take the odds from.
                if (domElements.GetElementsByClassName("price").Length == 0 || domElements.GetElementsByClassName("qty").Length == 0)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "No odds available at this time");
                    return AutoSurfResult.Failed;
                }

                var parseString = domElements.GetElementsByClassName("price")[0].TextContent;
                // Parses with the invariant culture, since the site's price text uses a dot as the
                // decimal separator.
                var odds = decimal.Parse(parseString, NumberStyles.Number, CultureInfo.InvariantCulture);

                // VerifyOdds compares the page price with the expected odds. Any result ranked at
                // or above Similar in OddsComparisonEnum is accepted.
                var result = VerifyOdds(odds, autoSurfInfo);

                if (result >= OddsComparisonEnum.Similar)
                {
                    // The quantity is read so the click selector can single out this same anchor.
                    // For OddsInfo 123, a back bet and quantity 50, the selector becomes
                    // tr[data-contract_id=123] a.offer.best[data-quantity=50].
                    var dataQuantity = domElements.Attributes["data-quantity"].NodeValue;

                    // The anchor is found within the chosen selection row and side by its quantity
                    // value.
                    var jQuery = JQuery.GetCode(string.Format("tr[data-contract_id={0}] a.{1}[data-quantity={2}]",
                                                              autoSurfInfo.OddsInfo,
                                                              autoSurfInfo.IsBack ? "offer.best" : "bid.best",
                                                              dataQuantity), "click()")
                        .Replace(JQuery.Shortcut, "$");

                    // Navigate is given the generated script string instead of a URL. Success is
                    // returned without checking that the click took effect.
                    browser.Navigate(jQuery);

                    return AutoSurfResult.Success;
                }

                return AutoSurfResult.Failed;
            }

            /// <summary>
            /// Odds ends the chain, whatever the outcome of Run.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
