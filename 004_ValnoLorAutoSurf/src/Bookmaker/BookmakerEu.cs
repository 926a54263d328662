/*
 * Automates a bookmaker's league-selection and wager pages as a chain of nested AutoSurfStep
 * classes. PreLogin opens the login or affiliate URL, Login fills and submits the form when
 * DoLogin is set, Event ticks the requested league and continues, and Odds finds, checks and
 * optionally selects the wager. Event, Odds and HighlightOddsRow all read OddsInfo as one JSON
 * object keyed GameId, LeagueId, Limit, Odds and IdSport. They build the same input-value prefix
 * and suffix from it, so that format must stay identical in all three places.
 */
using Gecko.JQuery;
using Newtonsoft.Json;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValnoLor.AutoSurf.Bookmaker
{
    internal class BookmakerEu : AutoSurfBookmaker
    {
        public BookmakerEu()
            : base(new ValnoLor.Bookmaker.BookmakerEu())
        {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// Event and Odds resume mid-chain; any other type restarts at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.Event)
                return new Event();
            else if (autoSurfType == AutoSurfType.Odds)
                return new Odds();
            else
                return new PreLogin();
        }

        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            // Highlighting starts two levels above the wager input matching the stored odds.
            var data = JsonConvert.DeserializeObject<Dictionary<string, string>>(autoSurfInfo.OddsInfo);
            // With GameId 10, LeagueId 3, Limit 500, Odds 1 and IdSport 2, the selector matches a
            // value starting 10_3_ and ending _500_1_2, the same input Odds searches for.
            var titleElement = string.Format("input[value^=\"{0}_{1}_\"][value$=\"_{2}_{3}_{4}\"]:parent:parent", data["GameId"], data["LeagueId"], data["Limit"], data["Odds"], data["IdSport"]);
            var parentTag = "tr";
            var nextTag = "td";
            var lastAction = string.Empty;

            JQuery.HighlightOddsRow(browser, autoSurfInfo, parentTag, nextTag, lastAction, titleElement, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
        }

        /// <summary>
        /// Doubles backslashes before escaping single quotes, so the added escapes are not doubled
        /// again; null is returned as is.
        /// </summary>
        private static string EscapeJsString(string value)
        {
            if (value == null)
                return value;

            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        private class PreLogin : AutoSurfStep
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
                else
                    return new Event();
            }
        }

        private class Login : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            /// <summary>
            /// The login snippets keep GetCode's output without rewriting $rb, unlike Event and
            /// Odds, and this step asks for jQuery accordingly.
            /// </summary>
            public override bool RequiresJQuery
            {
                get
                {
                    return true;
                }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (!autoSurfInfo.DoLogin)
                {
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                    return AutoSurfResult.Success;
                }

                // A session is assumed when the URL is already the league-selection page for wager
                // type 0, where Event and Odds run. The form is then skipped and SuccessRunNext
                // returned.
                var alreadyLoginIn = browser.Url.OriginalString.Contains("www.bookmaker.eu/SelectLeagues.aspx?wagertype=0");

                if (alreadyLoginIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }
                else
                {
                    // Fills account and password with escaped values and then submits Form1; the
                    // submit comes last so both values are sent.
                    var jqueryCode = JQuery.GetCode("#account", string.Format("val('{0}')", EscapeJsString(autoSurfInfo.Username)));
                    browser.Navigate(jqueryCode);

                    jqueryCode = JQuery.GetCode("#password", string.Format("val('{0}')", EscapeJsString(autoSurfInfo.Password)));
                    browser.Navigate(jqueryCode);

                    jqueryCode = JQuery.GetCode("#Form1", "submit()");
                    browser.Navigate(jqueryCode);

                    return AutoSurfResult.Success;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }
        }

        private class Event : AutoSurfStep
        {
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
                // Odds requires the same URL fragment, so the page reached after Event's continue
                // click must still carry it.
                return url.Contains("SelectLeagues.aspx?wagertype=0");
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                Dictionary<string, string> data = JsonConvert.DeserializeObject<Dictionary<string, string>>(autoSurfInfo.OddsInfo);

                // Ticks the league input whose value equals LeagueId and then clicks continue.
                // Both $rb and JQuery.Shortcut are rewritten to $ so the page's own $ runs the
                // code, matching RequiresJQuery false.
                var jqueryCode = JQuery.GetCode(string.Format("input[value=\"{0}\"]", data["LeagueId"]), "click()").Replace("$rb", "$");
                browser.Navigate(jqueryCode);

                jqueryCode = JQuery.GetCode("#ctl00_mainContent_btnContinueTop", "click()").Replace(JQuery.Shortcut, "$");
                browser.Navigate(jqueryCode);

                return AutoSurfResult.Success;
            }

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

        private class Odds : AutoSurfStep
        {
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
                return url.Contains("SelectLeagues.aspx?wagertype=0");
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                Dictionary<string, string> data = JsonConvert.DeserializeObject<Dictionary<string, string>>(autoSurfInfo.OddsInfo);

                // Builds the match for the wager input value: GameId 10 and LeagueId 3 give the
                // prefix 10_3_, and Limit 500, Odds 1 and IdSport 2 give the part _500_1_2.
                var oddsValueStart = string.Format("{0}_{1}_", data["GameId"], data["LeagueId"]);
                var oddsValueEnd = string.Format("_{0}_{1}_{2}", data["Limit"], data["Odds"], data["IdSport"]);

                // FirstOrDefault yields null when no input matches, which is reported as a
                // find-odds failure.
                var inputElement = browser.Document.GetElementsByTagName("input").FirstOrDefault(e => e.GetAttribute("value") != null
                    && e.GetAttribute("value").StartsWith(oddsValueStart)
                    && e.GetAttribute("value").Contains(oddsValueEnd));

                if (inputElement == null)
                    throw new FindOddsException(string.Format("Failed to find odds input {0}...{1}", oddsValueStart, oddsValueEnd));

                // The price is read from the node two siblings after the input; if that layout
                // differs, NextSibling can be null and this line throws.
                var trHtmlElement = inputElement.NextSibling.NextSibling;

                var oddsText = trHtmlElement.TextContent;

                decimal odds;

                // Unparseable text raises FindOddsException rather than returning Failed.
                if (!OddsUtil.TryParseToEU(oddsText, out odds))
                    throw new FindOddsException(string.Format("Failed to parse {0} to decimal odds", oddsText));


                var isOddsAccepted = VerifyOdds(odds, autoSurfInfo);

                // Any VerifyOdds result at or above SortOfEqual counts as accepted. The row is
                // highlighted either way, and the flag is passed on to HighlightOddsRow.
                var shouldClick = isOddsAccepted >= OddsComparisonEnum.SortOfEqual;

                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, shouldClick);

                // An AsianHandicap line of 0 only adds a log warning and does not change the
                // outcome.
                if (autoSurfInfo.OddsType == OddsTypeEnum.AsianHandicap.ToString() && autoSurfInfo.Odds == 0)
                    Log(autoSurfInfo.BookieNr, "PLEASE NOTE. Bookmaker sometimes lists \"To Advance\" odds as AH(0). Please verify that odds type is correct before placing bet.");

                if (shouldClick)
                {
                    // When accepted, clicks the input matched by the same prefix and suffix
                    // through ^= and $= selectors, then clicks the continue button.
                    var jqueryCode = JQuery.GetCode(string.Format("input[value^=\"{0}\"][value$=\"{1}\"]", oddsValueStart, oddsValueEnd), "click()").Replace("$rb", "$");
                    browser.Navigate(jqueryCode);

                    jqueryCode = JQuery.GetCode("#ctl01_mainContent_btnContinueTop", "click()").Replace(JQuery.Shortcut, "$");
                    browser.Navigate(jqueryCode);
                }

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get
                {
                    return AutoSurfType.Odds;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }    
}
