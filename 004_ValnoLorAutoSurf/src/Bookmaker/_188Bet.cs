/*
 * Steps a browser through one bookmaker's site for a single bet. It first opens the domain when
 * logging in, or the affiliate page otherwise. The login path chains LeagueList, which waits for a
 * session and opens the bet URL, then Login, then PostLogin, which only logs that the event must
 * be found and verified by hand. The other path, LeagueSelection, looks up the league span in the
 * first frame and also stops with a manual-navigation message. GetStep can enter Odds directly: it
 * finds the match row in container0, parses and checks odds and handicap, and clicks the outcome
 * when the checks pass.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Gecko;
using Gecko.ValnoLor;
using ValnoLor.AutoSurf;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;

namespace ValnoLor.AutoSurf.Bookmaker
{
    class _188Bet : AutoSurfBookmaker
    {
        /// <summary>
        /// Hands the matching bookmaker definition to the base class and switches AutoSurfSupported
        /// on.
        /// </summary>
        public _188Bet()
            : base(new ValnoLor.Bookmaker._188Bet())
        {
            AutoSurfSupported = true;
        }

        /// <summary>
        /// Login and Odds retries re-enter those steps directly. An Odds step made here has a null
        /// MatchId, so it accepts any URL. Any other type restarts at PreLogin.
        /// </summary>
        public override AutoSurfStep GetStep(ValnoLor.Common.AutoSurfType autoSurfType)
        {
            if (autoSurfType == ValnoLor.Common.AutoSurfType.Login)
            {
                return new _188Bet.Login();
            }
            if (autoSurfType == ValnoLor.Common.AutoSurfType.Odds)
            {
                return new _188Bet.Odds();
            }
            return new _188Bet.PreLogin();
        }

        /// <summary>
        /// Only the Day component is compared, against the local clock. For example, a LastBetDate
        /// of the 5th of one month returns true on the 5th of any month. A match logs "Early
        /// market" and returns true; anything else logs "Today market" and returns false.
        /// </summary>
        private static bool EarlyMarket(AutoSurfInfo autoSurfInfo)
        {
            bool earlyMarket = false;
            if (autoSurfInfo.LastBetDate.Day == DateTime.Now.Day)
            {
                earlyMarket = true;
            }

            if (earlyMarket)
            {
                Log(autoSurfInfo.BookieNr, "Early market");
            }
            else
            {
                Log(autoSurfInfo.BookieNr, "Today market");
            }
            return earlyMarket;
        }

        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            string matchID = string.Empty;
            string parentElementNode = "tr";
            string highlightElementNode = "td";
            string oddsClass = "";
            // Highlighting uses table rows ("tr") and their cells ("td"), with an empty odds class
            // and an empty match id.
            JQuery.HighlightOddsRow(browser, autoSurfInfo, parentElementNode, highlightElementNode, oddsClass, matchID, success);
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
                // Could be more precise
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // With login the site's domain is opened; without login the affiliate URL is
                // opened instead.
                if (autoSurfInfo.DoLogin)
                {
                    
                    browser.Navigate(autoSurfInfo.DomainInfo.Domain);
                }
                else
                {
                    browser.Navigate(autoSurfInfo.AutoSurfBookmaker.Bookmaker.AffiliateURL);
                }
                return AutoSurfResult.Success;
            }

            /// <summary>
            /// DoLogin decides between the login path and the league lookup path.
            /// </summary>
            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                AutoSurfStep nextStep;
                if (autoSurfInfo.DoLogin)
                {
                    nextStep = new _188Bet.LeagueList();
                }
                else
                {
                    nextStep = new _188Bet.LeagueSelection();
                }
                return nextStep;
            }
        }

        private class LeagueList : AutoSurfStep
        {
            public override string ToString()
            {
                return "League list";
            }

            public override StartType StartType
            {
                get { return StartType.RunAfterDocumentCompleted; }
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

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // An element with class user-name is the sign of a session, and the same test is
                // used by Login and PostLogin. Until it appears, the bet URL is not opened.
                return ((GeckoDomDocument)browser.Document).GetElementsByClassName("user-name").Length > 0;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                browser.Navigate(autoSurfInfo.Url.OriginalString);
                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new _188Bet.Login();
            }
        }

        private class Login : AutoSurfStep
        {
            /// <summary>
            /// Counts the checks on which the login button was present. The count is kept for the
            /// life of this step instance and is never reset.
            /// </summary>
            private int timesConditionMet = 0;

            public override string ToString()
            {
                return "Login";
            }

            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                Console.WriteLine(url);
                return false;
            }

            public override bool RequiresJQuery
            {
                get
                {
                    return false;
                }
            }

            /// <summary>
            /// An existing session passes at once. Otherwise only checks that see btnLogin raise
            /// the count, and the 16th such check passes, because the count becomes 16 and 16 &gt;
            /// 15.
            /// </summary>
            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                if (((GeckoDomDocument)browser.Document).GetElementsByClassName("user-name").Length > 0)
                {
                    return true;
                }

                bool condition_met = ((GeckoDomDocument)browser.Document).GetElementById("btnLogin") != null;
                if (condition_met) timesConditionMet++;
                if (condition_met && timesConditionMet > 15) return true;
                else return false;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // When a session already exists, the bookmaker is told so and SuccessRunNext is
                // returned, so the login form is never touched.
                bool loggedIn = ((GeckoDomDocument)browser.Document).GetElementsByClassName("user-name").Length > 0;

                if (loggedIn)
                {
                    autoSurfInfo.AutoSurfBookmaker.AlreadyLoggedIn();
                    return AutoSurfResult.SuccessRunNext;
                }

                browser.Focus();

                // The mask inputs are focused, but the values are written into txtName and
                // txtPass. Every snippet has "$rb" replaced by "$", so it calls the page's own $
                // function. Credentials are JavaScript-string-encoded so quotes cannot break the
                // val('...') literal.
                string Code = JQuery.GetCode("#txtNameMask", "focus()");
                Code = Code.Replace("$rb", "$");
                browser.Navigate(Code);

                Code = JQuery.GetCode("#txtName", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username)));
                Code = Code.Replace("$rb", "$");
                browser.Navigate(Code);

                Code = JQuery.GetCode("#txtPassMask", "focus()");
                Code = Code.Replace("$rb", "$");
                browser.Navigate(Code);

                Code = JQuery.GetCode("#txtPass", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password)));
                Code = Code.Replace("$rb", "$");
                browser.Navigate(Code);

                Code = JQuery.GetCode("#btnLogin", "click()");
                Code = Code.Replace("$rb", "$");
                browser.Navigate(Code);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new _188Bet.PostLogin();
            }
        }


        private class PostLogin : AutoSurfStep
        {
            public override StartType StartType
            {
                get { return StartType.RunImmediately; }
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

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                return ((GeckoDomDocument)browser.Document).GetElementsByClassName("user-name").Length > 0;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // No navigation to the event happens on this path; the step only logs the manual
                // instruction and then finishes.
                AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Navigation not possible. Please navigate to event and verify odds manually.");

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }

            public override LogLevel LogLevelStatus
            {
                get
                {
                    return LogLevel.Information;
                }
            }
        }

        private class LeagueSelection : AutoSurfStep
        {
            /// <summary>
            /// Holds the numeric league id taken from the span that matched the event name.
            /// </summary>
            private string leagueId;

            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {

                // The league list is read from the first frame, so each link in the chain up to
                // the frame list is checked before the frame is indexed.
                if (browser != null && browser.Window != null && browser.Window.Frames != null && browser.Window.Frames.Count > 0)
                {
                    try
                    {
                        GeckoDomDocument document = browser.Window.Frames[0].ContentWindow.Document;
                        GeckoElementCollection gelc = document.GetElementsByTagName("span");
                        // The span text must equal the event name exactly, and the first matching
                        // span that carries an id wins.
                        List<GeckoElement> elemList = gelc.GetElementsByExactText(autoSurfInfo.Event);
                        foreach (var elem in elemList)
                        {
                            if (elem.HasAttribute("id"))
                            {
                                string eventId = elem.GetAttribute("id");
                                // The id has "cp" and "_spn" stripped; for example, "cp1234_spn"
                                // gives "1234".
                                leagueId = eventId.Replace("cp", "").Replace("_spn", "");
                                return true;
                            }
                        }
                        return false;
                    }
                    catch
                    {
                        // Any exception while the frame is loading or changing means "not yet", so
                        // the step keeps waiting.
                        return false;
                    }
                }
                else
                    return false;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // From here on the league and market are left to the user; the step only logs this
                // and finishes.
                AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "AutoSurf disabled from this step. Please locate league and market manually.");

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }

        private class League : AutoSurfStep
        {
            /// <summary>
            /// Must be set by whoever creates the step, since the league container is looked up as
            /// "c" + LeagueId.
            /// </summary>
            public string LeagueId = "";
            private string matchId;

            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {

                if (browser != null && browser.Window != null && browser.Window.Frames != null && browser.Window.Frames.Count > 0)
                {
                    try
                    {
                        GeckoDomDocument document = browser.Window.Frames[0].ContentWindow.Document;
                        GeckoElementCollection gelc = document.GetElementsByTagName("div");
                        List<GeckoElement> list = gelc.GetElementsByAttribute("class", "comp-container");
                        GeckoElement elem = list.Find(ge => ge.GetAttribute("id") == "c" + LeagueId);
                        // When no container has that id, elem is null and the exception is caught
                        // below, giving false.
                        GeckoElementRbCollection gelc2 = elem.GetElementCollectionByTagName("table");
                        List<GeckoElement> list2 = gelc2.GetElementsByContainsAttribute("class", "evt");
                        GeckoElement elem2 = list2.Find(ge => ge.InnerHtml.Contains(autoSurfInfo.Participant) && ge.InnerHtml.Contains(autoSurfInfo.Opponent));
                        if (elem2 != null) // if the market was found
                        {
                            // The match id is the table id with all leading 'e' characters
                            // removed; for example, "e5678" gives "5678".
                            matchId = elem2.GetAttribute("id").TrimStart(new char[] { 'e' });
                        }

                       
                    }
                    catch
                    {
                        return false;
                    }
                    return false;
                }
                else
                    return false;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Cuts the URL back to its "sports/" segment and appends the match id. For
                // example, ".../sports/12/competition/x" becomes ".../sports/5678" when matchId is
                // "5678".
                string nUrl = Regex.Replace(currentUrl, "sports/[0-9]+/competition.*", "sports/");
                nUrl += matchId;
                browser.Navigate(nUrl);

                return AutoSurfResult.Success;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                // Passing matchId makes the next step's RequiredUrl wait until the URL contains
                // this match.
                return new _188Bet.Odds() { MatchId = matchId };
            }
        }

        private class OvertimeOdds : AutoSurfStep
        {
            public override string ToString()
            {
                return "OvertimeOdds";
            }

            public override StartType StartType
            {
                get { return StartType.RunWhenConditionMet; }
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

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                GeckoElement container = ((GeckoDomDocument)browser.Document).GetElementById("container0");
                if (container != null)
                {
                    // The acute accent in the stored name is turned into an apostrophe so it
                    // matches the page text.
                    return container.InnerHtml.Contains(autoSurfInfo.Participant.Replace("´", "'"));
                }
                return false;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Check if OT button is pressed
                GeckoElement button = ((GeckoDomDocument)browser.Document).GetElementById("f1btn");
                if (button != null)
                {
                    string currClass = button.GetAttribute("class");
                    // A class ending in " chk" is read as the pressed state. In that case the step
                    // returns without clicking, so a second click cannot undo it.
                    if (currClass != null && currClass.EndsWith(" chk"))
                        return AutoSurfResult.Success;

                    // The link whose class contains InclOTandPens is clicked. A missing f1btn
                    // element fails the step instead.
                    string selector = "a[class*=InclOTandPens]";
                    string Code = JQuery.GetCode(selector, "click()");
                    Code = Code.Replace("$rb", "$");
                    browser.Navigate(Code);
                    return AutoSurfResult.Success;
                }
                return AutoSurfResult.Failed;
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new _188Bet.Odds();
            }
        }

        private class Odds : AutoSurfStep
        {
            public string MatchId;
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
                get
                {
                    return true;
                }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                // MatchId is set only when this step comes from League. Entered through GetStep,
                // it is null, and any URL is then accepted.
                if (MatchId == null || url.Contains(MatchId))
                    return true;
                else
                    return false;
            }

            public override bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                GeckoElement container = ((GeckoDomDocument)browser.Document).GetElementById("container0");
                if (container != null)
                {
                    return container.InnerHtml.Contains(autoSurfInfo.Participant.Replace("´", "'"));
                }
                return false;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                // Both names have the acute accent replaced by an apostrophe so they compare equal
                // to the page's titles and text.
                string participant = autoSurfInfo.Participant.Replace("´", "'");
                string opponent = autoSurfInfo.Opponent.Replace("´", "'");

                GeckoElement container = ((GeckoDomDocument)browser.Document).GetElementById("container0");
                GeckoElementRbCollection gelc = container.GetElementCollectionByTagName("tr");
                List<GeckoElement> rows = new List<GeckoElement>();
                // Every row under container0 whose HTML mentions both teams is a candidate; a team
                // name inside another team's name can also match.
                foreach (var row in gelc)
                {
                    if (row.InnerHtml.Contains(participant) && row.InnerHtml.Contains(opponent))
                    {
                        rows.Add(row);
                    }
                }

                GeckoElement matchRow = null;
                autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, false);
                // Select odds cell row
                if (rows.Count > 0)
                {
                    // For winner markets, a single candidate row is used directly. With several
                    // rows, only ice hockey with OvertimeIncluded takes the second row. Any other
                    // sport leaves matchRow null, and the step fails below.
                    if (autoSurfInfo.OddsType == "Win" // If it's winner market
                        || autoSurfInfo.OddsType == "Threeway")
                    {
                        if (rows.Count > 1)
                        {
                            // When a debugger is attached, execution stops here whenever more than
                            // one candidate row exists.
                            if (System.Diagnostics.Debugger.IsAttached)
                            {
                                System.Diagnostics.Debugger.Break();
                            }
                            // Overtime Rows because 188bet has those
                            if (autoSurfInfo.Sport == SportEnum.IceHockey
                                && autoSurfInfo.GameLengthRule == "OvertimeIncluded")
                                matchRow = rows[1]; 
                        }
                        else 
                            matchRow = rows[0]; 
                    }
                    else if (autoSurfInfo.OddsType == "AsianHandicap"
                        || autoSurfInfo.OddsType == "OverUnder")
                    {
                        // For handicap and over/under markets, the normalised handicap is rendered
                        // in the site's own text, and the first row with a span of exactly that
                        // text is chosen. For over/under, Home means over ("o") and anything else
                        // means under ("u").
                        decimal hcp = autoSurfInfo.ParticipantHandicapNorm;
                        string prefix = "";
                        if (autoSurfInfo.OddsType == "OverUnder")
                        {
                            if (autoSurfInfo.Outcome == OutcomeEnum.Home)
                            {
                                prefix = "o";
                            }
                            else
                            {
                                prefix = "u";
                            }
                        }

                        string hcpString = ConvertDecimalHcp(hcp, prefix);
                        foreach (GeckoElement row in rows)
                        {
                            GeckoElementRbCollection spans = row.GetElementCollectionByTagName("span");
                            if (spans.GetElementsByExactText(hcpString).Count > 0)
                            {
                                matchRow = row;
                                break;
                            }
                        }
                    }

                }



                if (matchRow == null)
                    return AutoSurfResult.Failed;

                // Drops the first character of the row id to get the match id. The home and away
                // team cells are then found as "ht" and "at" plus that id, and their titles are
                // read.
                string matchId = matchRow.Id.Substring(1);
                string homeTeam = ((GeckoDomDocument)browser.Document).GetElementById("ht" + matchId).GetAttribute("title");
                string awayTeam = ((GeckoDomDocument)browser.Document).GetElementById("at" + matchId).GetAttribute("title");

                // Main check to make sure we are on the correct event
                if ((homeTeam == participant && awayTeam == opponent)
                || (awayTeam == participant && homeTeam == opponent))
                {
                    // Over/under cells are titled "Over" or "Under"; other markets use the Outcome
                    // enum's name as the link title.
                    string outcomeString = autoSurfInfo.OddsType == "OverUnder" ? (autoSurfInfo.Outcome == OutcomeEnum.Home ? "Over" : "Under") : autoSurfInfo.Outcome.ToString();
                    List<GeckoElement> aElements = matchRow.GetElementCollectionByTagName("a").GetElementsByAttribute("title", outcomeString);
                    GeckoElement outcomeCell = aElements[aElements.Count - 1]; // take the last element on the list because it was the best compatible format
                    string oddsCellId = outcomeCell.Id;
                    string oddsString = outcomeCell.TextContent;
                    string hcpString = "0";
                    if (autoSurfInfo.OddsType == "AsianHandicap" || autoSurfInfo.OddsType == "OverUnder")
                    {
                        // The handicap span's id is "h" plus the odds cell id without its first
                        // character, and the line is read from its "hdp" attribute. For winner
                        // markets hcpString stays "0".
                        GeckoElement hcpElement = outcomeCell.Parent
                            .GetElementCollectionByTagName("span").GetElementById("h" + oddsCellId.Substring(1));
                        hcpString = hcpElement.GetAttribute("hdp");
                    }

                    decimal odds;
                    // Unparseable odds text fails the step after logging the raw text.
                    if (OddsUtil.TryParseToEU(oddsString, out odds) == false)
                    {
                        AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, string.Format("Failed to parse {0} to decimal odds", oddsString));

                        return AutoSurfResult.Failed;
                    }

                    OddsComparisonEnum comparison = AutoSurfBookmaker.VerifyOdds(odds, autoSurfInfo);
                    // Comparison values from Moderate upward count as significant. That flag both
                    // colours the row and gates the click.
                    bool significantChange = (int)comparison >= (int)OddsComparisonEnum.Moderate;
                    autoSurfInfo.AutoSurfBookmaker.HighlightOddsRow(browser, autoSurfInfo, significantChange);

                    if (significantChange)
                    {
                        // Parse and verify hcp
                        decimal hcp = ConvertFractionalHcp(hcpString);
                        // A handicap mismatch is only logged. VerifyLimit alone decides whether
                        // the outcome is clicked.
                        if (hcp != autoSurfInfo.ParticipantHandicapNorm)
                        {
                            AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, string.Format("Handicap or OU limit '{0}' differs from '{1}'", hcp, autoSurfInfo.ParticipantHandicapNorm));
                            AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, string.Format("Parsed from '{0}' and '{1}' respectively", hcpString, autoSurfInfo.ParticipantHandicap));
                        }

                        bool limitOk = AutoSurfBookmaker.VerifyLimit(hcp, autoSurfInfo);

                        // Final step: Select outcome
                        if (limitOk)
                        {
                            string selector = '#' + oddsCellId;
                            string Code = JQuery.GetCode(selector, "click()");
                            // The library's shortcut is swapped for "$" so the page's own jQuery
                            // runs the click.
                            Code = Code.Replace(JQuery.Shortcut, "$");
                            browser.Navigate(Code);
                        }
                    }
                    // Success is returned whenever the teams match, whether or not the odds or
                    // limit checks let the click happen.
                    return AutoSurfResult.Success;
                }
                else
                    return AutoSurfResult.Failed;
            }

            public override ValnoLor.Common.AutoSurfType UserRetryStep
            {
                get { return ValnoLor.Common.AutoSurfType.Odds; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }

            /// <summary>
            /// Builds the text the site shows for a line. Asian handicap gets a sign; over/under
            /// gets the o/u prefix and no sign. Quarter lines are split into two halves. For
            /// example, -1.75 gives "-1.5/2", over 0.25 gives "o0/0.5", and 2.5 gives "2.5"; whole
            /// numbers print with no decimal.
            /// </summary>
            private string ConvertDecimalHcp(decimal hcp, string prefix)
            {
                string sFixed = hcp < 0 ? "-" : hcp > 0 ? "+" : "";
                if (prefix != "")
                {
                    sFixed = "";
                }
                hcp = Absolute(hcp);
                decimal hcpInteger = decimal.Truncate(hcp);
                string sNotation = "";
                if(hcp - hcpInteger == 0.25m) // Has 25 fraction
                {
                    sNotation = hcpInteger + "/" + hcpInteger + ".5";
                }
                else if(hcp - hcpInteger == 0.75m) // 75 fraction
                {
                    sNotation = hcpInteger + ".5/" + (hcpInteger + 1);
                }
                else
                {
                    sNotation = hcp.ToString("0.#", CultureInfo.InvariantCulture);
                }

                return prefix + sFixed + sNotation;
            }

            private decimal ConvertFractionalHcp(string hcpString)
            {
                // Split lines are read from the part before the slash, then moved a quarter away
                // from zero when the text contains a minus anywhere. For example, "-1.5/2" gives
                // -1.75 and "0/0.5" gives 0.25.
                if (hcpString.Contains("/"))
                {
                    // decimal.Parse uses the invariant culture, so a decimal point in the text
                    // is read the same under any regional settings.
                    decimal retval = decimal.Parse(hcpString.Substring(0, hcpString.IndexOf('/')), CultureInfo.InvariantCulture);
                    if(hcpString.Contains("-"))
                    {
                        retval -= 0.25m;
                    }
                    else
                    {
                        retval += 0.25m;
                    }
                    return retval;
                }
                else
                {
                    // Plain lines are parsed as they are, so "2.5" gives 2.5. Text that is not a
                    // number throws, and the exception is not caught in this step's Run.
                    return decimal.Parse(hcpString, CultureInfo.InvariantCulture);
                }
            }

            private decimal Absolute(decimal d)
            {
                if(d < 0)
                {
                    return decimal.Negate(d);
                }

                return d;
            }
        }
    }
}
