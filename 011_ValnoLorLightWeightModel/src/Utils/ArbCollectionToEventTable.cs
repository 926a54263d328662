/*
 * Flattens arbitrage entities into wide EventTable rows. Each arb's outcome lists become up to
 * three bookie slots, and the i-th odds of every list is combined into one row. Type
 * initialization resolves column positions once: it formats per-slot column names from the mapping
 * dictionaries, looks them up in a fresh EventTable and stores them by odds field index in
 * fieldIndexToColumnIndex. Convert reads those positions to fill rows, putting each arb's first
 * row in an "Arbs" table and rows whose bookmaker cells are not all DBNull in an "OtherOdds"
 * table. ModifyArbRow rewrites the slot cells of an existing row at fixed positions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Properties;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.Schema;

namespace ValnoLor.LightWeightModel.Utils
{
    public static class ArbCollectionToEventTable
    {
        /// <summary>
        /// Maps an odds field name to a column-name pattern, where {0} takes the slot number 1 to
        /// 3, so Bookmaker in slot 1 resolves to "Bookie1". Patterns with no {0}, such as
        /// "OddsType", resolve to one shared column for all three slots, because string.Format
        /// ignores the extra argument.
        /// </summary>
        private static readonly Dictionary<string, string> nameMapping = new Dictionary<string, string>()
            {
                {"OddsID","OddsId{0}"},
                {"Odds","ArbOdds{0}"},
                {"OddsForCalculation","ArbOddsForCalculation{0}"},
                {"EventNameOriginal","EventNameBookie{0}"},
                {"OddsType","OddsTypeBookie{0}"},
                {"Bookmaker","Bookie{0}"},
                {"Back","BackBookie{0}"},
                {"MarketType","OddsType"},//No handicaps, draws or other choices
                {"CalculationGroup","OddsTypeDescription"},//No overs and handicap 1
                {"ArbType","BetType"},//No handicap 1 and 2
                {"OddsInfo","ArbOddsInfo{0}"},
                {"MarketDepth","ArbOddsMarketDepth{0}"},
                {"Url","URLBookie{0}"},
                {"GameLengthRule","GameLengthRuleBookie{0}"},
                {"GameInterruptionRule","GameInterruptionRuleBookie{0}"},
                {"Participant1Original","Participant1OriginalBookie{0}"},
                {"Participant2Original","Participant2OriginalBookie{0}"},
                {"LastBetDate","LastBetDateBookie{0}"},
                {"Outcome","BetSideBookie{0}"}
            };

        /// <summary>
        /// Lists three column positions per field name, one per slot, with the same keys as
        /// nameMapping except Outcome. The bookmaker check in Convert and the writes in
        /// ModifyArbRow use positions from these same groups.
        /// </summary>
        private static readonly Dictionary<string, int[]> nameIndexMapping = new Dictionary<string, int[]>()
            {
                {"OddsID",new[]{13,14,15}},
                {"Odds",new[]{64,65,66}},
                {"OddsForCalculation",new[]{67,68,69}},
                {"EventNameOriginal",new[]{18,19,20}},
                {"OddsType",new[]{50,51,52}},
                {"Bookmaker",new[]{61,62,63}},
                {"Back",new[]{95,96,97}},
                {"MarketType",new[]{49,49,49}},//No handicaps, draws or other choices
                {"CalculationGroup",new[]{53,53,53}},//No overs and handicap 1
                {"ArbType",new[]{162,162,162}},//No handicap 1 and 2
                {"OddsInfo",new[]{70,71,72}},
                {"MarketDepth",new[]{73,74,75}},
                {"Url",new[]{175,176,177}},
                {"GameLengthRule",new[]{146,147,148}},
                {"GameInterruptionRule",new[]{150,151,152}},
                {"Participant1Original",new[]{29,31,33}},
                {"Participant2Original",new[]{30,32,34}},
                {"LastBetDate",new[]{58,59,60}}
            };

        /// <summary>
        /// Column-name patterns for the Limit1 value, chosen by the odds outcome: Home and Draw
        /// share the participant 1 column, and Over and Under share one limit column.
        /// </summary>
        private static readonly Dictionary<string, string> limitMapping = new Dictionary<string, string>()
            {
                {"Home","Participant1HcpDecBookie{0}"},
                {"Draw","Participant1HcpDecBookie{0}"},
                {"Away","Participant2HcpDecBookie{0}"},
                {"Over","OverUnderLimit{0}"},
                {"Under","OverUnderLimit{0}"}
            };

        /// <summary>
        /// Per-outcome position table in the same shape as nameIndexMapping, with three positions
        /// per key of limitMapping.
        /// </summary>
        private static readonly Dictionary<string, int[]> limitIndexMapping = new Dictionary<string, int[]>()
            {
                {"Home",new[]{134,136,138}},
                {"Draw",new[]{134,136,138}},
                {"Away",new[]{135,137,139}},
                {"Over",new[]{153,154,155}},
                {"Under",new[]{153,154,155}},
            };

        /// <summary>
        /// Column-name patterns for the Limit1Original value; unlike limitMapping, Over and Under
        /// get separate columns here.
        /// </summary>
        private static readonly Dictionary<string, string> limitStringMapping = new Dictionary<string, string>()
            {
                {"Home","Participant1HandicapBookie{0}"},
                {"Draw","Participant1HandicapBookie{0}"},
                {"Away","Participant2HandicapBookie{0}"},
                {"Over","OverLimitBookie{0}"},
                {"Under","UnderLimitBookie{0}"}
            };

        private static readonly Dictionary<string, int[]> limitStringIndexMapping = new Dictionary<string, int[]>()
            {
                {"Home",new[]{140,142,144}},
                {"Draw",new[]{140,142,144}},
                {"Away",new[]{141,143,145}},
                {"Over",new[]{156,158,160}},
                {"Under",new[]{157,159,161}},
            };

        /// <summary>
        /// Only this row's ItemArray length is used; it gives the width of every cells array built
        /// in Convert.
        /// </summary>
        static readonly DataRow templateRow = new EventTable().NewRow();
        static readonly int columnCount = templateRow.ItemArray.Length;

#region Optimization Variables
        /// <summary>
        /// Each position is looked up by name once, at type initialization, from its own new
        /// EventTable. A name the table lacks gives -1, and writing cells at -1 in Convert would
        /// throw.
        /// </summary>
        private static readonly int ColumnIndex_MatchId = new EventTable().Columns.IndexOf("MatchId");
        private static readonly int ColumnIndex_ArbId = new EventTable().Columns.IndexOf("ArbId");
        private static readonly int ColumnIndex_Sport = new EventTable().Columns.IndexOf("Sport");
        private static readonly int ColumnIndex_EventName = new EventTable().Columns.IndexOf("EventName");
        private static readonly int ColumnIndex_EventID = new EventTable().Columns.IndexOf("EventID");
        /// <summary>
        /// Only the slot-1 column is resolved, and Convert writes the match's single EventIdBookie
        /// there.
        /// </summary>
        private static readonly int ColumnIndex_EventIDBookie = new EventTable().Columns.IndexOf("EventIDBookie1");
        private static readonly int ColumnIndex_Participant1 = new EventTable().Columns.IndexOf("Participant1");
        private static readonly int ColumnIndex_Participant2 = new EventTable().Columns.IndexOf("Participant2");
        private static readonly int ColumnIndex_OddsType = new EventTable().Columns.IndexOf("OddsType");
        private static readonly int ColumnIndex_BetType = new EventTable().Columns.IndexOf("BetType");
        private static readonly int ColumnIndex_Arb = new EventTable().Columns.IndexOf("Arb");
        private static readonly int ColumnIndex_RetentionRate = new EventTable().Columns.IndexOf("RetentionRate");
        private static readonly int ColumnIndex_Created = new EventTable().Columns.IndexOf("Created");
        private static readonly int ColumnIndex_Updated = new EventTable().Columns.IndexOf("Updated");
        private static readonly int ColumnIndex_ArbReliability = new EventTable().Columns.IndexOf("ArbReliability");
        private static readonly int ColumnIndex_ArbReliabilityDescription = new EventTable().Columns.IndexOf("ArbReliabilityDescription");
        private static readonly int ColumnIndex_LastBetDate = new EventTable().Columns.IndexOf("LastBetDate");
        private static readonly int ColumnIndex_OddsTypeDescription = new EventTable().Columns.IndexOf("OddsTypeDescription");
        private static readonly int ColumnIndex_Warning = new EventTable().Columns.IndexOf("Warning");
#endregion

        /// <summary>
        /// Records where one odds field lands in a row. Indices gives one column per slot for
        /// fields in nameMapping, and IndicesForOutcome gives per-outcome slot columns for the two
        /// limit fields. For any other field both stay null and Convert writes nothing.
        /// </summary>
        private struct ColumnIndexHelper
        {
            public int[] Indices;
            public Dictionary<OutcomeEnum, int[]> IndicesForOutcome;
        }
        /// <summary>
        /// Indexed by Field.Index, so every field index in StaticFields must be below
        /// StaticFields.Count.
        /// </summary>
        private static readonly ColumnIndexHelper[] fieldIndexToColumnIndex = new ColumnIndexHelper[OddsEntityLight.StaticFields.Count];

        /// <summary>
        /// The static field initializers run before this body, so the mapping dictionaries are
        /// already filled when it reads them. For each field it formats the pattern with slot
        /// numbers 1 to 3 and stores the resolved positions; for example, OddsID gives OddsId1,
        /// OddsId2 and OddsId3.
        /// </summary>
        static ArbCollectionToEventTable()
        {
            foreach (Field field in LightWeightEntityClasses.OddsEntityLight.StaticFields)
            {
                string mapping;
                if (nameMapping.TryGetValue(field.Name,out mapping))
                {
                    fieldIndexToColumnIndex[field.Index].Indices = new int[3];

                    for (int i = 0; i < 3; i++)
                    {
                        string columnName = string.Format(mapping, i + 1);
                        fieldIndexToColumnIndex[field.Index].Indices[i] = new EventTable().Columns.IndexOf(columnName);
                    }
                }
                else
                {
                    // The limit fields are not in nameMapping because their target column depends
                    // on the outcome as well as the slot, so positions are stored for each of the
                    // five outcomes.
                    if (field.Name == "Limit1")
                    {
                        fieldIndexToColumnIndex[field.Index].IndicesForOutcome = new Dictionary<OutcomeEnum, int[]>(5);
                        // Only these five outcomes get entries. Convert can therefore place limits
                        // only for odds whose parsed outcome is one of them; any other outcome
                        // makes its dictionary lookup throw KeyNotFoundException.
                        foreach (OutcomeEnum outcome in new[] { OutcomeEnum.Home, OutcomeEnum.Draw, OutcomeEnum.Away, OutcomeEnum.Over, OutcomeEnum.Under })
                        {
                            mapping = limitMapping[outcome.ToString()];
                            fieldIndexToColumnIndex[field.Index].IndicesForOutcome.Add(outcome, new int[3]);

                            for (int i = 0; i < 3; i++)
                            {
                                string columnName = string.Format(mapping, i + 1);
                                fieldIndexToColumnIndex[field.Index].IndicesForOutcome[outcome][i] = new EventTable().Columns.IndexOf(columnName);
                            }
                        }
                    }
                    else if (field.Name == "Limit1Original")
                    {
                        // Same layout as the Limit1 branch, but resolved through
                        // limitStringMapping.
                        fieldIndexToColumnIndex[field.Index].IndicesForOutcome = new Dictionary<OutcomeEnum, int[]>(5);
                        foreach (OutcomeEnum outcome in new[] { OutcomeEnum.Home, OutcomeEnum.Draw, OutcomeEnum.Away, OutcomeEnum.Over, OutcomeEnum.Under })
                        {
                            mapping = limitStringMapping[outcome.ToString()];
                            fieldIndexToColumnIndex[field.Index].IndicesForOutcome.Add(outcome, new int[3]);

                            for (int i = 0; i < 3; i++)
                            {
                                string columnName = string.Format(mapping, i + 1);
                                fieldIndexToColumnIndex[field.Index].IndicesForOutcome[outcome][i] = new EventTable().Columns.IndexOf(columnName);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prints the resolved position of each mapped column name for slots 1 to 3 and of the
        /// once-per-row columns. Names without {0} are printed three times with the same position.
        /// </summary>
        public static void test()
        {
            DataTable table = new EventTable();
            IList<string> reverseColumnNames = new List<string>();

            //Add names for multiple columns
            foreach (string mappedName in nameMapping.Values.Concat(limitMapping.Values).Concat(limitStringMapping.Values))
            {
                for (int i = 1; i < 4; i++)
                {
                    string columnName = string.Format(mappedName, i);
                    reverseColumnNames.Add(columnName);
                }
            }
            //Add names of once-per-row columns
            reverseColumnNames.Add("MatchId");
            reverseColumnNames.Add("ArbId");
            reverseColumnNames.Add("Sport");
            reverseColumnNames.Add("EventName");
            reverseColumnNames.Add("Participant1");
            reverseColumnNames.Add("Participant2");
            reverseColumnNames.Add("OddsType");
            reverseColumnNames.Add("BetType");
            reverseColumnNames.Add("Arb");
            reverseColumnNames.Add("Created");
            reverseColumnNames.Add("Updated");
            reverseColumnNames.Add("ArbReliability");
            reverseColumnNames.Add("ArbReliabilityDescription");
            reverseColumnNames.Add("LastBetDate");
            reverseColumnNames.Add("OddsTypeDescription");

            foreach (string columnName in reverseColumnNames)
            {
                // IndexOf reports -1 for a name the table does not contain.
                Console.WriteLine("Column {0} has index {1}", columnName, table.Columns.IndexOf(columnName));
            }

            
            // Prints the numeric character code of the first letter of "Home".
            Console.WriteLine(((int)"Home"[0]));
        }


        /// <summary>
        /// Default preferred bookmakers, which GetEventName uses to pick the odds that supply the
        /// event name.
        /// </summary>
        private static List<string> _preferredBookmakerNames = new List<string>
        {
            BookmakerEnum.mybet.ToString(),
            BookmakerEnum.unibet.ToString(),
            BookmakerEnum.bet365.ToString()
        };

        /// <summary>
        /// Uses the default preferred bookmaker list.
        /// </summary>
        public static Tuple<EventTable, EventTable> Convert(IEnumerable<ArbEntityLight> sourceArbs)
        {
            return Convert(sourceArbs, _preferredBookmakerNames);
        }

        /// <summary>
        /// A null or empty list falls back to the default list. The returned tuple holds the Arbs
        /// table first and the OtherOdds table second.
        /// </summary>
        public static Tuple<EventTable, EventTable> Convert(IEnumerable<ArbEntityLight> sourceArbs, List<string> preferredBookmakerNames)
        {
            if (preferredBookmakerNames == null || preferredBookmakerNames.Count == 0)
                preferredBookmakerNames = _preferredBookmakerNames;

            var arbTable = new EventTable("Arbs");
            var otherOddsTable = new EventTable("OtherOdds");

            // BeginLoadData suspends notifications, index maintenance and constraints while the
            // rows are loaded; EndLoadData at the end turns them back on.
            arbTable.BeginLoadData();
            otherOddsTable.BeginLoadData();

            foreach (ArbEntityLight arb in sourceArbs)
            {
                // This arb produces as many rows as its longest outcome list has odds. Outcomes
                // must hold at least one list, since Max over an empty sequence throws. For
                // example, list lengths 2, 1 and 3 give three rows: row 0 uses all three lists,
                // row 1 uses lists 0 and 2, and row 2 uses only list 2.
                int outcomeCount = arb.Outcomes.Max(oddsList => oddsList.Count);

                for (int i = 0; i < outcomeCount; i++)
                {
                    // A fresh array is built per row, and any cell that nothing writes stays null.
                    object[] cells = new object[columnCount];
                    // These arb-level columns are repeated on every row produced for this arb.
                    cells[ColumnIndex_MatchId] = arb.MatchID;
                    cells[ColumnIndex_ArbId] = arb.ArbID;
                    cells[ColumnIndex_Sport] = arb.Match.Sport;
                    cells[ColumnIndex_EventName] = GetEventName(arb, preferredBookmakerNames);
                    cells[ColumnIndex_EventID] = arb.Match.EventID;
                    cells[ColumnIndex_EventIDBookie] = arb.Match.EventIdBookie;
                    cells[ColumnIndex_Participant1] = arb.Match.Participants.Count > 0 ? arb.Match.Participant1.MasterName : string.Empty;
                    cells[ColumnIndex_Participant2] = GetParticipant2(arb);
                    cells[ColumnIndex_OddsType] = arb.MarketType;
                    cells[ColumnIndex_BetType] = arb.ArbType;
                    cells[ColumnIndex_Arb] = arb.ROI;
                    // Arb and RetentionRate both receive ROI.
                    cells[ColumnIndex_RetentionRate] = arb.ROI;
                    cells[ColumnIndex_Created] = arb.Created;
                    cells[ColumnIndex_Updated] = arb.Updated;
                    cells[ColumnIndex_ArbReliability] = arb.Reliability;
                    cells[ColumnIndex_ArbReliabilityDescription] = arb.ReliabilityDescription;
                    cells[ColumnIndex_LastBetDate] = arb.GetMedianLastBetDate();
                    cells[ColumnIndex_OddsTypeDescription] = arb.CalculationGroup;
                    cells[ColumnIndex_Warning] = arb.Warning;

                    // The outcome list position picks the bookie slot: list 0 fills the ...1
                    // columns, list 1 the ...2 columns and list 2 the ...3 columns. Indices arrays
                    // have three entries, so a fourth list carrying a mapped field would throw.
                    for (int outcomeIndex = 0; outcomeIndex < arb.Outcomes.Length; outcomeIndex++)
                    {
                        // A shorter list contributes nothing to later rows, which leaves that
                        // slot's cells unset.
                        if (i >= arb.Outcomes[outcomeIndex].Count)
                            continue;
                        OddsEntityLight odds = arb.Outcomes[outcomeIndex][i];

                        foreach (Field field in odds.Fields)
                        {
                            ColumnIndexHelper columnIndexHelper = fieldIndexToColumnIndex[field.Index];

                            if (columnIndexHelper.Indices != null)
                            {
                                int columnIndex = columnIndexHelper.Indices[outcomeIndex];
                                // An Odds value equal to OddsUtil.NA is stored as DBNull instead
                                // of the marker value.
                                if (field.Name == "Odds" && (Decimal)odds.GetField(field.Index) == OddsUtil.NA)
                                {
                                    // Special case for not quoted odds
                                    cells[columnIndex] = DBNull.Value;
                                }
                                else if (field.Name == "Outcome")
                                {
                                    // The outcome text is parsed and written in the form that
                                    // Outcomes.ToOldStyle returns, not as stored.
                                    OutcomeEnum outcome = Outcomes.Parse(odds.Outcome);
                                    cells[columnIndex] = Outcomes.ToOldStyle(outcome);
                                }
                                else
                                {
                                    var value = odds.GetField(field.Index);
                                    // Null field values become DBNull.
                                    cells[columnIndex] = value ?? DBNull.Value;
                                }
                            }
                            else
                            {
                                // Fields without slot columns are handled only when they have a
                                // value, and the switch covers just the two limit fields and
                                // ignores the rest.
                                if (odds.GetField(field.Index) != null)
                                {
                                    switch (field.Name)
                                    {
                                        case "Limit1":
                                            // This continue moves on to the next field of the
                                            // foreach; it does not just leave the switch.
                                            if (odds.Limit1 == null)
                                                continue;

                                            OutcomeEnum outcome = Outcomes.Parse(odds.Outcome);
                                            // The position is chosen by outcome and slot; for
                                            // example, Away in list 1 goes to
                                            // Participant2HcpDecBookie2.
                                            int columnIndex = columnIndexHelper.IndicesForOutcome[outcome][outcomeIndex];
                                            cells[columnIndex] = odds.Limit1;

                                            // For Asian handicaps, and for European handicaps
                                            // other than a draw, the column of the opposite
                                            // outcome is also filled with the negated limit, so a
                                            // limit of -0.5 writes 0.5 there.
                                            if (odds.OddsType == "AsianHandicap" || (odds.OddsType == "EuropeanHandicap" && Outcomes.Parse(odds.Outcome) != OutcomeEnum.Draw))
                                            {
                                                OutcomeEnum outcomeInverted = Outcomes.Invert(outcome);
                                                columnIndex = columnIndexHelper.IndicesForOutcome[outcomeInverted][outcomeIndex];
                                                cells[columnIndex] = -odds.Limit1;
                                            }
                                            break;
                                        case "Limit1Original":
                                            if (odds.Limit1Original == null)
                                                continue;

                                            outcome = Outcomes.Parse(odds.Outcome);
                                            columnIndex = columnIndexHelper.IndicesForOutcome[outcome][outcomeIndex];
                                            cells[columnIndex] = odds.Limit1Original;

                                            // The mirrored column gets the same original text, not
                                            // a negated value.
                                            if (odds.OddsType == "AsianHandicap" || (odds.OddsType == "EuropeanHandicap" && Outcomes.Parse(odds.Outcome) != OutcomeEnum.Draw))
                                            {
                                                OutcomeEnum outcomeInverted = Outcomes.Invert(outcome);
                                                columnIndex = columnIndexHelper.IndicesForOutcome[outcomeInverted][outcomeIndex];
                                                cells[columnIndex] = odds.Limit1Original;
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                    }

                    // Only the first row of each arb goes to Arbs, as its own copy of the array,
                    // so Arbs gets one row per arb.
                    if (i == 0)
                    {
                        object[] clonedCells = new object[cells.Length];
                        Array.Copy(cells, clonedCells, cells.Length);
                        arbTable.LoadDataRow(clonedCells, false);
                    }

                    // Positions 61 to 63 are the Bookmaker entries in nameIndexMapping. A row goes
                    // to OtherOdds when any of them is not DBNull.Value, so the first row can land
                    // in both tables.
                    if (cells[61] != DBNull.Value || cells[62] != DBNull.Value || cells[63] != DBNull.Value)
                    {
                        otherOddsTable.LoadDataRow(cells, false);
                    }
                }
            }

            // LoadDataRow with false leaves rows in the Added state, and AcceptChanges marks them
            // Unchanged before loading ends.
            arbTable.AcceptChanges();
            otherOddsTable.AcceptChanges();

            // EndLoadData re-enables constraints and can throw if the loaded rows break them.
            arbTable.EndLoadData();
            otherOddsTable.EndLoadData();

            return Tuple.Create(arbTable, otherOddsTable);
        }

        /// <summary>
        /// For exchange sports the second participant is shown as the first participant's name
        /// prefixed with the LAY resource string, or as empty when that name is null. Otherwise it
        /// is the second participant's name when there are at least two participants, else empty.
        /// </summary>
        private static string GetParticipant2(ArbEntityLight arb)
        {
            if (arb.Match.Sport == SportEnum.Exchange.ToString())
            {
                return arb.Match.Participant1.MasterName == null ? 
                    string.Empty : 
                    string.Format("{0} {1}", strings.LAY, arb.Match.Participant1.MasterName);
            }

            return arb.Match.Participants.Count > 1 ? arb.Match.Participant2.MasterName : string.Empty;
        }

        /// <summary>
        /// Walks the outcome lists in order and takes the event name from the first odds in the
        /// first list that has an odds from a preferred bookmaker; the order of the preferred list
        /// itself does not matter. If that gives null, the first odds across all lists is used
        /// instead, and with no odds at all the result is null.
        /// </summary>
        private static object GetEventName(ArbEntityLight arb, List<string> preferredBookmakerNames)
        {
            string eventName = null;
            foreach (List<OddsEntityLight> oddsList in arb.Outcomes)
            {
                OddsEntityLight odds = oddsList.Where(o => preferredBookmakerNames.Contains(o.Bookmaker)).FirstOrDefault();
                if (odds == null)
                    continue;
                eventName = odds.EventNameOriginal;
                break;
            }
            if (eventName == null)
            {
                OddsEntityLight odds = arb.Outcomes.SelectMany(o => o).FirstOrDefault();

                if (odds != null)
                    eventName = odds.EventNameOriginal;
            }
            return eventName;
        }

        /// <summary>
        /// Overwrites the slot columns of an existing row from one odds per slot, with source[i]
        /// filling slot i+1 at fixed positions. For the first three entries these positions match
        /// nameIndexMapping. BeginEdit and EndEdit group the assignments into one edit. Unlike
        /// Convert, values are written as they are, so an NA Odds value is not turned into DBNull.
        /// </summary>
        public static void ModifyArbRow(DataRow destination, OddsEntityLight[] source)
        {
            destination.BeginEdit();
            for (int i = 0; i < source.Length; i++)
            {
                destination[18 + i] = source[i].EventNameOriginal;
                // Participant names are interleaved with two positions per slot: slot 1 uses 29
                // and 30, and slot 2 uses 31 and 32.
                destination[29 + 2 * i] = source[i].Participant1Original;
                destination[30 + 2 * i] = source[i].Participant2Original;
                destination[61 + i] = source[i].Bookmaker;
                destination[64 + i] = source[i].Odds;
                destination[67 + i] = source[i].OddsForCalculation;
                destination[70 + i] = source[i].OddsInfo;
                destination[13 + i] = source[i].OddsID;
                destination[150 + i] = source[i].GameInterruptionRule;
                destination[175 + i] = source[i].Url;
            }
            destination.EndEdit();
        }
    }
}
