/*
 * Turns the rows of a DataTable into a MatchContainer keyed by bookmaker match id, with each row
 * becoming one match that holds up to six odds: back and lay for up to three outcomes. The public
 * Convert passes each row to the private Convert, which reads the match columns and then calls
 * GetOdds. GetOdds builds a template of the columns shared by every outcome, and GetOdd picks each
 * outcome's own columns through the static ColumnNames map. AssignWebRequestId and CustomData are
 * then stamped onto every odds, and the participants and bookmaker are read from the first odds. A
 * row that throws is skipped and never stops the rest.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;

namespace ValnoLor.LightWeightModel.Utils
{
    public static class DataTableToMatchContainer
    {
        public static MatchContainer Convert(DataTable table, IBookmakerEnumParser bookieEnumParser, Dictionary<int, WebRequestInfo> webRequestMapping, Action<string> logError = null)
        {
            // Caps how many failures are logged; it only moves when a logger was given, because of
            // the short-circuit below.
            int errorCount = 0;

            var matchContainer = new MatchContainer(MatchContainerKey.BookmakerMatchId);
            ServerMatchEntityLight match;
            // Rows are converted one at a time, so a bad row loses only its own match.
            foreach (DataRow row in table.Rows)
            {
                try
                {
                    match = Convert(row, bookieEnumParser, webRequestMapping);
                    matchContainer.Add(match);
                }
                catch (Exception ex)
                {
                    // Post-increment means the first five failures see 0 to 4 and are logged; the
                    // sixth and later ones are dropped without a log.
                    if (logError != null && errorCount++ < 5)
                    {
                        logError(string.Format("Failed to convert DataRow. Exception follows: " + ex));
                    }
                }
            }

            return matchContainer;
        }

        /// <summary>
        /// The order matters: odds must exist before the web request id and CustomData can be
        /// copied onto them, and the participants and bookmaker come from the first odds. A row
        /// must therefore yield at least one odds, or ElementAt(0) throws and the outer Convert
        /// drops the row.
        /// </summary>
        private static ServerMatchEntityLight Convert(DataRow row, IBookmakerEnumParser bookieEnumParser, Dictionary<int, WebRequestInfo> webRequestMapping)
        {
            var match = new ServerMatchEntityLight();

            match.Sport = row.Field<string>("Sport");
            // Field<int> and Field<DateTime> throw on a DBNull cell, which also drops the row.
            match.EventID = row.Field<int>("EventID");
            match.EventIdBookie = row.Field<int>("EventIDBookie1");
            match.EventName = row.Field<string>("EventName");
            match.EventNameBookie = row.Field<string>("EventNameBookie1");
            match.BookmakerMatchId = row.Field<string>("BookieMatchIdStr");
            match.LastBetDate = row.Field<DateTime>("LastBetDate");
            match.Created = row.Field<DateTime>("Created");
            // No update column is read, so Updated starts out equal to Created.
            match.Updated = match.Created;
            match.CustomData = row.Field<string>("CustomData");

            var odds = GetOdds(row);

            // We must get WebRequestId in a different way in each version of DataRow. 
            AssignWebRequestId(row, odds, webRequestMapping);

            // A null or empty CustomData leaves the odds' CloneInfo and CustomData as their
            // constructors set them.
            if (!string.IsNullOrEmpty(match.CustomData))
            {
                odds.ForEach(o => o.CloneInfo = o.CustomData = match.CustomData);
            }

            match.Odds.AddRange(odds);

            // Outcome is stored as the enum name, the same form GetOutcome gives the odds, so
            // participants and odds use matching outcome strings.
            match.Participants.Add(new ServerParticipantEntityLight() { Sport = match.Sport, Name = match.Odds.ElementAt(0).Participant1Original, Outcome = OutcomeEnum.Participant1.ToString() });
            match.Participants.Add(new ServerParticipantEntityLight() { Sport = match.Sport, Name = match.Odds.ElementAt(0).Participant2Original, Outcome = OutcomeEnum.Participant2.ToString() });
            match.Bookmaker = match.Odds.ElementAt(0).Bookmaker;

            return match;
        }

        /// <summary>
        /// Handles two row shapes. With a mapping, the WebRequestId column holds an int key that is
        /// looked up. Without one, the column already holds the string id and is copied to every
        /// odds as it is.
        /// </summary>
        private static void AssignWebRequestId(DataRow row, List<ServerOddsEntityLight> odds, Dictionary<int, WebRequestInfo> webRequestMapping)
        {
            if (webRequestMapping != null)
            {
                // For example, a cell of 17 with mapping[17] present gives every odds that entry's
                // WebRequestId cast to string.
                int webRequestId = row.Field<int>("WebRequestId");

                // We may have ended up in a situation where a site is not yet known from webRequestMapping since the cache is refreshed after an interval. 
                // In that case the WebRequestId is left blank.
                if(webRequestMapping.ContainsKey(webRequestId))
                    odds.ForEach(o => o.WebRequestId = (string)webRequestMapping[webRequestId].WebRequestId);
            }
            else
            {
                // A DBNull here gives null to every odds, because Field<string> maps DBNull to
                // null.
                string webRequestId = row.Field<string>("WebRequestId");
                odds.ForEach(o => o.WebRequestId = webRequestId);
            }
        }

        /// <summary>
        /// The loop tries back and then lay for each index, so the order is Back1, Lay1, Back2,
        /// Lay2, Back3, Lay3, with any missing ones left out. At most six odds come back, and the
        /// list may be empty.
        /// </summary>
        private static List<ServerOddsEntityLight> GetOdds(DataRow row)
        {

            List<ServerOddsEntityLight> odds = new List<ServerOddsEntityLight>();

            // Holds the values that are the same for every outcome. GetOdd passes it to the copy
            // constructor and then sets only the per-outcome fields.
            ServerOddsEntityLight template = new ServerOddsEntityLight();
            template.Bookmaker = row.Field<string>("Bookie1");
            template.Sport = row.Field<string>("Sport");
            template.EventNameOriginal = row.Field<string>("EventNameBookie1");
            template.Participant1Original = row.Field<string>("Participant1OriginalBookie1");
            template.Participant2Original = row.Field<string>("Participant2OriginalBookie1");
            template.Participant1Info = row.Field<string>("Participant1InfoBookie1");
            template.Participant2Info = row.Field<string>("Participant2InfoBookie1");
            template.LastBetDate = row.Field<DateTime>("LastBetDate");
            template.OddsType = row.Field<string>("OddsTypeBookie1");
            template.GameLengthRule = row.Field<string>("GameLengthRuleBookie1");
            template.GameCountRule = row.Field<string>("GameCountRuleBookie1");
            template.GameInterruptionRule = row.Field<string>("GameInterruptionRuleBookie1");
            template.Url = row.Field<string>("URLBookie1");

            // Indices 0, 1 and 2 match the three per-outcome column sets in ColumnNames and the
            // three cases of GetOutcome.
            for (int i = 0; i < 3; i++)
            {
                ServerOddsEntityLight odd = GetOdd(row, template, i, false);
                if (odd != null)
                {
                    odds.Add(odd);
                }

                odd = GetOdd(row, template, i, true);
                if (odd != null)
                {
                    odds.Add(odd);
                }
            }
            return odds;
        }

        /// <summary>
        /// Keyed by lay flag, then outcome index, then a logical name (the outcome-1 back column
        /// name) that maps to the real column for that side and outcome. Index 1 switches to
        /// Participant2 handicap columns and the UnderLimitBookie1 text, and keeps the shared
        /// OverUnderLimit1. Lay maps change only the odds, info and limit columns; handicap and
        /// over/under columns are shared with back. The index-2 maps have no OverUnderLimit1 or
        /// OverLimitBookie1 key, so looking either one up for index 2 throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<bool, Dictionary<int, Dictionary<string, string>>> ColumnNames = new Dictionary<bool, Dictionary<int, Dictionary<string, string>>>()
        {
                { 
                    // Back columns
                    false,  
                    new Dictionary<int, Dictionary<string, string>>()
                    { 
                        {  
                            0, 
                            new Dictionary<string, string>()
                            {
                                { "Odds1Bookie1", "Odds1Bookie1" },
                                { "Odds1Bookie1Info", "Odds1Bookie1Info" },
                                { "Odds1Bookie1Limit", "Odds1Bookie1Limit" },
                                { "Participant1HcpDecBookie1", "Participant1HcpDecBookie1"},
                                { "Participant1HandicapBookie1", "Participant1HandicapBookie1"},
                                { "OverUnderLimit1", "OverUnderLimit1"},
                                { "OverLimitBookie1", "OverLimitBookie1"}
                            }
                        }, 
                        {  
                            1, 
                            new Dictionary<string, string>() 
                            { 
                                { "Odds1Bookie1", "Odds2Bookie1" },
                                { "Odds1Bookie1Info", "Odds2Bookie1Info"},
                                { "Odds1Bookie1Limit", "Odds2Bookie1Limit"},
                                { "Participant1HcpDecBookie1", "Participant2HcpDecBookie1"},
                                { "Participant1HandicapBookie1", "Participant2HandicapBookie1"},
                                { "OverUnderLimit1", "OverUnderLimit1"},
                                { "OverLimitBookie1", "UnderLimitBookie1"}
                            }
                        }, 
                        {  
                            2, 
                            new Dictionary<string, string>()
                            { 
                                { "Odds1Bookie1", "Odds3Bookie1" },
                                { "Odds1Bookie1Info", "Odds3Bookie1Info"},
                                { "Odds1Bookie1Limit", "Odds3Bookie1Limit" },
                                { "Participant1HcpDecBookie1", "Participant1HcpDecBookie1"},
                                { "Participant1HandicapBookie1", "Participant1HandicapBookie1"},
                            }
                        }
                    }
                }, 
                {  
                    // Lay columns
                    true,  
                    new Dictionary<int, Dictionary<string, string>>()
                    { 
                        {  
                            0, 
                            new Dictionary<string, string>()
                            {
                                { "Odds1Bookie1", "LayOdds1Bookie1" },
                                { "Odds1Bookie1Info", "LayOdds1Bookie1Info" },
                                { "Odds1Bookie1Limit", "LayOdds1Bookie1Limit" },
                                { "Participant1HcpDecBookie1", "Participant1HcpDecBookie1"},
                                { "Participant1HandicapBookie1", "Participant1HandicapBookie1"},
                                { "OverUnderLimit1", "OverUnderLimit1"},
                                { "OverLimitBookie1", "OverLimitBookie1"}
                            }
                        }, 
                        {  
                            1, 
                            new Dictionary<string, string>() 
                            { 
                                { "Odds1Bookie1", "LayOdds2Bookie1" },
                                { "Odds1Bookie1Info", "LayOdds2Bookie1Info"},
                                { "Odds1Bookie1Limit", "LayOdds2Bookie1Limit"},
                                { "Participant1HcpDecBookie1", "Participant2HcpDecBookie1"},
                                { "Participant1HandicapBookie1", "Participant2HandicapBookie1"},
                                { "OverUnderLimit1", "OverUnderLimit1"},
                                { "OverLimitBookie1", "UnderLimitBookie1"}
                            }
                        }, 
                        {  
                            2, 
                            new Dictionary<string, string>()
                            { 
                                { "Odds1Bookie1", "LayOdds3Bookie1" },
                                { "Odds1Bookie1Info", "LayOdds3Bookie1Info"},
                                { "Odds1Bookie1Limit", "LayOdds3Bookie1Limit" },
                                { "Participant1HcpDecBookie1", "Participant1HcpDecBookie1"},
                                { "Participant1HandicapBookie1", "Participant1HandicapBookie1"},
                            }
                        }
                    }
                }
        };


        /// <summary>
        /// For example, index 1 gives "Under" for "OverUnder" and "Participant2" otherwise, and
        /// index 2 gives "None" or "Draw". Any index outside 0 to 2 throws.
        /// </summary>
        private static string GetOutcome(int index, string oddsType)
        {
            switch (index)
            {
                case 0:
                    return (oddsType == "OverUnder" ? OutcomeEnum.Over : OutcomeEnum.Participant1).ToString();
                case 1:
                    return (oddsType == "OverUnder" ? OutcomeEnum.Under : OutcomeEnum.Participant2).ToString();
                case 2:
                    return (oddsType == "OverUnder" ? OutcomeEnum.None : OutcomeEnum.Draw).ToString();
            }
            throw new ArgumentOutOfRangeException("index");
        }

        /// <summary>
        /// Returns null when the outcome should be left out: the third outcome for a type without
        /// three outcomes, or an empty odds cell.
        /// </summary>
        private static ServerOddsEntityLight GetOdd(DataRow row, ServerOddsEntityLight template, int index, bool lay)
        {
            if (!OddsType.HasThreeOutcomes(template.OddsType) && index == 2)
            {
                return null; // only two-way odds, skip X
            }

            // The raw cell is checked first because Field<decimal> throws on DBNull, while an
            // empty odds cell should only skip this outcome.
            var value = row[ColumnNames[lay][index]["Odds1Bookie1"]];
            if (value == DBNull.Value)
            {
                return null;
            }
            var odd = new ServerOddsEntityLight(template);
            // One method serves both sides, and the flag picks both the column set and this Back
            // value.
            odd.Back = !lay;
            odd.Odds = row.Field<decimal>(ColumnNames[lay][index]["Odds1Bookie1"]);
            odd.OddsInfo = row.Field<string>(ColumnNames[lay][index]["Odds1Bookie1Info"]);
            // Reading through ToString and TryParse accepts any cell type. Text that does not
            // parse under the current culture leaves MarketDepth unset and does not throw.
            if (row[ColumnNames[lay][index]["Odds1Bookie1Limit"]] != DBNull.Value)
            {
                decimal marketDepth;
                if (decimal.TryParse(row[ColumnNames[lay][index]["Odds1Bookie1Limit"]].ToString(), out marketDepth))
                    odd.MarketDepth = marketDepth;
            }
            // Uses the OddsType copied from the template, so every outcome of a row is named by
            // the same type.
            odd.Outcome = GetOutcome(index, odd.OddsType);

            // Types without a limit keep Limit1 and Limit1Original as the copy constructor left
            // them.
            if (OddsType.HasLimit(odd.OddsType))
            {
                if (OddsType.IsHandicap(odd.OddsType))
                {
                    // For some odds types there's no column with handicap for each outcome. 
                    // That's ok since the handicap goes with the first participant. 
                    // The Over/Under sign is the same too, i.e. negative 1 is negative 1. 
                    if (odd.OddsType == "EuropeanHandicap" && index > 0)
                    {
                        // Both later outcomes read the outcome-0 columns. For example, a
                        // participant-1 handicap of 1.5 gives Limit1 -1.5 for index 1 and stays
                        // 1.5 for index 2 (the draw). A null handicap stays null after the
                        // negation.
                        odd.Limit1 = (decimal?)row.Field<decimal?>(ColumnNames[lay][0]["Participant1HcpDecBookie1"]);
                        // The original text is not negated, so it may differ in sign from Limit1
                        // for index 1.
                        odd.Limit1Original = row.Field<string>(ColumnNames[lay][0]["Participant1HandicapBookie1"]);
                        if (index == 1)
                        {
                            odd.Limit1 = odd.Limit1 * -1;
                        }
                    }
                    else
                    {
                        // Other handicap types use each outcome's own columns; index 1 reads the
                        // Participant2 handicap columns.
                        odd.Limit1 = (decimal?)row.Field<decimal?>(ColumnNames[lay][index]["Participant1HcpDecBookie1"]);
                        odd.Limit1Original = row.Field<string>(ColumnNames[lay][index]["Participant1HandicapBookie1"]);
                    }
                }
                else
                {
                    // Both over and under read the same OverUnderLimit1 number, and only the
                    // original text comes from the side's own column.
                    odd.Limit1 = (decimal?)row.Field<decimal?>(ColumnNames[lay][index]["OverUnderLimit1"]);
                    odd.Limit1Original = row.Field<string>(ColumnNames[lay][index]["OverLimitBookie1"]);
                }
            }
            return odd;
        }

    }
}
