/*
 * Drives the browser through Bet365 steps that open an event URL built from a format template, log
 * in on request, and check the handicap limit and odds in the betslip. PreLogin splits OddsInfo
 * into an odds fraction and a participant id and stores both in static fields. AddBet later reuses
 * those fields, so they are shared by every Bet365 instance and must be set before AddBet runs.
 * With login the chain is PreLogin, Login, AddBet, Odds and History; without login, PreLogin goes
 * straight to Odds. GetStep sends an Event retry to a step that only opens the front page and then
 * finishes.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Gecko;
using ValnoLor.Common;
using ValnoLor.Logging;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class Bet365 : AutoSurfBookmaker
    {
        /// <summary>
        /// Passed as format argument {0} when the event URL is built; when logging in, the text
        /// "affiliatecode=&lt;code&gt;&amp;" is removed from the result.
        /// </summary>
        private static readonly string AffiliateCode    = "YOUR_AFFILIATE_CODE";

        /// <summary>
        /// Static and written only by PreLogin.Run; AddBet reads these values to rebuild the same
        /// URL.
        /// </summary>
        private static string OddsFraction;
        private static string ParticipantId;

        public Bet365()
            : base(new ValnoLor.Bookmaker.Bet365()) {
            AutoSurfSupported = true;
        }
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType) {
            if (autoSurfType == AutoSurfType.Event) {
                return new Event();
            }else if (autoSurfType == AutoSurfType.Odds) {
                return new Odds();
            }
            return new PreLogin();
        }
        /// <summary>
        /// Delegates to JQuery.HighlightOddsRow with row tag tr, cell tag td, and an empty style
        /// and element test.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success) {
            string cssstyle = String.Empty;
            string tag = "tr";
            string tdTag = "td";
            var elementTest = String.Empty;
            JQuery.HighlightOddsRow(browser, autoSurfInfo, tag, tdTag, elementTest, cssstyle, success);
        }
        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
            
        }


        class PreLogin : AutoSurfStep
        {
            public override string ToString() {
                return "PreLogin";
            }
            public override StartType StartType {
                get {
                    return StartType.RunImmediately;
                }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                // OddsInfo must contain the "@@@" separator. For example, "5/2@@@12345" gives
                // OddsFraction "5/2" and ParticipantId "12345". Without the separator, split has
                // one element and split[1] throws IndexOutOfRangeException.
                string[] split               = autoSurfInfo.OddsInfo.Split(new[] { "@@@" }, StringSplitOptions.None);
                OddsFraction                 = split[0];
                ParticipantId                = split[1];
                
                string url;

                if (autoSurfInfo.DoLogin) {
                    // Url.OriginalString is a composite format string: {0} takes the affiliate
                    // code, {1} the odds fraction and {2} the participant id. The removal below
                    // applies only when the exact "affiliatecode=<code>&" text, including the
                    // trailing ampersand, is present.
                    url = string.Format(autoSurfInfo.Url.OriginalString, AffiliateCode, OddsFraction, ParticipantId);

                    // Remove the affiliate code.
                    url = url.Replace(string.Format("affiliatecode={0}&", AffiliateCode), "");
                } else {
                    url = string.Format(autoSurfInfo.Url.OriginalString, AffiliateCode, OddsFraction, ParticipantId);
                }
                browser.Navigate(url);
                return AutoSurfResult.Success;
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                if (autoSurfInfo.DoLogin) {
                    return new Login();
                }
                return new Odds();
            }
        }
        class Login : AutoSurfStep
        {
            public override string ToString() {
                return "Login";
            }
            public override StartType StartType {
                get {
                    return StartType.RunAfterDocumentCompleted;
                }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                // An element with id "tbal" on the page counts as proof of an existing session.
                bool loggedIn = browser.Window.Document.GetElementById("tbal") != null;
                if (loggedIn) {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }
                string user = "txtUserName", pass = "txtPassword";
                GeckoElement userName = browser.Window.Document.GetElementById(user);
                GeckoElement password = browser.Window.Document.GetElementById(pass);
                // A missing username or password field is logged so the user can type it in; each
                // field found is still filled.
                if (userName == null) Log(autoSurfInfo.BookieNr, "Failed to enter username. Enter manually and press login button", LogLevel.Info);
                else {
                    userName.SetAttribute("value", autoSurfInfo.Username);
                }
                if (password == null) Log(autoSurfInfo.BookieNr, "Failed to enter password. Enter manually and press login button", LogLevel.Info);
                else {
                    password.SetAttribute("value", autoSurfInfo.Password);
                }
                // The page's gLi function is called through a javascript: URL only when both
                // fields were found.
                if (userName != null && password != null) {
                    string code = "javascript:void( gLi() )";
                    browser.Navigate(code);
                }
                return AutoSurfResult.Success;
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new AddBet();
            }
        }
        class AddBet : AutoSurfStep
        {
            public override string ToString() {
                return "AddBet";
            }
            public override StartType StartType {
                get {
                    return StartType.RunAfterDocumentCompleted;
                }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                // AddBet waits for a URL containing lr.aspx before running.
                return url.Contains("lr.aspx");
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                // This rebuilds the same URL as PreLogin from the static fields, again without the
                // affiliate code when logging in.
                string url = string.Format(autoSurfInfo.Url.OriginalString, AffiliateCode, OddsFraction, ParticipantId);
                if (autoSurfInfo.DoLogin) url = url.Replace(string.Format("affiliatecode={0}&", AffiliateCode), "");
                browser.Navigate(url);
                return AutoSurfResult.Success;
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new Odds();
            }
        }
        class Odds : AutoSurfStep
        {
            public override string ToString() {
                return "Odds";
            }
            public override StartType StartType {
                get {
                    return StartType.RunAfterDocumentCompleted;
                }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                // The betslip row count is halved to estimate how many selections are present. For
                // example, 6 matching rows give 3, so the button id becomes "Odds1003". Up to 3
                // rows keep "Odds1001".
                var collection = browser.Window.Document.GetElementsByTagName("tr").GetElementsByContainsAttribute("id", "tr100");
                string oddsButtonID = "Odds1001";
                if (collection.Count / 2 > 1) {
                    Log(autoSurfInfo.BookieNr, "Multiple rows can be present in betslip. Remove other odds before confirming", LogLevel.Warning);
                    oddsButtonID = string.Format("Odds100{0}", collection.Count / 2);
                }
                // The limit is checked only for odds types that have one, and only when an "ibno"
                // element exists. Any difference from ParticipantHandicapNorm fails the step
                // before the odds are read.
                if (Constants.OddsType.HasLimit(autoSurfInfo.OddsType)) {
                    var collection2 = browser.Window.Document.GetElementsByClassName("ibno");
                    if (collection2.Length > 0) {
                        // The literal text "&nbsp;" is removed before parsing, in addition to the
                        // whitespace removed by Trim.
                        string limitString = collection2[0].TextContent.Replace("&nbsp;", "").Trim();
                        decimal limit = ParseLimitString(limitString);
                        if (limit != autoSurfInfo.ParticipantHandicapNorm) {
                            Log(autoSurfInfo.BookieNr, string.Format("Limit has changed from {0} to {1}", autoSurfInfo.ParticipantHandicapNorm.ToString("0.##"), limit), LogLevel.Warning);
                            return AutoSurfResult.Failed;
                        }
                    }
                }
                // When no button with the computed id exists, the odds go unchecked and the step
                // returns Success.
                GeckoElement oddsButton = browser.Window.Document.GetElementById(oddsButtonID);
                if (oddsButton != null) {
                    string value = oddsButton.Attributes["dods"].NodeValue;
                    decimal valueD;
                    // The dods attribute is parsed with the invariant culture, so "2.50" reads as
                    // 2.5. Lower odds are only logged; only an unparsable value fails the step.
                    if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out valueD)) {
                        var oddsVerificationResult = VerifyOdds(valueD, autoSurfInfo);
                        if (oddsVerificationResult >= Constants.OddsComparisonEnum.SameOrBetterOdds) {
                            Log(autoSurfInfo.BookieNr,"Odds still the same or better, proceeding");
                            
                        } else {
                            Log(autoSurfInfo.BookieNr, "Odds is lower");
                        }
                    } else {
                        Log(autoSurfInfo.BookieNr, "Failed to verify current odds, please continue manually.");
                        return AutoSurfResult.Failed;
                    }
                }
                return AutoSurfResult.Success;
            }
            private static decimal ParseLimitString(string input) {
                // The regex is unanchored and matches a pair such as "-1.5,-2.0" anywhere in the
                // text. For a pair, the two parts go through GetNumber and their mean is returned;
                // if they yield -1.5 and -2.0, the result is -1.75. Any other text goes to
                // GetNumber as a whole.
                if (new Regex("[+-]?\\d+\\.\\d,[+-]?\\d+\\.\\d").IsMatch(input)) {
                    string[] split = input.Split(',');
                    return (split[0].GetNumber() + split[1].GetNumber()) / 2;
                } else {
                    return input.GetNumber();
                }
            }
            public override AutoSurfType UserRetryStep {
                get {
                    return AutoSurfType.Odds;
                }
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new History();
            }
        }
        class History : AutoSurfStep
        {
            public override string ToString() {
                return "History";
            }
            public override StartType StartType {
                get {
                    return StartType.RunAfterDocumentCompleted;
                }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                // History waits for a URL containing "process=6", then calls the page function
                // ibPM with argument '2010'.
                return url.Contains("process=6");
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                string code = "javascript:void ( ibPM('2010') )";
                browser.Navigate(code);
                return AutoSurfResult.Success;
            }
            public override AutoSurfType UserRetryStep {
                get {
                    return AutoSurfType.Event;
                }
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new AutoSurfFinished();
            }
        }
        /// <summary>
        /// This step waits for a URL containing "members", then triggers an ASP.NET postback on the
        /// history search control's Go link.
        /// </summary>
        class ShowPendingBets : AutoSurfStep
        {
            public override string ToString() {
                return "ShowPendingBets";
            }
            public override StartType StartType {
                get {
                    return StartType.RunAfterDocumentCompleted;
                }
            }
            public override bool RequiresJQuery {
                get {
                    return true;
                }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return url.Contains("members");
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                string code = "javascript:__doPostBack('ctl00$main$SportsHistorySearchControl$dateSearchControl$lkGo','')";
                browser.Navigate(code);
                return AutoSurfResult.Success;
            }
            public override AutoSurfType UserRetryStep {
                get {
                    return AutoSurfType.Event;
                }
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new AutoSurfFinished();
            }
        }
        class Event : AutoSurfStep
        {
            public override string ToString() {
                return "Event";
            }
            public override StartType StartType {
                get {
                    return StartType.RunAfterDocumentCompleted;
                }
            }
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
                return true;
            }
            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
                // The Event retry only returns to the affiliate front page; its next step is
                // AutoSurfFinished, so the odds are not checked again.
                Log(autoSurfInfo.BookieNr, "Browsing to front page");
                browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                return AutoSurfResult.Success;
            }
            public override AutoSurfType UserRetryStep {
                get {
                    return AutoSurfType.Event;
                }
            }
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
                return new AutoSurfFinished();
            }
        }
    }
}
