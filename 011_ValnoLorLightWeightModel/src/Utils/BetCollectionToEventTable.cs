/*
 * Turns light-weight bet entities, each holding up to three outcome lists of odds, into rows of
 * the wide EventTable schema. The static constructor resolves every needed column position once,
 * including a per-field lookup that maps an odds field and its outcome slot (and, for limits, its
 * outcome) to a column. Convert then walks each bet's odds by position, fills a flat object array
 * through those lookups, and loads it into a table of one row per bet plus a table of every odds
 * row. GetEventName and GetParticipant2 supply derived cells, and ModifyArbRow rewrites the
 * per-bookie columns of an existing row using fixed positions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.Schema;
using ValnoLor.Common;
using ValnoLor.Common.Properties;

namespace ValnoLor.LightWeightModel.Utils
{
    public static class BetCollectionToEventTable
    {
        /// <summary>
        /// Odds field names mapped to column-name formats whose {0} is the 1-based outcome slot,
        /// for example "Bookmaker" in slot 0 becomes "Bookie1"; three entries have no placeholder,
        /// so all three slots resolve to the same column.
        /// </summary>
        private static readonly Dictionary<string, string> nameMapping;
        /// <summary>
        /// Indexed by an odds field's Index; built in the static constructor and read only by
        /// Convert to place each odds value.
        /// </summary>
        private static readonly ColumnIndexHelper[] fieldIndexToColumnIndex;
        /// <summary>
        /// Outcome name to numeric-limit column format; Home and Draw share the Participant1
        /// columns, and Over and Under share OverUnderLimit.
        /// </summary>
        private static readonly Dictionary<string, string> limitMapping;
        /// <summary>
        /// Outcome name to text-limit column format, used for the Limit1Original field; unlike
        /// limitMapping, Over and Under get separate columns here.
        /// </summary>
        private static readonly Dictionary<string, string> limitStringMapping;
        private static readonly int ColumnIndex_MatchId;
        private static readonly int ColumnIndex_ArbId;
        private static readonly int ColumnIndex_Sport;
        private static readonly int ColumnIndex_EventName;
        private static readonly int ColumnIndex_EventID;
        private static readonly int ColumnIndex_EventIDBookie;
        private static readonly int ColumnIndex_EventTier;
        private static readonly int ColumnIndex_Participant1;
        private static readonly int ColumnIndex_Participant2;
        private static readonly int ColumnIndex_OddsType;
        private static readonly int ColumnIndex_BetType;
        private static readonly int ColumnIndex_Arb;
        private static readonly int ColumnIndex_Stake;
        private static readonly int ColumnIndex_RetentionRate;
        private static readonly int ColumnIndex_Created;
        private static readonly int ColumnIndex_Updated;
        private static readonly int ColumnIndex_ArbReliability;
        private static readonly int ColumnIndex_ArbReliabilityDescription;
        private static readonly int ColumnIndex_LastBetDate;
        private static readonly int ColumnIndex_OddsTypeDescription;
        private static readonly int ColumnIndex_Warning;
        /// <summary>
        /// Only its ItemArray length is used, so columnCount always matches the EventTable schema
        /// width.
        /// </summary>
        private static readonly DataRow templateRow;
        private static readonly int columnCount;
        /// <summary>
        /// Default preference order for choosing the event name, used when a caller gives no list
        /// or an empty one.
        /// </summary>
        private static List<string> _preferredBookmakerNames;

        static BetCollectionToEventTable()
        {
            nameMapping = new Dictionary<string, string>
                              {
                                  {"OddsID","OddsId{0}"},
                                  {"Odds","ArbOdds{0}"},
                                  {"OddsForCalculation","ArbOddsForCalculation{0}"},
                                  {"EventNameOriginal","EventNameBookie{0}"},
                                  {"OddsType","OddsTypeBookie{0}"},
                                  {"Bookmaker","Bookie{0}"},
                                  {"Back","BackBookie{0}"},
                                  {"MarketType","OddsType"},
                                  {"CalculationGroup","OddsTypeDescription"},
                                  {"ArbType","BetType"},
                                  {"OddsInfo","ArbOddsInfo{0}"},
                                  {"MarketDepth","ArbOddsMarketDepth{0}"},
                                  {"Url","URLBookie{0}"},
                                  {"GameLengthRule","GameLengthRuleBookie{0}"},
                                  {"GameInterruptionRule","GameInterruptionRuleBookie{0}"},
                                  {"Participant1Original","Participant1OriginalBookie{0}"},
                                  {"Participant2Original","Participant2OriginalBookie{0}"},
                                  {"LastBetDate","LastBetDateBookie{0}"},
                                  {"Outcome","BetSideBookie{0}"},
                              };

            limitMapping = new Dictionary<string, string>
                               {
                                   {"Home","Participant1HcpDecBookie{0}"},
                                   {"Draw","Participant1HcpDecBookie{0}"},
                                   {"Away","Participant2HcpDecBookie{0}"},
                                   {"Over","OverUnderLimit{0}"},
                                   {"Under","OverUnderLimit{0}"},
                               };

            limitStringMapping = new Dictionary<string, string>
                                     {
                                         {"Home","Participant1HandicapBookie{0}"},
                                         {"Draw","Participant1HandicapBookie{0}"},
                                         {"Away","Participant2HandicapBookie{0}"},
                                         {"Over","OverLimitBookie{0}"},
                                         {"Under","UnderLimitBookie{0}"},
                                     };

            // Every array passed to LoadDataRow is sized from this count, so a schema change
            // resizes rows automatically.
            templateRow = new EventTable().NewRow();
            columnCount = templateRow.ItemArray.Length;

            _preferredBookmakerNames = new List<string>() { BookmakerEnum.bet365.ToString(), BookmakerEnum.Pinnacle.ToString(), BookmakerEnum.BetFair.ToString() };
            var table = new EventTable();
            // DataColumnCollection.IndexOf returns -1 for a name it cannot find, and a -1 here
            // makes the matching write in Convert throw, so each of these names must exist in
            // EventTable.
            ColumnIndex_MatchId = table.Columns.IndexOf("MatchId");
            ColumnIndex_ArbId = table.Columns.IndexOf("ArbId");
            ColumnIndex_Sport = table.Columns.IndexOf("Sport");
            ColumnIndex_EventName = table.Columns.IndexOf("EventName");
            ColumnIndex_EventID = table.Columns.IndexOf("EventID");
            ColumnIndex_EventIDBookie = table.Columns.IndexOf("EventIDBookie1");
            ColumnIndex_EventTier = table.Columns.IndexOf("EventTier");
            ColumnIndex_Participant1 = table.Columns.IndexOf("Participant1");
            ColumnIndex_Participant2 = table.Columns.IndexOf("Participant2");
            ColumnIndex_OddsType = table.Columns.IndexOf("OddsType");
            ColumnIndex_BetType = table.Columns.IndexOf("BetType");
            ColumnIndex_Arb = table.Columns.IndexOf("Arb");
            ColumnIndex_Stake = table.Columns.IndexOf("BetPercentBookie1");
            ColumnIndex_RetentionRate = table.Columns.IndexOf("RetentionRate");
            ColumnIndex_Created = table.Columns.IndexOf("Created");
            ColumnIndex_Updated = table.Columns.IndexOf("Updated");
            ColumnIndex_ArbReliability = table.Columns.IndexOf("ArbReliability");
            ColumnIndex_ArbReliabilityDescription = table.Columns.IndexOf("ArbReliabilityDescription");
            ColumnIndex_LastBetDate = table.Columns.IndexOf("LastBetDate");
            ColumnIndex_OddsTypeDescription = table.Columns.IndexOf("OddsTypeDescription");
            ColumnIndex_Warning = table.Columns.IndexOf("Warning");

            // Sized by the number of static odds fields; the code requires every field.Index to be
            // below that count.
            fieldIndexToColumnIndex = new ColumnIndexHelper[EntityLightBase<OddsEntityLight>.StaticFields.Count];
            //precalculate lookup table
            foreach (var field in EntityLightBase<OddsEntityLight>.StaticFields)
            {
                string nameFormat;
                // Fields found in nameMapping get one column per outcome slot, so a bet can carry
                // at most three outcomes before Convert indexes past these arrays.
                if (nameMapping.TryGetValue(field.Name, out nameFormat))
                {
                    fieldIndexToColumnIndex[field.Index].Indices = new int[3];
                    for (int i = 0; i < 3; i++)
                    {
                        string name = String.Format(nameFormat, i + 1);
                        fieldIndexToColumnIndex[field.Index].Indices[i] = table.Columns.IndexOf(name);
                    }
                    continue;
                }

                // The numeric limit needs a column per outcome as well as per slot, because the
                // target column depends on whether the odds are Home, Draw, Away, Over or Under.
                if (field.Name == "Limit1")
                {
                    fieldIndexToColumnIndex[field.Index].IndicesForOutcome = new Dictionary<OutcomeEnum, int[]>(5);
                    foreach (OutcomeEnum outcome in new[] { OutcomeEnum.Home, OutcomeEnum.Draw, OutcomeEnum.Away, OutcomeEnum.Over, OutcomeEnum.Under })
                    {
                        nameFormat = limitMapping[outcome.ToString()];
                        fieldIndexToColumnIndex[field.Index].IndicesForOutcome.Add(outcome, new int[3]);

                        for (int i = 0; i < 3; i++)
                        {
                            string name = String.Format(nameFormat, i + 1);
                            fieldIndexToColumnIndex[field.Index].IndicesForOutcome[outcome][i] = table.Columns.IndexOf(name);
                        }
                    }

                    continue;
                }

                // Same layout as Limit1 but built from limitStringMapping; any field matching none
                // of the three branches keeps both lookup arrays null and Convert skips it.
                if (field.Name == "Limit1Original")
                {
                    fieldIndexToColumnIndex[field.Index].IndicesForOutcome = new Dictionary<OutcomeEnum, int[]>(5);
                    foreach (OutcomeEnum outcome in new[] { OutcomeEnum.Home, OutcomeEnum.Draw, OutcomeEnum.Away, OutcomeEnum.Over, OutcomeEnum.Under })
                    {
                        nameFormat = limitStringMapping[outcome.ToString()];
                        fieldIndexToColumnIndex[field.Index].IndicesForOutcome.Add(outcome, new int[3]);

                        for (int i = 0; i < 3; i++)
                        {
                            string name = String.Format(nameFormat, i + 1);
                            fieldIndexToColumnIndex[field.Index].IndicesForOutcome[outcome][i] = table.Columns.IndexOf(name);
                        }
                    }

                    continue;
                }
            }
        }

        /// <summary>
        /// Diagnostic helper: prints the resolved index of every composed column name and of the
        /// fixed top-level names, showing -1 for any name the schema lacks; its last line prints
        /// the numeric code of the first character of "Home".
        /// </summary>
        public static void test()
        {
            var r = templateRow;

            var et = new EventTable();
            var list = new List<string>();


            foreach (string format in nameMapping.Values.Concat(limitMapping.Values).Concat(limitStringMapping.Values))
            {

                for (int i = 1; i < 4; i++)
                {
                    string name = String.Format(format, i);
                    list.Add(name);
                }
            }

            list.Add("MatchId");
            list.Add("ArbId");
            list.Add("Sport");
            list.Add("EventName");
            list.Add("Participant1");
            list.Add("Participant2");
            list.Add("OddsType");
            list.Add("BetType");
            list.Add("Arb");
            list.Add("Created");
            list.Add("Updated");
            list.Add("ArbReliability");
            list.Add("ArbReliabilityDescription");
            list.Add("LastBetDate");
            list.Add("OddsTypeDescription");



            foreach (string name in list)
            {
                Console.WriteLine("Column {0} has index {1}", name, et.Columns.IndexOf(name));
            }

            Console.WriteLine((int)"Home"[0]);
        }

        /// <summary>
        /// For each field, at most one of the two arrays is set by the static constructor; both
        /// stay null for fields with no column.
        /// </summary>
        private struct ColumnIndexHelper
        {
            /// <summary>
            /// used for outcome independent fields (like odds and bookmaker)
            /// </summary>
            public int[] Indices;
            /// <summary>
            /// used for the limit
            /// </summary>
            public Dictionary<OutcomeEnum, int[]> IndicesForOutcome;
        }

        /// <summary>
        /// Uses the default bookmaker preference list for event-name selection.
        /// </summary>
        public static Tuple<EventTable, EventTable> Convert(IEnumerable<IBetEntityLight> sourceValuebets)
        {
            return Convert(sourceValuebets, _preferredBookmakerNames);
        }

        /// <summary>
        /// Returns Item1, a table with one row per bet built from each outcome's first odds, and
        /// Item2, a table holding the per-position odds rows that pass the bookie-column check
        /// below.
        /// </summary>
        public static Tuple<EventTable, EventTable> Convert(IEnumerable<IBetEntityLight> sourceValuebets, List<string> preferredBookmakerNames)
        {
            if (preferredBookmakerNames == null || preferredBookmakerNames.Count == 0)
                preferredBookmakerNames = _preferredBookmakerNames;

            EventTable ValueBets = new EventTable("Arbs");
            EventTable OtherOdds = new EventTable("OtherOdds");
            // BeginLoadData suspends notifications, index maintenance and constraints during the
            // bulk load; EndLoadData at the end restores them.
            ValueBets.BeginLoadData();
            OtherOdds.BeginLoadData();

            int arbIndex, oddIndex;
            object[] rowFields;
            object Temp;
            OutcomeEnum TempOutcome;
            decimal? NewLimit;
            int MaxOdds;
            foreach (var arb in sourceValuebets)
            {
                // Each bet yields as many rows as its longest outcome list: lists of sizes 2, 3
                // and 1 give rows 0, 1 and 2, and row 2 holds only the second outcome's third
                // odds. Enumerable.Max throws on an empty sequence, so every bet needs at least
                // one outcome list.
                MaxOdds = arb.Outcomes.Max(oddsList => oddsList.Count);

                for (oddIndex = 0; oddIndex < MaxOdds; ++oddIndex)//<- for every row in the EventTableType result
                {
                    // A new array per row is required because it is handed to LoadDataRow; cells
                    // never written stay null.
                    rowFields = new object[columnCount];

                    rowFields[ColumnIndex_MatchId] = arb.MatchID;
                    rowFields[ColumnIndex_ArbId] = arb.ID;
                    rowFields[ColumnIndex_Sport] = arb.Match.Sport;
                    rowFields[ColumnIndex_EventName] = GetEventName(arb, preferredBookmakerNames);
                    rowFields[ColumnIndex_EventID] = arb.Match.EventID;
                    rowFields[ColumnIndex_EventIDBookie] = arb.Match.EventIdBookie;
                    // A bet with no participants gets an empty string instead of a lookup of
                    // Participant1.
                    rowFields[ColumnIndex_Participant1] = arb.Match.Participants.Count > 0 ? arb.Match.Participant1.MasterName : string.Empty;
                    rowFields[ColumnIndex_Participant2] = GetParticipant2(arb);
                    rowFields[ColumnIndex_OddsType] = arb.MarketType;
                    rowFields[ColumnIndex_BetType] = arb.BetType;
                    rowFields[ColumnIndex_Arb] = arb.Value;
                    rowFields[ColumnIndex_Stake] = arb.SuggestedStake;
                    rowFields[ColumnIndex_RetentionRate] = arb.Value;
                    rowFields[ColumnIndex_Created] = arb.Created;
                    rowFields[ColumnIndex_Updated] = arb.Updated;
                    rowFields[ColumnIndex_ArbReliability] = arb.Reliability;
                    rowFields[ColumnIndex_ArbReliabilityDescription] = arb.ReliabilityDescription;
                    rowFields[ColumnIndex_LastBetDate] = arb.GetMedianLastBetDate();
                    rowFields[ColumnIndex_OddsTypeDescription] = arb.CalculationGroup;
                    rowFields[ColumnIndex_Warning] = arb.Warning;

                    // arbIndex is both the outcome position and the slot used to pick the "...1",
                    // "...2" or "...3" column.
                    for (arbIndex = 0; arbIndex < arb.Outcomes.Length; ++arbIndex)//<- for every outcome
                    {
                        // Shorter outcome lists have run out at this position, so their slot
                        // columns stay empty in this row.
                        if (oddIndex >= arb.Outcomes[arbIndex].Count) continue;
                        var odds = arb.Outcomes[arbIndex][oddIndex];
                        foreach (var field in odds.Fields)
                        {
                            var columnIndex = fieldIndexToColumnIndex[field.Index];

                            // Outcome-independent fields: the column depends only on the slot.
                            if (columnIndex.Indices != null)
                            {
                                int newColumnIndex = columnIndex.Indices[arbIndex];

                                // An odds value equal to OddsUtil.NA is stored as DBNull so the
                                // cell reads as missing instead of holding the NA value.
                                if (field.Name == "Odds" && (decimal)odds.GetField(field.Index) == OddsUtil.NA)
                                {
                                    rowFields[newColumnIndex] = DBNull.Value;
                                }
                                else if (field.Name == "Outcome")
                                {
                                    // The outcome text is parsed and stored in the form returned
                                    // by ToOldStyle, not as the raw string.
                                    var outcomesEnum = Outcomes.Parse(odds.Outcome);

                                    rowFields[newColumnIndex] = outcomesEnum.ToOldStyle();

                                }
                                else
                                {
                                    Temp = odds.GetField(field.Index);
                                    rowFields[newColumnIndex] = Temp ?? DBNull.Value;
                                }

                                continue;
                            }

                            // Only non-null limit fields are written; the remaining fields without
                            // an outcome lookup fall through with no effect.
                            if (odds.GetField(field.Index) != null)
                            {
                                switch (field.Name)
                                {
                                    case "Limit1":
                                        {
                                            // continue here and below moves on to the next field
                                            // of the same odds, not to the next outcome.
                                            NewLimit = odds.Limit1;
                                            if (NewLimit == null) continue;
                                            TempOutcome = Outcomes.Parse(odds.Outcome);
                                            int newColumnIndex = columnIndex.IndicesForOutcome[TempOutcome][arbIndex];
                                            rowFields[newColumnIndex] = odds.Limit1;

                                            // For Asian handicap and non-draw European handicap
                                            // the opposing side's column gets the negated line:
                                            // Limit1 of -0.5 on an outcome in slot 0 writes -0.5
                                            // to that outcome's slot-0 column and 0.5 to the
                                            // slot-0 column of the outcome returned by
                                            // Outcomes.Invert.
                                            if (odds.OddsType == "AsianHandicap" || (odds.OddsType == "EuropeanHandicap" && Outcomes.Parse(odds.Outcome) != OutcomeEnum.Draw))
                                            {
                                                var oppositeOutcome = Outcomes.Invert(TempOutcome);
                                                newColumnIndex = columnIndex.IndicesForOutcome[oppositeOutcome][arbIndex];
                                                rowFields[newColumnIndex] = -odds.Limit1;
                                            }

                                            continue;
                                        }

                                    case "Limit1Original":
                                        {
                                            if (odds.Limit1Original == null) continue;
                                            TempOutcome = Outcomes.Parse(odds.Outcome);
                                            int newColumnIndex = columnIndex.IndicesForOutcome[TempOutcome][arbIndex];
                                            rowFields[newColumnIndex] = odds.Limit1Original;

                                            // The text limit is copied unchanged to the opposite
                                            // outcome's column, since a string cannot be negated
                                            // the way Limit1 is.
                                            if (odds.OddsType == "AsianHandicap" || (odds.OddsType == "EuropeanHandicap" && Outcomes.Parse(odds.Outcome) != OutcomeEnum.Draw))
                                            {
                                                var oppositeOutcome = Outcomes.Invert(TempOutcome);
                                                newColumnIndex = columnIndex.IndicesForOutcome[oppositeOutcome][arbIndex];
                                                rowFields[newColumnIndex] = odds.Limit1Original;
                                            }
                                            continue;
                                        }
                                }
                            }
                        }
                    }
                    // Only the first position of each bet becomes its summary row in ValueBets.
                    if (oddIndex == 0)
                    {
                        // ValueBets gets its own copy, separate from the array that may also be
                        // passed to OtherOdds just below.
                        var yo = new object[rowFields.Length];
                        Array.Copy(rowFields, yo, rowFields.Length);

                        ValueBets.LoadDataRow(yo,false);
                    }

                    // The row goes into OtherOdds unless the cells at positions 61, 62 and 63 all
                    // hold DBNull.Value; cells left unassigned are null, which is not
                    // DBNull.Value.
                    if (rowFields[61] != DBNull.Value || rowFields[62] != DBNull.Value || rowFields[63] != DBNull.Value)
                    {
                        OtherOdds.LoadDataRow(rowFields, false);
                    }
                }
            }
            // LoadDataRow with false leaves rows in the Added state; AcceptChanges marks them
            // Unchanged before the tables are returned.
            ValueBets.AcceptChanges();
            OtherOdds.AcceptChanges();
            ValueBets.EndLoadData();
            OtherOdds.EndLoadData();
            return Tuple.Create(ValueBets, OtherOdds);
        }

        /// <summary>
        /// For the Exchanges sport the second participant is the first participant's name prefixed
        /// with the localized LAY text, or empty when that name is null.
        /// </summary>
        private static string GetParticipant2(IBetEntityLight arb)
        {
            if (arb.Match.Sport == SportEnum.Exchanges.ToString())
            {
                return arb.Match.Participant1.MasterName == null
                    ? string.Empty
                    : String.Format("{0} {1}", strings.LAY, arb.Match.Participant1.MasterName);
            }
            // Otherwise empty when the match has fewer than two participants.
            return arb.Match.Participants.Count > 1 ? arb.Match.Participant2.MasterName : string.Empty;
        }

        /// <summary>
        /// Calls ToString on the result, so it throws NullReferenceException when no event name is
        /// found, for example when the bet has no odds.
        /// </summary>
        public static string GetEventName(IBetEntityLight arb)
        {
            return GetEventName(arb, _preferredBookmakerNames).ToString();
        }

        /// <summary>
        /// Returns object so the value can go straight into a row array; the result may be null.
        /// </summary>
        private static object GetEventName(IBetEntityLight arb, List<string> preferredBookmakerNames)
        {
            string eventName = null;

            // first try preferred bookmakers 
            foreach (IEnumerable<OddsEntityLight> oddsList in arb.Outcomes)
            {
                // Within an outcome this takes the first odds whose bookmaker is anywhere in the
                // list, not the best-ranked one: with a list of A then B and an outcome holding B
                // before A, B's name is used. Outcomes are checked in order, and the first one
                // with any match ends the search.
                OddsEntityLight first = oddsList.Where(o => preferredBookmakerNames.Contains(o.Bookmaker)).FirstOrDefault();
                if (first == null)
                {
                    continue;
                }
                // If that odds has a null original name, the fallback below still runs.
                eventName = first.EventNameOriginal;
                break;
            }
            // otherwise take the first odds which is not null
            if (eventName == null)
            {
                // The fallback flattens the outcomes in order and takes the first odds of any
                // bookmaker.
                var firstEvent = arb.Outcomes.SelectMany(o => o).FirstOrDefault();
                if (firstEvent != null) eventName = firstEvent.EventNameOriginal;
            }

            return eventName;
        }

        /// <summary>
        /// Rewrites the per-bookie cells of an existing row in place by fixed column positions;
        /// BeginEdit and EndEdit apply all the writes as one edit.
        /// </summary>
        public static void ModifyArbRow(DataRow destination, OddsEntityLight[] source)
        {
            destination.BeginEdit();

            // Blocks such as 61+i and 64+i lie three apart, so a source longer than three would
            // write its extra entries into the next block.
            for (int i = 0; i < source.Length; ++i)
            {
                //Event Name
                destination[18 + i] = source[i].EventNameOriginal;

                //Participant
                destination[29 + 2 * i] = source[i].Participant1Original;
                // Participant names take two columns per entry: entry 1 writes positions 31 and
                // 32.
                destination[30 + 2 * i] = source[i].Participant2Original;

                //Bookmaker
                destination[61 + i] = source[i].Bookmaker;

                //Odds
                destination[64 + i] = source[i].Odds;
                // Uses the same three-position spacing as the odds block above, from 67 through
                // 69.
                destination[67 + i] = source[i].OddsForCalculation;

                //Odds Info
                destination[70 + i] = source[i].OddsInfo;

                //OddsID
                destination[13 + i] = source[i].OddsID;

                //GameInterruptionRule
                destination[150 + i] = source[i].GameInterruptionRule;

                //URL
                destination[175 + i] = source[i].Url;
            }
            // EndEdit commits the edit and raises the row-changed event only after all cells are
            // written.
            destination.EndEdit();
        }
    }
}
