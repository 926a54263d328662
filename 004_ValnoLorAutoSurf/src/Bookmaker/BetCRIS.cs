/*
 * Drives the embedded Gecko browser through the bookmaker's site as a chain of steps: PreLogin,
 * then Login if DoLogin is set, then Event, then Odds, then AutoSurfFinished. For each step,
 * StartType and RequiredUrl tell the surrounding runner when to call Run, and GetNextStep names
 * the step that follows. Most page actions are jQuery snippets built by JQuery.GetCode, and
 * Navigate runs them in the page. Every step after login reads the same OddsInfo JSON, a string
 * dictionary with the keys GameId, LeagueId, Limit, Odds and IdSport, to pick the league and then
 * the exact wager input.
 */
namespace ValnoLor.AutoSurf.Bookmaker
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Gecko;
    using Gecko.ValnoLor;

    using ValnoLor.AutoSurf;

    using ValnoLor.Common;
    using Gecko.DOM;
    using Constants = ValnoLor.Common.Constants;

    class BetCRIS : AutoSurfBookmaker
    {
        /// <summary>
        /// Passes the matching bookmaker data object to the base class, which supplies LoginURL and
        /// AffiliateURL later, and turns auto-surfing on.
        /// </summary>
        public BetCRIS() : base(new ValnoLor.Bookmaker.BetCRIS())
        {
            this.AutoSurfSupported = true;
        }

        /// <summary>
        /// Chooses the step to resume at. Event and Odds map to their own steps, and any other type
        /// starts over at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.Event)
                return new Event();

            if (autoSurfType == AutoSurfType.Odds)
                return new Odds();

            return new PreLogin();
        }

        #region "HighlightOddsRow"

        /// <summary>
        /// Marks the wager row green or otherwise according to success, using tr as the row tag and
        /// td as the cell tag.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            // Selector targets the grandparent of the wager input matching the stored odds, i.e. the row
            // holding it.
            var jsonParams = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(autoSurfInfo.OddsInfo);
            // With GameId 5, LeagueId 7, Limit 100, Odds -110 and IdSport 1, this gives
            // input[value^="5_7_"][value$="_100_-110_1"]:parent:parent. These are the same prefix
            // and suffix that Odds.Run searches for.
            string tagName3 = string.Format("input[value^=\"{0}_{1}_\"][value$=\"_{2}_{3}_{4}\"]:parent:parent", jsonParams["GameId"], jsonParams["LeagueId"], jsonParams["Limit"], jsonParams["Odds"], jsonParams["IdSport"]);
            string tagName = "tr";
            string tagName2 = "td";
            string whitelle = string.Empty;

            JQuery.HighlightOddsRow(browser, autoSurfInfo, tagName, tagName2, whitelle, tagName3, success);
        }

        #endregion

        /// <summary>
        /// Nothing runs after a test for this bookmaker.
        /// </summary>
        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
        }

        #region "AutoSurfStep"

        /// <summary>
        /// The first step. It runs at once, with no page wait and no URL check, and only starts the
        /// first navigation.
        /// </summary>
        private class PreLogin : AutoSurfStep
        {
            #region Implementation of AutoSurfStep

            public override StartType StartType
            {
                get
                {
                    return StartType.RunImmediately;
                }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // DoLogin decides between the login page and the affiliate page. GetNextStep tests
                // the same flag, so Login only ever follows a navigation to the login page.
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

            #endregion
        }

        /// <summary>
        /// Waits for the page to finish loading, and asks for jQuery because the form is filled
        /// through jQuery snippets.
        /// </summary>
        private class Login : AutoSurfStep
        {
            #region Implementation of AutoSurfStep

            public override StartType StartType
            {
                get
                {
                    return StartType.RunAfterDocumentCompleted;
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
                    return true;
                }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // If login is not wanted, this falls back to the affiliate page instead of
                // touching the form.
                if (!autoSurfInfo.DoLogin)
                {
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                    return AutoSurfResult.Success;
                }

                // If the browser already shows the league selection page, the session counts as
                // logged in. The base class is told, and SuccessRunNext is returned instead of
                // Success.
                var success = browser.Url.OriginalString.Contains("www.betcris.com/SelectLeagues.aspx?wagertype=0");

                if (success)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                // JavaScriptStringEncode escapes quotes and backslashes, so the username cannot
                // end the single-quoted val() argument early. The password is handled the same way
                // below.
                string js = JQuery.GetCode("#account", string.Format("val('{0}')", System.Web.HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username)));
                browser.Navigate(js);

                

                js = JQuery.GetCode("#password", string.Format("val('{0}')", System.Web.HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password)));
                browser.Navigate(js);
                // The form is submitted only after both fields have been set. Moving this earlier
                // would post empty credentials.
                js = JQuery.GetCode("#Form1", "submit()");

                browser.Navigate(js);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }

            #endregion
        }

        /// <summary>
        /// Runs on the league selection page once it has loaded. It needs no injected jQuery
        /// because its snippets swap JQuery.Shortcut for the page's own $.
        /// </summary>
        private class Event : AutoSurfStep
        {
            #region Implementation of AutoSurfStep

            public override StartType StartType
            {
                get
                {
                    return StartType.RunAfterDocumentCompleted;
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
                return url.Contains("betcris.com/SelectLeagues.aspx?wagertype=0");
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var jsonParams = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(autoSurfInfo.OddsInfo);

                // Ticks the league checkbox whose value equals LeagueId. The continue click then
                // loads the odds list for the checked leagues.
                var js = JQuery.GetCode(string.Format("input[value=\"{0}\"]", jsonParams["LeagueId"]), "prop('checked', true)").Replace(JQuery.Shortcut, "$");
                browser.Navigate(js);

                js = JQuery.GetCode("#ctl00_mainContent_btnContinueTop", "click()").Replace(JQuery.Shortcut, "$");
                browser.Navigate(js);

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

            #endregion
        }

        /// <summary>
        /// Finds the wanted wager on the odds page, checks its price against the requested odds,
        /// highlights the row and selects the wager when the price is good enough.
        /// </summary>
        private class Odds : AutoSurfStep
        {
            #region Implementation of AutoSurfStep

            public override StartType StartType
            {
                get
                {
                    return StartType.RunAfterDocumentCompleted;
                }
            }

            public override bool RequiresJQuery
            {
                get
                {
                    return true;
                }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // The URL test is looser than the one in Event and does not check the domain.
                return url.Contains("SelectLeagues.aspx?wagertype=0");
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                var jsonParams = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(autoSurfInfo.OddsInfo);
                // For GameId 5 and LeagueId 7 this gives "5_7_". With Limit 100, Odds -110 and
                // IdSport 1 the suffix is "_100_-110_1".
                string oddsValueStart = string.Format("{0}_{1}_", jsonParams["GameId"], jsonParams["LeagueId"]);
                string oddsValueEnd = string.Format("_{0}_{1}_{2}", jsonParams["Limit"], jsonParams["Odds"], jsonParams["IdSport"]);

                // Scans every input in document order and keeps the first whose value starts with
                // the prefix and contains the suffix. Inputs without a value attribute are
                // skipped.
                var input = ((GeckoDomDocument)browser.Document).GetElementsByTagName("input").FirstOrDefault(e =>
                {
                    var text = e.GetAttribute("value");
                    return text != null && (text.StartsWith(oddsValueStart) && text.Contains(oddsValueEnd));
                });

                if (input == null)
                    throw new FindOddsException(string.Format("Failed to find odds input {0}...{1}", oddsValueStart, oddsValueEnd));

                var oddsValue = input.NextSibling.NextSibling.TextContent.Split('\u00A0');
                string oddsStr;
                if (oddsValue.Length > 2)
                    oddsStr = oddsValue[1];
                else
                    oddsStr = oddsValue[0];

                decimal odds;
                // TryParseToEU turns the text into decimal odds. A failure throws
                // FindOddsException, so the step does not go on with a wrong price.
                if (!OddsUtil.TryParseToEU(oddsStr, out odds))
                    throw new FindOddsException(string.Format("Failed to parse {0} to decimal odds", oddsStr));

                var status = AutoSurfBookmaker.VerifyOdds(odds, autoSurfInfo);
                // Any comparison result ranked at or above EqualsOrHigherOdds counts as
                // acceptable.
                var foundValidOdds = status >= Constants.OddsComparisonEnum.EqualsOrHigherOdds;

                // The row is highlighted whether or not the price is acceptable, and the flag
                // passed in tells which case it is.
                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, foundValidOdds);

                // A zero Asian handicap line is flagged for the user to check by hand, because the
                // site can show "To Advance" odds that way.
                if (autoSurfInfo.OddsType == "AsianHandicap" && autoSurfInfo.Odds == 0)
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "PLEASE NOTE. Bookmaker sometimes lists \"To Advance\" odds as AH(0). Please verify that odds type is correct before placing bet.");


                // The wager input and the continue button are clicked only when the odds are
                // acceptable. In both cases the step returns Success and the chain moves on to
                // AutoSurfFinished.
                if (foundValidOdds)
                {
                    var js = JQuery.GetCode(string.Format("input[value^=\"{0}\"][value$=\"{1}\"]", oddsValueStart, oddsValueEnd), "click()").Replace(JQuery.Shortcut, "$");
                    browser.Navigate(js);

                    js = JQuery.GetCode("#ctl01_mainContent_btnContinueTop", "click()").Replace(JQuery.Shortcut, "$");
                    browser.Navigate(js);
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

            #endregion
        }

        #endregion
    }
}
