/*
 * Automates one bookmaker's website in an embedded Gecko browser, from login down to a filled-in
 * bet slip. Each nested step class says when it may run (at once or after a document load) and
 * which URLs it accepts, does one action in Run, and names the step that follows. When a login is
 * requested the chain is PreLogin, Login, WagerMenu, Event, Odds, BetSlip; otherwise it is
 * PreLogin then SignUp. The steps share no state except the AutoSurfInfo passed to each, and Event
 * and Odds both deserialize its bookmaker-specific OddsInfo JSON. GetStep lets a run start
 * directly at Event or Odds, which is where those two steps' UserRetryStep values point.
 */
using Gecko;
using Newtonsoft.Json;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf.Bookmaker
{
    /// <summary>
    /// Wraps the matching ValnoLor.Bookmaker object and supplies the step chain and the odds-row
    /// highlighting for it.
    /// </summary>
    class _5Dimes : AutoSurfBookmaker
    {
        public _5Dimes()
            : base(new ValnoLor.Bookmaker._5Dimes())
        {
            // Set in the constructor, so every instance reports auto-surf support.
            AutoSurfSupported = true;
        }

        /// <summary>
        /// Maps a requested entry point to its first step. Event and Odds resume partway through
        /// the chain, matching the UserRetryStep values of those steps, and every other type starts
        /// from PreLogin.
        /// </summary>
        public override ValnoLor.AutoSurf.AutoSurfStep GetStep(ValnoLor.Common.AutoSurfType autoSurfType)
        {
            if (autoSurfType == Common.AutoSurfType.Event)
                return new Event();
            else if (autoSurfType == Common.AutoSurfType.Odds)
                return new Odds();
            else
                return new PreLogin();
        }

        /// <summary>
        /// Passes generic selectors to the shared jQuery highlighter: rows are plain tr elements
        /// and odds cells plain td elements, with no category filter and no excluded rows.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string category = String.Empty;
            string participantSelector = "tr";
            string oddsSelector = "td";
            string notRow = string.Empty;

            JQuery.HighlightOddsRow(browser, autoSurfInfo, participantSelector, oddsSelector, notRow, category, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
        }

        /// <summary>
        /// First step: it runs without waiting for a page and only chooses where the browser goes.
        /// </summary>
        class PreLogin : AutoSurfStep
        {
            public override string ToString()
            {
                return "PreLogin";
            }

            public override StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunImmediately; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true; // RunImmediately does not compare URLs
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // With DoLogin the login page is opened and Login follows; otherwise the affiliate
                // URL is opened and SignUp follows, which ends the chain with a failure.
                if (autoSurfInfo.DoLogin)
                    browser.Navigate(autoSurfInfo.DomainInfo.LoginUrl);
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Branches on the same flag as Run, so the next step matches the page that Run
                // navigated to.
                if (autoSurfInfo.DoLogin)
                    return new Login();
                else
                    return new SignUp();
            }
        }

        /// <summary>
        /// Dead-end step for runs without login: once the affiliate page has loaded, it logs a hint
        /// to register and reports failure.
        /// </summary>
        class SignUp : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Sportsbook not available without login, please register.");
                return AutoSurfResult.Failed;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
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
                get { return ValnoLor.AutoSurf.StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Detects an existing session by looking for any span whose text contains the
                // username. A match skips the form and moves on to WagerMenu through
                // SuccessRunNext.
                bool loggedIn = browser.Document.GetElementsByTagName("span").GetElementsByContainsText(autoSurfInfo.Username).Count > 0;
                if (loggedIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }
                else
                {
                    // Fills the form by setting the value attributes of the fields named
                    // customerID and password. It then submits by running jQuery code that clicks
                    // #submit1, handed to Navigate as a script URL.
                    GeckoElement userField = browser.Document.GetElementByName("customerID");
                    userField.SetAttribute("value", autoSurfInfo.Username);
                    GeckoElement passwordField = browser.Document.GetElementByName("password");
                    passwordField.SetAttribute("value", autoSurfInfo.Password);

                    string jCode = JQuery.GetCode("#submit1", "click()");
                    browser.Navigate(jCode);

                    // Success here means only that the form was submitted; WagerMenu checks the
                    // page that loads next.
                    return AutoSurfResult.Success;
                }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new WagerMenu();
            }
        }

        class WagerMenu : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            /// <summary>
            /// Accepts the in-frame landing page and both sport selection pages, so a login that
            /// lands directly on a selection page still passes through this step.
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return url.ToLowerInvariant().Contains("inframe.asp?pg=c") ||
                    url.ToLowerInvariant().Contains("bbsportselection.asp") ||
                    url.ToLowerInvariant().Contains("sbsportselection.asp");
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // From the in-frame page the wager menu is loaded explicitly and the step waits
                // for it. On a selection page nothing is loaded, so SuccessRunNext hands over to
                // Event at once.
                if (currentUrl.ToLowerInvariant().Contains("inframe.asp?pg=c"))
                {
                    browser.Navigate(autoSurfInfo.DomainInfo.Domain + "/wagermenu.asp");
                    return AutoSurfResult.Success;
                }
                else
                    return AutoSurfResult.SuccessRunNext;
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
                get { return ValnoLor.AutoSurf.StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Both selection pages are accepted because Run itself redirects from the bb page
                // to the sb page.
                return url.ToLowerInvariant().Contains("bbsportselection.asp") ||
                    url.ToLowerInvariant().Contains("sbsportselection.asp");
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (currentUrl.ToLowerInvariant().Contains("bbsportselection.asp"))
                {
                    // The bb selection page is swapped for SbSportSelection.asp, and the step is
                    // retried after that page loads, so the click below only ever happens on the
                    // sb page.
                    browser.Navigate(autoSurfInfo.DomainInfo.Domain + "/SbSportSelection.asp");
                    return AutoSurfResult.FailedRetryAfterPageLoad;
                }
                else
                {
                    // SportType, SportSubType and AmericanSport from the deserialized odds info
                    // decide which menu link is clicked.
                    ValnoLor.Bookmaker._5Dimes._5DimesOddsInfo _5oddsInfo = JsonConvert.DeserializeObject<ValnoLor.Bookmaker._5Dimes._5DimesOddsInfo>(autoSurfInfo.OddsInfo);

                    // American sports look first for the link whose onclick mentions Reduced;
                    // other sports look for their SportSubType.
                    string searchString = _5oddsInfo.AmericanSport ? "Reduced" : _5oddsInfo.SportSubType;

                    if (_5oddsInfo.AmericanSport)
                    {
                        // Checks whether any anchor whose onclick contains SportType also contains
                        // Reduced. If none does, searchString falls back to SportType itself, so
                        // the selector below just requires SportType twice; for example, Football
                        // with no Reduced link gives a[onclick*=Football][onclick*=Football].
                        var sportsMenu = browser.Document.GetElementsByTagName("a").GetElementsByContainsAttribute("onclick", _5oddsInfo.SportType);
                        bool findSearchString = false;
                        foreach(var sport in sportsMenu)
                            if (sport.GetAttribute("onclick").Contains(searchString))
                            {
                                findSearchString = true; 
                                break;
                            }
                        if (!findSearchString)
                            searchString = _5oddsInfo.SportType;
                    }

                    // Both attribute-contains conditions must hold on the same link's onclick
                    // attribute.
                    string jCode = JQuery.GetCode(string.Format("a[onclick*={0}][onclick*={1}]", _5oddsInfo.SportType, searchString), "click()");
                    browser.Navigate(jCode);

                    return AutoSurfResult.Success;
                }
            }

            /// <summary>
            /// Lets the user retry from this step; GetStep maps AutoSurfType.Event back to a new
            /// Event.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Event; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Odds();
            }
        }

        /// <summary>
        /// On the game selection page, finds the row for the chosen participant, outcome and
        /// handicap. It checks the price against the expected odds, then ticks the matching radio
        /// button and submits the form.
        /// </summary>
        class Odds : AutoSurfStep
        {
            public override string ToString()
            {
                return "Odds";
            }

            public override StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return url.ToLowerInvariant().Contains("sbgameselection.asp");
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // A select element on the page triggers a reload with altlines=e appended, and the
                // step is retried once that page loads.
                if (browser.Document.GetElementsByTagName("select").Length > 0)
                {
                    browser.Navigate(currentUrl + "?altlines=e");
                    return AutoSurfResult.FailedRetryAfterPageLoad;
                }

                // Highlights the row as unsuccessful before the search; it is highlighted again
                // with the real result once the odds are checked.
                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, false);

                string oddsType = autoSurfInfo.OddsType;
                ValnoLor.Bookmaker._5Dimes._5DimesOddsInfo _5oddsInfo = JsonConvert.DeserializeObject<ValnoLor.Bookmaker._5Dimes._5DimesOddsInfo>(autoSurfInfo.OddsInfo);
                string rotationNumber = _5oddsInfo.RotationNumber.ToString();

                string suffix = "";
                string checkId = "";

                // The suffix is the start of the input value that identifies a bet column: S for
                // AsianHandicap, L for OverUnder, M for Threeway and Win. An unknown odds type
                // leaves it empty, so only the outcome part is appended.
                switch (oddsType)
                {
                    case "AsianHandicap": suffix = "S"; break;
                    case "OverUnder": suffix = "L"; break;
                    case "Threeway":
                    case "Win": suffix = "M"; break;
                }

                // Home and Away numbers are swapped between totals and the other types.
                // AsianHandicap with Home gives S2_, OverUnder with Home gives L1_, and Threeway
                // with Draw gives M3_; an unlisted outcome adds nothing.
                switch (autoSurfInfo.Outcome)
                {
                    case ValnoLor.Common.Constants.OutcomeEnum.Home:
                        if (oddsType == "OverUnder")
                            suffix += "1_";
                        else
                            suffix += "2_";
                        break;
                    case ValnoLor.Common.Constants.OutcomeEnum.Away:
                        if (oddsType == "OverUnder")
                            suffix += "2_";
                        else
                            suffix += "1_";
                        break;
                    case ValnoLor.Common.Constants.OutcomeEnum.Draw:
                        suffix += "3_";
                        break;
                }

                // select table containing odds
                var table = GetTable(browser, autoSurfInfo);
                // No table matches the game length rule, for example when the rule is anything
                // other than RegularTime, OvertimeIncluded or Half1.
                if (table == null)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, string.Format("Failed to find odds for {0}", autoSurfInfo.Participant));
                    return AutoSurfResult.Failed;
                }

                var tableRows = GetElementsByContainsAttribute(table);

                GeckoElement tableRowToClick = null;

                string betTypeValue = "";

                foreach (var tableRow in tableRows)
                {
                    // A row qualifies only if its HTML contains the rotation number followed by a
                    // non-breaking space, and also the suffix. The trailing &nbsp; keeps rotation
                    // 12 from matching a row for 123.
                    if (!tableRow.InnerHtml.Contains(rotationNumber + "&nbsp;") || !tableRow.InnerHtml.Contains(suffix))
                        continue;

                    // The first input whose value contains the suffix locates the bet cell. The
                    // first input under that cell's parent gives checkId, which is later used to
                    // tick the radio button, and the parent's text holds the price, or the
                    // handicap plus the price.
                    GeckoElement tableRowToCheck = tableRow.GetElementCollectionByTagName("input").GetElementsByContainsAttribute("value", suffix)[0].Parent;
                    checkId = tableRowToCheck.GetElementsByTagName("input")[0].GetAttribute("value");

                    // Threeway and Win bets carry no handicap, so the first qualifying row is
                    // taken and its whole cell text is the price.
                    if (oddsType == "Threeway" || oddsType == "Win")
                    {
                        tableRowToClick = tableRow;
                        betTypeValue = tableRowToCheck.TextContent.Replace("&nbsp;", "").Trim();
                        break;
                    }

                    // Handicap text is the line and the price separated by a space. For example,
                    // -1½ -110 becomes -1.5 -110, giving notation -1.5 and price -110. pk maps to
                    // 0 and the o and u prefixes of totals are dropped, so o2½ +100 gives 2.5.
                    string handicap = tableRowToCheck.TextContent.Replace("&nbsp;", "").Trim();
                    handicap = handicap.Replace("½", ".5");
                    string handicapNotation = handicap.Split(' ')[0];
                    betTypeValue = handicap.Split(' ')[1];
                    handicapNotation = handicapNotation.Replace("pk", "0").Replace("o", "").Replace("u", "");
                    decimal handicapValue;
                    // Two comma-separated lines form a split handicap, stored as the first line
                    // moved a quarter away from zero: -1,-1.5 gives -1.25 and 1,1.5 gives 1.25.
                    // When the first part is 0 the sign comes from the second part, so 0,-0.5
                    // gives -0.25 and 0,0.5 gives 0.25.
                    if (handicapNotation.Contains(","))
                    {
                        string hString = handicapNotation.Split(',')[0];
                        // decimal.Parse uses the invariant culture, so a locale with a comma as the
                        // decimal separator reads these values the same way.
                        handicapValue = decimal.Parse(hString, CultureInfo.InvariantCulture);
                        if (handicapValue == 0)
                        {
                            decimal higher = decimal.Parse(handicapNotation.Split(',')[1], CultureInfo.InvariantCulture);

                            if (higher > 0)
                                handicapValue = 0.25M;
                            else
                                handicapValue = -0.25M;
                        }
                        else if (handicapValue < 0)
                            handicapValue -= 0.25M;
                        else
                            handicapValue += 0.25M;
                    }
                    else
                        handicapValue = decimal.Parse(handicapNotation, CultureInfo.InvariantCulture);

                    // Exact decimal comparison with the normalized participant handicap; the first
                    // row with an equal value wins.
                    if (handicapValue == autoSurfInfo.ParticipantHandicapNorm)
                    {
                        tableRowToClick = tableRow;
                        break;
                    }
                }

                // betTypeValue is set for every row that reached the parsing, so an empty value
                // here means no row carried the rotation number and suffix at all; a null
                // tableRowToClick means no row matched the requested handicap.
                if (tableRowToClick == null || string.IsNullOrEmpty(betTypeValue))
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, string.Format("Failed to find odds for {0}", autoSurfInfo.Participant));
                    return AutoSurfResult.Failed;
                }

                decimal odds;
                // TryParseToEU converts the price text to decimal odds; unparsable text throws
                // instead of returning Failed.
                if (!OddsUtil.TryParseToEU(betTypeValue, out odds))
                    throw new FindOddsException(string.Format("Failed to parse {0} to decimal odds", betTypeValue));

                Constants.OddsComparisonEnum oddsComparison = AutoSurfBookmaker.VerifyOdds(odds, autoSurfInfo);
                // Relies on the enum's order: only comparison results at or above AcceptableHigher
                // count as success.
                bool success = oddsComparison >= Constants.OddsComparisonEnum.AcceptableHigher;

                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, success);

                if (success)
                {
                    // Ticks the radio button whose value equals checkId; $rb in the generated code
                    // is replaced with $ before it runs. The form is then submitted through a
                    // script URL, which leads to the wager amount page that BetSlip expects.
                    string jCode = JQuery.GetCode(string.Format("input[value={0}]", checkId), "attr(\"checked\", \"checked\")");
                    jCode = jCode.Replace("$rb", "$");
                    browser.Navigate(jCode);

                    jCode = "javascript: void ( document.forms[0].submit() );";
                    browser.Navigate(jCode);
                    return AutoSurfResult.Success;
                }
                else
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Odds are lower");
                    return AutoSurfResult.Failed;
                }
            }

            /// <summary>
            /// Returns the tr elements under the given table whose class attribute contains
            /// linesRow, in document order; all other rows are skipped.
            /// </summary>
            private static List<GeckoElement> GetElementsByContainsAttribute(GeckoElement tableToSearch)
            {
                var elementCollection = tableToSearch.GetElementsByTagName("tr");
                return elementCollection.Where(table => table.HasAttribute("class") && table.Attributes["class"].NodeValue.Contains("linesRow")).ToList();
            }

            /// <summary>
            /// Looks only at the first table inside each linesContainer element. It returns the
            /// first table whose id ends with Game for RegularTime or OvertimeIncluded, or with
            /// 1stHalf for Half1, and null when none matches.
            /// </summary>
            private static GeckoElement GetTable(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                GeckoElement table = null;

                // select containers that contains odds table
                var containers = browser.Document.GetElementsByClassName("linesContainer");

                foreach (var container in containers)
                {
                    var externalTable = container.GetElementsByTagName("table").FirstOrDefault();

                    if (externalTable == null)
                        continue;

                    if (externalTable.Id.EndsWith("Game") && (autoSurfInfo.GameLengthRule == "RegularTime" || autoSurfInfo.GameLengthRule == "OvertimeIncluded"))
                    {
                        table = externalTable;
                        break;
                    }
                    else if (externalTable.Id.EndsWith("1stHalf") && autoSurfInfo.GameLengthRule == "Half1")
                    {
                        table = externalTable;
                        break;
                    }
                }

                return table;
            }

            /// <summary>
            /// Lets the user retry from this step; GetStep maps AutoSurfType.Odds back to a new
            /// Odds.
            /// </summary>
            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.Odds; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new BetSlip();
            }
        }

        /// <summary>
        /// Final step: it clicks #rbRisk to pick the risk option, leaves the amount and
        /// confirmation to the user, and ends the chain.
        /// </summary>
        class BetSlip : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return ValnoLor.AutoSurf.StartType.RunAfterDocumentCompleted; }
            }

            public override bool RequiresJQuery
            {
                get { return true; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // Runs only on the wager amount page, which the Odds form submit leads to.
                return url.ToLowerInvariant().Contains("sbwageramount.asp");
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                string jCode = JQuery.GetCode("#rbRisk", "click()");
                browser.Navigate(jCode);
                AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Enter wager amount and click continue");
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
