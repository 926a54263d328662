/*
 * Automates the bookmaker's site through chained steps. PreLogin opens either the login URL or the
 * affiliate URL. Login fills and submits the form by fixed ids. Event ticks the league checkbox
 * named by OddsInfo inside the frameLines frame and continues. Odds finds the wanted team's row in
 * that frame, parses and verifies its price, and selects it if it passes. GetStep starts a run
 * directly at Event or Odds when asked, and otherwise at PreLogin. Every step reads the shared
 * AutoSurfInfo, and Odds highlights rows through HighlightOddsRow, first with false and then with
 * the verification result.
 */
using System;
using System.Linq;
using System.Globalization;
using Gecko;
using Gecko.DOM;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
namespace ValnoLor.AutoSurf.Bookmaker
{
    class DiamondSportsbook : AutoSurfBookmaker
    {
        public DiamondSportsbook()
            : base(new ValnoLor.Bookmaker.DiamondSportsbook())
        {
            AutoSurfSupported = true;
        }

        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            if (autoSurfType == AutoSurfType.Event)
                return new Event();

            if (autoSurfType == AutoSurfType.Odds)
                return new Odds();

            return new PreLogin();
        }

        /// <summary>
        /// The docString points the shared highlighter at the frameLines frame document, which is
        /// where Event and Odds look up the league and odds elements.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            var path = string.Empty;
            var tagName = "tr";
            var className = "td";
            var docString = "window.frames['frameLines'].document";

            JQuery.HighlightOddsRow(browser, autoSurfInfo, tagName, className, docString, path, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
        }

        private class PreLogin : AutoSurfStep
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
                if (autoSurfInfo.DoLogin)
                    browser.Navigate(autoSurfInfo.Url.OriginalString);
                else
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                

                return AutoSurfResult.Success;
            }

            /// <summary>
            /// Without a login the run skips Login and goes straight to Event, which then waits for
            /// a URL it accepts.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                if (autoSurfInfo.DoLogin)
                    return new Login();

                return new Event();
            }
        }

        private class Login : AutoSurfStep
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
                get { return true; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Only backslashes and single quotes are escaped, which is what the single-quoted
                // val('...') argument needs; O'Neil becomes O\'Neil. The submit click comes after
                // both fields are filled.
                var userNameCode = JQuery.GetCode("#account", string.Format("val('{0}')", autoSurfInfo.Username.Replace("\\", "\\\\").Replace("'", "\\'")));
                browser.Navigate(userNameCode); // Fill out username

                userNameCode = JQuery.GetCode("#password", string.Format("val('{0}')", autoSurfInfo.Password.Replace("\\", "\\\\").Replace("'", "\\'")));
                browser.Navigate(userNameCode); // Fill out password

                var connectCode = JQuery.GetCode("#Submit1", "click()");
                browser.Navigate(connectCode);  // Log in

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new Event();
            }
        }

        private class Event : AutoSurfStep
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

            /// <summary>
            /// Accepts the league-selection page for wager type 0, or a url argument equal to the
            /// text "Event".
            /// </summary>
            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return url.Contains("SelectLeagues.aspx?wagertype=0") || url.Equals(AutoSurfType.Event.ToString());
            }

            public override string JQueryStartupScript
            {
                get { return ""; }
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // The checkbox id is "chk" followed by OddsInfo. For example, OddsInfo "123"
                // clicks #chk123 inside the frameLines document, and JQuery.Shortcut is replaced
                // by "$" in the generated code.
                var connectCode = JQuery.GetCode(string.Format("#chk{0}", autoSurfInfo.OddsInfo), "window.frames['frameLines'].document", "click()", false).Replace(JQuery.Shortcut, "$");
                browser.Navigate(connectCode);

                // The continue button is clicked after the league checkbox, so the selection is
                // submitted with the league already ticked.
                connectCode = JQuery.GetCode("#ctl00_mainContent_btnContinueTop", "click()").Replace(JQuery.Shortcut, "$");
                browser.Navigate(connectCode);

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

        private class Odds : AutoSurfStep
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
                // Broader than Event's check: any URL containing "SelectLeagues" passes, as does a
                // url argument equal to the text "Odds".
                return url.Contains("SelectLeagues") || url.Equals(AutoSurfType.Odds.ToString());
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Simple way of highlighting all rows
                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, false);

                // Team cells come from the frameLines frame. With no teamCell cells at all, the
                // step logs and returns Failed before any name matching.
                var foundOddsElements = browser.Window.Frames.FindByName<GeckoFrameElement>("frameLines").ContentWindow.Document.GetElementsByTagName("td").GetElementsByAttribute("class", "teamCell");
                if (foundOddsElements.Count == 0)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, string.Format("Failed to find odds for {0}", autoSurfInfo.Participant));
                    return AutoSurfResult.Failed;
                }
                // For OverUnder the opponent's name is searched instead of the participant's.
                var desiredParticipant = autoSurfInfo.Participant;
                if (autoSurfInfo.OddsType == "OverUnder")
                    desiredParticipant = autoSurfInfo.Opponent;

                // AsianHandicap with odds of 0 only logs a warning; the search continues as
                // normal.
                if (autoSurfInfo.OddsType == "AsianHandicap" && autoSurfInfo.Odds == 0)
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "PLEASE NOTE. Bookmaker sometimes lists \"To Advance\" odds as AH(0). Please verify that odds type is correct before placing bet.");


                GeckoElement desiredTeamElement = null; 
                for (int i = 0; i < foundOddsElements.Count; i++)
                {
                    var element = foundOddsElements[i];

                    // A teamCell is a candidate when its text equals or contains the wanted name,
                    // or equals it after removing "ALT -" and trimming. For AsianHandicap and
                    // OverUnder the candidate is taken only if its line matches; otherwise the
                    // loop goes on to later cells.
                    if (element.TextContent.Equals(desiredParticipant) || element.TextContent.Contains(desiredParticipant) || element.TextContent.Replace("ALT -","").Trim().Equals(desiredParticipant) || (autoSurfInfo.Sport == SportEnum.Hockey && element.TextContent.Contains(desiredParticipant)) )
                    {
                        var teamElements = element.Parent.GetElementCollectionByTagName("td").GetElementsByAttribute("class", "selectCell");
                        if (autoSurfInfo.OddsType == "AsianHandicap")
                        {
                            var validHandicap = teamElements[0].TextContent.Replace("\n", "");
                            // Cell text is split on non-breaking spaces and the first piece is
                            // taken as the line. decimal.Parse throws on a non-numeric line and
                            // uses the invariant culture.
                            var finalHandicap = validHandicap.Split(new string[] { "\u00A0" }, StringSplitOptions.RemoveEmptyEntries)[0];
                            // A normalised handicap of 0 accepts the first name match without
                            // comparing its line.
                            if(autoSurfInfo.ParticipantHandicapNorm == 0)
                            {
                                desiredTeamElement = element; 
                                break;
                            }


                            // Example: a cell holding -1.5, a non-breaking space and a price
                            // yields "-1.5", which matches when ParticipantHandicapNorm is -1.5.
                            if (decimal.Parse(finalHandicap, CultureInfo.InvariantCulture) == autoSurfInfo.ParticipantHandicapNorm)
                            {
                                desiredTeamElement = element;

                                break;
                            }
                            
                        }
                        else if (autoSurfInfo.OddsType == "OverUnder")
                        {
                            // OverUnder reads its line from the row's second selectCell, where
                            // AsianHandicap uses the first.
                            var validHandicap = teamElements[1].TextContent.Replace("\n", "");
                            var finalHandicap = validHandicap.Split(new string[] { "\u00A0" }, StringSplitOptions.RemoveEmptyEntries)[0];
                            if (decimal.Parse(finalHandicap, CultureInfo.InvariantCulture) == autoSurfInfo.ParticipantHandicapNorm)
                            {
                                desiredTeamElement = element;

                                break;
                            }
                        }

                        else
                        {
                            // For Draw, the teamCell two entries after the matched one is used,
                            // and the odds are read from that cell's row.
                            if (autoSurfInfo.Outcome == OutcomeEnum.Draw)
                            {
                                desiredTeamElement = foundOddsElements[i + 2];
                                break;
                            }
                            desiredTeamElement = element;
                            
                            break;
                        }
                    }
                }

                if (desiredTeamElement == null)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, string.Format("Failed to find odds for {0}", desiredParticipant));
                    return AutoSurfResult.Failed;
                }

                GeckoElement oddsElement = null;
                // At least three selectCells are required because the odds type picks index 0 for
                // AsianHandicap, 1 for OverUnder, or 2 for Win and Threeway.
                var availableOdds = desiredTeamElement.Parent.GetElementCollectionByTagName("td").GetElementsByAttribute("class", "selectCell");

                if (availableOdds.Count < 3)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, string.Format("Failed to find odds for {0}", desiredParticipant));
                    return AutoSurfResult.Failed;
                }

                // Get EU or DK odds, and their input values
                if (autoSurfInfo.OddsType == "Win" || autoSurfInfo.OddsType == "Threeway")
                    oddsElement = availableOdds[2];
                else if (autoSurfInfo.OddsType == "AsianHandicap")
                    oddsElement = availableOdds[0];
                else if (autoSurfInfo.OddsType == "OverUnder")
                    oddsElement = availableOdds[1];

                // Any odds type other than Win, Threeway, AsianHandicap or OverUnder leaves
                // oddsElement null, so the step logs and fails here.
                if (oddsElement == null)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, string.Format("Failed to find odds for {0}", desiredParticipant));
                    return AutoSurfResult.Failed;
                }

                if (oddsElement.GetElementsByTagName("input").Length == 0)
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, string.Format("Failed to find odds for {0}", desiredParticipant));
                    return AutoSurfResult.Failed;
                }



                // The input's value attribute identifies the selection clicked below, while the
                // cell text is parsed as the price. Text that OddsUtil.TryParseToEU cannot parse
                // throws FindOddsException instead of returning Failed.
                var oddsInput = oddsElement.GetElementsByTagName("input")[0].Attributes["value"].TextContent;
                var oddsText = oddsElement.TextContent;
                decimal currentOdds;
                if (!OddsUtil.TryParseToEU(oddsText, out currentOdds))
                    throw new FindOddsException(string.Format("Failed to parse {0} to decimal odds", oddsText));

                var verifyStatus = AutoSurfBookmaker.VerifyOdds(currentOdds, autoSurfInfo);
                // Verification counts as success at Ok_above_minimum or any higher enum value, and
                // the row is highlighted with that result either way.
                var verifySuccess = verifyStatus >= OddsComparisonEnum.Ok_above_minimum;

                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, verifySuccess);


                // if we are allowed to wager, then pick that result
                if (verifyStatus >= OddsComparisonEnum.Ok_above_minimum)
                {
                    // Only verified odds are selected: the input with that value inside the frame
                    // is clicked, then the continue button. Below the minimum the step still
                    // returns Success without selecting anything.
                    var oddsClick = JQuery.GetCode("input[value=\"" + oddsInput + "\"]", "window.frames['frameLines'].document", "click()", false).Replace(JQuery.Shortcut, "$");
                    browser.Navigate(oddsClick);
                    var connectCode = JQuery.GetCode("#ctl01_mainContent_btnContinueTop", "click()").Replace(JQuery.Shortcut, "$");
                    browser.Navigate(connectCode);
                }

                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                // A user retry re-enters directly at this step rather than at PreLogin.
                get { return AutoSurfType.Odds; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
