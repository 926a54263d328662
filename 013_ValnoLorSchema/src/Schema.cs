/*
 * Defines the in-memory tables that hold bookmaker match and odds rows and carries their per-table
 * parse metadata through binary and XML serialization. EventTable constructors all funnel into one
 * private Constructor that builds a fixed set of columns and, if constraints are on, adds one
 * unique constraint over the columns that identify a match. The static defaultEnableConstraints
 * flag is read both there and by EventDataSet, so changing it affects tables and data sets created
 * afterwards. MatchStatus entries drive ClearNotChangedMatches, which deletes rows whose
 * BookieMatchIdStr matches an entry with the NotChanged status. StatsOddsOverviewTable is a
 * separate five-column summary table, and ClientEventColumns names the extra columns added by
 * AddArbTrackingColumns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.ComponentModel;
using ValnoLor.Common;
using Newtonsoft.Json;
using ValnoLor.Common.Constants;
using ValnoLor.Common.IdTypes;

namespace ValnoLor.Schema
{
    /// <summary>
    /// Data set that holds event tables; its constraint enforcement follows the same static default
    /// that EventTable uses for its own constraint.
    /// </summary>
    [Serializable()]
    [System.ComponentModel.DesignerCategory("Code")]
    public class EventDataSet : DataSet
    {
        /// <summary>
        /// Names the data set "Events" by chaining to the named constructor.
        /// </summary>
        public EventDataSet()
            : this("Events")
        {

        }

        public EventDataSet(string name)
            : base(name)
        {
            // Read when the set is created, so a later change to defaultEnableConstraints doesn't
            // reach sets that already exist.
            this.EnforceConstraints = EventTable.defaultEnableConstraints;
        }
    }

    /// <summary>
    /// Event and odds table with up to three bookmaker slots per row, plus parse metadata that is
    /// carried through ISerializable and IXmlSerializable.
    /// </summary>
    [SerializableAttribute]
    [System.ComponentModel.DesignerCategory("Code")]
    public class EventTable : DataTable, ISerializable, IXmlSerializable
    {
        public static bool defaultEnableConstraints = false;//Better turn off constraints, it's slow!!!

        /// <summary>
        /// Name under which the unique constraint is added and later looked up by
        /// RemoveDuplicateConstraint.
        /// </summary>
        private static readonly string duplicateConstraintName = "OnePairOfParticipantsPerBookie";

        /// <summary>
        /// Extra columns dropped for brief data on sub rows; GetColumnsToRemoveForBriefData appends
        /// them only when mainRowOnly is false.
        /// </summary>
        private static List<string> RemoveTheseColumnsForSubrowBriefData = new List<string>() { "MatchId", "LastBetDate", "BackBookie1", "BackBookie2", "BackBookie3", "Participant1HcpDecBookie1", "Participant2HcpDecBookie1", "Participant1HcpDecBookie2", "Participant2HcpDecBookie2", "Participant1HcpDecBookie3", "Participant2HcpDecBookie3", "OverUnderLimit1", "OverUnderLimit2", "OverUnderLimit3", "GameLengthRuleBookie1", "GameLengthRuleBookie2", "GameLengthRuleBookie3", "Participant1InfoBookie1", "Participant2InfoBookie1", "Participant1InfoBookie2", "Participant2InfoBookie2", "Participant1InfoBookie3", "Participant2InfoBookie3" };
        /// <summary>
        /// Columns dropped for brief data on every call to GetColumnsToRemoveForBriefData.
        /// </summary>
        private static List<string> RemoveTheseColumnsForMainrowBriefData = new List<string>() { "EventNameBookie1", "EventNameBookie2", "EventNameBookie3", "Participant1OriginalBookie1", "Participant2OriginalBookie1", "Participant1OriginalBookie2", "Participant2OriginalBookie2", "Participant1OriginalBookie3", "Participant2OriginalBookie3", "Odds1Bookie1Info", "Odds2Bookie1Info", "Odds3Bookie1Info", "Odds1Bookie2Info", "Odds2Bookie2Info", "Odds3Bookie2Info", "Odds1Bookie3Info", "Odds2Bookie3Info", "Odds3Bookie3Info", "LayOdds1Bookie1Info", "LayOdds2Bookie1Info", "LayOdds3Bookie1Info", "LayOdds1Bookie2Info", "LayOdds2Bookie2Info", "LayOdds3Bookie2Info", "LayOdds1Bookie3Info", "LayOdds2Bookie3Info", "LayOdds3Bookie3Info", "Participant1HandicapBookie1", "Participant2HandicapBookie1", "Participant1HandicapBookie2", "Participant2HandicapBookie2", "Participant1HandicapBookie3", "Participant2HandicapBookie3", "URLBookie1", "URLBookie2", "URLBookie3" };

        public string WebRequestId { get; set; }
        public bool ParseComplete { get; set; }
        /// <summary>
        /// Per-match statuses read by ClearMatchesWithStatus; serialized as a JSON string in both
        /// the binary and XML forms.
        /// </summary>
        public List<MatchStatus> MatchStatus { get; set; }
        /// <summary>
        /// Set to 0 by Constructor; not serialized, so a deserialized table keeps the int default
        /// of 0.
        /// </summary>
        public int TimesMissing { get; set; }
        public string ServerId { get; set; }
        /// <summary>
        /// Not serialized, so it is null after binary or XML deserialization.
        /// </summary>
        public string InfoFromParsing { get; set; }

        /// <summary>
        /// The only constructor that sets WebRequestId; the bookmaker enum name becomes the table
        /// name.
        /// </summary>
        public EventTable(BookmakerEnum bookie, string webRequestId, bool enableConstraints)
        {
            this.WebRequestId = webRequestId;
            Constructor(bookie.ToString(), enableConstraints);
        }

        public EventTable(BookmakerEnum bookie)
        {
            Constructor(bookie.ToString(), defaultEnableConstraints);
        }

        public EventTable(BookmakerEnum bookie, bool enableConstraints)
        {
            Constructor(bookie.ToString(), enableConstraints);
        }

        public EventTable(string tableName)
        {
            Constructor(tableName, defaultEnableConstraints);
        }

        public EventTable(string tableName, bool enableConstraints)
        {
            Constructor(tableName, enableConstraints);
        }

        /// <summary>
        /// Uses the table name "Matches" and the static constraint default.
        /// </summary>
        public EventTable()
        {
            Constructor("Matches");
        }

        /// <summary>
        /// Binary deserialization path: the base constructor restores columns, rows and
        /// constraints, and Constructor is not called. The four keys read here must match those
        /// written in GetObjectData; a missing key makes GetValue throw, and a JSON value of "null"
        /// leaves MatchStatus null.
        /// </summary>
        public EventTable(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.WebRequestId = (string)info.GetValue("WebRequestId", typeof(string));
            this.ParseComplete = (bool)info.GetValue("ParseComplete", typeof(bool));
            this.ServerId = (string)info.GetValue("ServerId", typeof(string));
            this.MatchStatus = JsonConvert.DeserializeObject<List<MatchStatus>>((string)info.GetValue("MatchStatus", typeof(string)));
        }

        /// <summary>
        /// Shortcut that applies the static constraint default.
        /// </summary>
        private void Constructor(string tableName)
        {
            Constructor(tableName, defaultEnableConstraints);
        }

        /// <summary>
        /// Shared setup for every constructor except the deserialization one; it resets metadata,
        /// names the table and adds all columns in a fixed order, which fixes the column indexes
        /// and the order of ItemArray values.
        /// </summary>
        private void Constructor(string tableName, bool enableConstraints)
        {
            // Must be set before the constraint block below, which reads it.
            this.EnableConstraints = enableConstraints;
            this.TimesMissing = 0;
            this.MatchStatus = new List<MatchStatus>();
            this.TableName = tableName;

            //Add Columns to Table

            //Column Names
            this.Columns.Add("ID", typeof(Int64));
            this.Columns.Add("ArbBookie1ID", typeof(int));
            this.Columns.Add("ArbBookie2ID", typeof(int));
            this.Columns.Add("ArbBookie3ID", typeof(int));
            this.Columns.Add("BookieMatchID", typeof(Int64));
            this.Columns.Add("BookieMatchIdStr", typeof(string));
            this.Columns.Add("EventID", typeof(int));
            this.Columns.Add("EventIDBookie1", typeof(int));
            this.Columns.Add("Status", typeof(string));
            this.Columns.Add("Arb", typeof(decimal));
            this.Columns.Add("RetentionRate", typeof(decimal));
            this.Columns.Add("MatchId", typeof(string));
            this.Columns.Add("ArbId", typeof(string));
            this.Columns.Add("OddsId1", typeof(string));
            this.Columns.Add("OddsId2", typeof(string));
            this.Columns.Add("OddsId3", typeof(string));
            this.Columns.Add("Sport", typeof(string));

            this.Columns.Add("EventName", typeof(string));
            this.Columns.Add("EventNameBookie1", typeof(string));
            this.Columns.Add("EventNameBookie2", typeof(string));
            this.Columns.Add("EventNameBookie3", typeof(string));

            this.Columns.Add("Participant1", typeof(string));
            this.Columns.Add("Participant2", typeof(string));

            this.Columns.Add("Participant1InfoBookie1", typeof(string));
            this.Columns.Add("Participant2InfoBookie1", typeof(string));

            this.Columns.Add("Participant1InfoBookie2", typeof(string));
            this.Columns.Add("Participant2InfoBookie2", typeof(string));

            this.Columns.Add("Participant1InfoBookie3", typeof(string));
            this.Columns.Add("Participant2InfoBookie3", typeof(string));

            this.Columns.Add("Participant1OriginalBookie1", typeof(string));
            this.Columns.Add("Participant2OriginalBookie1", typeof(string));

            this.Columns.Add("Participant1OriginalBookie2", typeof(string));
            this.Columns.Add("Participant2OriginalBookie2", typeof(string));

            this.Columns.Add("Participant1OriginalBookie3", typeof(string));
            this.Columns.Add("Participant2OriginalBookie3", typeof(string));

            this.Columns.Add("Participant1IDBookie1", typeof(int));
            this.Columns.Add("Participant2IDBookie1", typeof(int));

            this.Columns.Add("Participant1IDBookie2", typeof(int));
            this.Columns.Add("Participant2IDBookie2", typeof(int));

            this.Columns.Add("Participant1IDBookie3", typeof(int));
            this.Columns.Add("Participant2IDBookie3", typeof(int));

            this.Columns.Add("Participant1MasterID", typeof(int));
            this.Columns.Add("Participant2MasterID", typeof(int));

            this.Columns.Add("Participant1Difference", typeof(decimal));
            this.Columns.Add("Participant2Difference", typeof(decimal));

            this.Columns.Add("AliasP1", typeof(string));
            this.Columns.Add("AliasP2", typeof(string));
            this.Columns.Add("AliasP1Info", typeof(string));
            this.Columns.Add("AliasP2Info", typeof(string));

            this.Columns.Add("OddsType", typeof(string));
            this.Columns.Add("OddsTypeBookie1", typeof(string));
            this.Columns.Add("OddsTypeBookie2", typeof(string));
            this.Columns.Add("OddsTypeBookie3", typeof(string));
            this.Columns.Add("OddsTypeDescription", typeof(string));

            this.Columns.Add("BetSideBookie1", typeof(string));
            this.Columns.Add("BetSideBookie2", typeof(string));
            this.Columns.Add("BetSideBookie3", typeof(string));

            this.Columns.Add("LastBetDate", typeof(DateTime));
            this.Columns.Add("LastBetDateBookie1", typeof(DateTime));
            this.Columns.Add("LastBetDateBookie2", typeof(DateTime));
            this.Columns.Add("LastBetDateBookie3", typeof(DateTime));

            this.Columns.Add("Bookie1", typeof(string));
            this.Columns.Add("Bookie2", typeof(string));
            this.Columns.Add("Bookie3", typeof(string));

            this.Columns.Add("ArbOdds1", typeof(decimal));
            this.Columns.Add("ArbOdds2", typeof(decimal));
            this.Columns.Add("ArbOdds3", typeof(decimal));

            this.Columns.Add("ArbOddsForCalculation1", typeof(decimal));
            this.Columns.Add("ArbOddsForCalculation2", typeof(decimal));
            this.Columns.Add("ArbOddsForCalculation3", typeof(decimal));

            this.Columns.Add("ArbOddsInfo1", typeof(string));
            this.Columns.Add("ArbOddsInfo2", typeof(string));
            this.Columns.Add("ArbOddsInfo3", typeof(string));

            this.Columns.Add("ArbOddsMarketDepth1", typeof(string));
            this.Columns.Add("ArbOddsMarketDepth2", typeof(string));
            this.Columns.Add("ArbOddsMarketDepth3", typeof(string));

            this.Columns.Add("ArbHomeWin", typeof(bool));


            this.Columns.Add("Odds1Bookie1", typeof(decimal));
            this.Columns.Add("Odds2Bookie1", typeof(decimal));
            this.Columns.Add("Odds3Bookie1", typeof(decimal));

            this.Columns.Add("Odds1Bookie2", typeof(decimal));
            this.Columns.Add("Odds2Bookie2", typeof(decimal));
            this.Columns.Add("Odds3Bookie2", typeof(decimal));

            this.Columns.Add("Odds1Bookie3", typeof(decimal));
            this.Columns.Add("Odds2Bookie3", typeof(decimal));
            this.Columns.Add("Odds3Bookie3", typeof(decimal));

            this.Columns.Add("LayOdds1Bookie1", typeof(decimal));
            this.Columns.Add("LayOdds2Bookie1", typeof(decimal));
            this.Columns.Add("LayOdds3Bookie1", typeof(decimal));

            this.Columns.Add("LayOdds1Bookie2", typeof(decimal));
            this.Columns.Add("LayOdds2Bookie2", typeof(decimal));
            this.Columns.Add("LayOdds3Bookie2", typeof(decimal));

            this.Columns.Add("LayOdds1Bookie3", typeof(decimal));
            this.Columns.Add("LayOdds2Bookie3", typeof(decimal));
            this.Columns.Add("LayOdds3Bookie3", typeof(decimal));



            this.Columns.Add("BackBookie1", typeof(bool));
            this.Columns.Add("BackBookie2", typeof(bool));
            this.Columns.Add("BackBookie3", typeof(bool));

            this.Columns.Add("Odds1Bookie1Info", typeof(string));
            this.Columns.Add("Odds2Bookie1Info", typeof(string));
            this.Columns.Add("Odds3Bookie1Info", typeof(string));

            this.Columns.Add("Odds1Bookie2Info", typeof(string));
            this.Columns.Add("Odds2Bookie2Info", typeof(string));
            this.Columns.Add("Odds3Bookie2Info", typeof(string));

            this.Columns.Add("Odds1Bookie3Info", typeof(string));
            this.Columns.Add("Odds2Bookie3Info", typeof(string));
            this.Columns.Add("Odds3Bookie3Info", typeof(string));

            this.Columns.Add("LayOdds1Bookie1Info", typeof(string));
            this.Columns.Add("LayOdds2Bookie1Info", typeof(string));
            this.Columns.Add("LayOdds3Bookie1Info", typeof(string));

            this.Columns.Add("LayOdds1Bookie2Info", typeof(string));
            this.Columns.Add("LayOdds2Bookie2Info", typeof(string));
            this.Columns.Add("LayOdds3Bookie2Info", typeof(string));

            this.Columns.Add("LayOdds1Bookie3Info", typeof(string));
            this.Columns.Add("LayOdds2Bookie3Info", typeof(string));
            this.Columns.Add("LayOdds3Bookie3Info", typeof(string));



            this.Columns.Add("Odds1Bookie1Limit", typeof(string));
            this.Columns.Add("Odds2Bookie1Limit", typeof(string));
            this.Columns.Add("Odds3Bookie1Limit", typeof(string));

            this.Columns.Add("Odds1Bookie2Limit", typeof(string));
            this.Columns.Add("Odds2Bookie2Limit", typeof(string));
            this.Columns.Add("Odds3Bookie2Limit", typeof(string));

            this.Columns.Add("Odds1Bookie3Limit", typeof(string));
            this.Columns.Add("Odds2Bookie3Limit", typeof(string));
            this.Columns.Add("Odds3Bookie3Limit", typeof(string));

            this.Columns.Add("LayOdds1Bookie1Limit", typeof(string));
            this.Columns.Add("LayOdds2Bookie1Limit", typeof(string));
            this.Columns.Add("LayOdds3Bookie1Limit", typeof(string));

            this.Columns.Add("LayOdds1Bookie2Limit", typeof(string));
            this.Columns.Add("LayOdds2Bookie2Limit", typeof(string));
            this.Columns.Add("LayOdds3Bookie2Limit", typeof(string));

            this.Columns.Add("LayOdds1Bookie3Limit", typeof(string));
            this.Columns.Add("LayOdds2Bookie3Limit", typeof(string));
            this.Columns.Add("LayOdds3Bookie3Limit", typeof(string));



            this.Columns.Add("Participant1HcpDecBookie1", typeof(decimal));
            this.Columns.Add("Participant2HcpDecBookie1", typeof(decimal));

            this.Columns.Add("Participant1HcpDecBookie2", typeof(decimal));
            this.Columns.Add("Participant2HcpDecBookie2", typeof(decimal));

            this.Columns.Add("Participant1HcpDecBookie3", typeof(decimal));
            this.Columns.Add("Participant2HcpDecBookie3", typeof(decimal));

            this.Columns.Add("Participant1HandicapBookie1", typeof(string));
            this.Columns.Add("Participant2HandicapBookie1", typeof(string));

            this.Columns.Add("Participant1HandicapBookie2", typeof(string));
            this.Columns.Add("Participant2HandicapBookie2", typeof(string));

            this.Columns.Add("Participant1HandicapBookie3", typeof(string));
            this.Columns.Add("Participant2HandicapBookie3", typeof(string));

            this.Columns.Add("GameLengthRuleBookie1", typeof(string));
            this.Columns.Add("GameLengthRuleBookie2", typeof(string));
            this.Columns.Add("GameLengthRuleBookie3", typeof(string));

            this.Columns.Add("GameCountRuleBookie1", typeof(string));

            this.Columns.Add("GameInterruptionRuleBookie1", typeof(string));
            this.Columns.Add("GameInterruptionRuleBookie2", typeof(string));
            this.Columns.Add("GameInterruptionRuleBookie3", typeof(string));

            this.Columns.Add("OverUnderLimit1", typeof(decimal));
            this.Columns.Add("OverUnderLimit2", typeof(decimal));
            this.Columns.Add("OverUnderLimit3", typeof(decimal));

            this.Columns.Add("OverLimitBookie1", typeof(string));
            this.Columns.Add("UnderLimitBookie1", typeof(string));

            this.Columns.Add("OverLimitBookie2", typeof(string));
            this.Columns.Add("UnderLimitBookie2", typeof(string));

            this.Columns.Add("OverLimitBookie3", typeof(string));
            this.Columns.Add("UnderLimitBookie3", typeof(string));

            this.Columns.Add("BetType", typeof(string));

            this.Columns.Add("MatchingReliability", typeof(decimal));
            this.Columns.Add("ArbReliability", typeof(decimal));

            this.Columns.Add("ArbReliabilityDescription", typeof(string));
            this.Columns.Add("Warning", typeof(string));

            this.Columns.Add("Created", typeof(DateTime));
            this.Columns.Add("Updated", typeof(DateTime));
            this.Columns.Add("ArbAge", typeof(int));
            this.Columns.Add("BetPercentBookie1", typeof(decimal));
            this.Columns.Add("BetPercentBookie2", typeof(decimal));
            this.Columns.Add("BetPercentBookie3", typeof(decimal));

            this.Columns.Add("ReverseParticipants", typeof(bool));
            this.Columns.Add("ComparisonOrder", typeof(int));

            this.Columns.Add("URLBookie1", typeof(string));
            this.Columns.Add("URLBookie2", typeof(string));
            this.Columns.Add("URLBookie3", typeof(string));

            this.Columns.Add("SlaveId", typeof(string));
            this.Columns.Add("ServerId", typeof(string));

            this.Columns.Add("WebRequestId", typeof(int));

            this.Columns.Add("ContainsAutoSurfData", typeof(bool));

            this.Columns.Add("CustomData", typeof(string));

            //Add constraints
            if (EnableConstraints)
            {
                // Adds the constraint only when the table has none, so it is never added twice
                // under the same name.
                if (this.Constraints.Count < 1)
                {
                    // The 18 columns that together identify one match offer: the three bookies,
                    // both participant names, the first bookie's original names, odds type, last
                    // bet date, the first bookie's handicaps, over/under limits 1 and 2, the first
                    // bookie's over/under values and its game rules.
                    var cols = new DataColumn[] { this.Columns["Bookie1"], this.Columns["Bookie2"], this.Columns["Bookie3"], this.Columns["Participant1"], this.Columns["Participant2"], this.Columns["Participant1OriginalBookie1"], this.Columns["Participant2OriginalBookie1"], this.Columns["OddsType"], this.Columns["LastBetDate"], this.Columns["Participant1HcpDecBookie1"], this.Columns["Participant2HcpDecBookie1"], this.Columns["OverUnderLimit1"], this.Columns["OverUnderLimit2"], this.Columns["OverLimitBookie1"], this.Columns["UnderLimitBookie1"], this.Columns["GameCountRuleBookie1"], this.Columns["GameLengthRuleBookie1"], this.Columns["GameInterruptionRuleBookie1"] };
                    // The false argument makes this a unique constraint rather than the primary
                    // key; the table is still empty here, so adding it cannot fail on existing
                    // rows.
                    this.Constraints.Add(duplicateConstraintName, cols, false);
                    // A table being built by a constructor belongs to no DataSet yet, so this only
                    // has an effect if the table is already inside one.
                    if (this.DataSet != null)
                        this.DataSet.EnforceConstraints = true;
                }
            }

            //All columns may have null values
            foreach (DataColumn col in Columns)
            {
                // Leaves every column nullable, so rows may fill only the fields their bookmaker
                // supplies.
                col.AllowDBNull = true;
            }
        }

        /// <summary>
        /// Records whether the constraint was requested; removing the constraint later doesn't
        /// reset it.
        /// </summary>
        public bool EnableConstraints { get; set; }

        /// <summary>
        /// Removes the unique constraint by name if present; calling it again does nothing, and
        /// DataSet.EnforceConstraints is left as it is.
        /// </summary>
        public void RemoveDuplicateConstraint()
        {
            if (this.Constraints.Contains(duplicateConstraintName))
                this.Constraints.Remove(duplicateConstraintName);
        }

        #region IXmlSerializable iterface implementation

        /// <summary>
        /// Writes the base table data first, then four metadata values under the keys the
        /// deserialization constructor reads; MatchStatus goes in as a JSON string.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("WebRequestId", this.WebRequestId);
            info.AddValue("ParseComplete", this.ParseComplete);
            info.AddValue("ServerId", this.ServerId);
            info.AddValue("MatchStatus", JsonConvert.SerializeObject(this.MatchStatus));
        }

        /// <summary>
        /// Returning null means no schema is published for this XML form.
        /// </summary>
        System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the metadata attributes from the current element before the body, because the
        /// attributes are only on that start element. bool.Parse throws if ParseComplete is missing
        /// or not "True" or "False".
        /// </summary>
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            //Read attributes
            TableName = reader["TableName"];
            // A missing attribute gives null.
            WebRequestId = reader["WebRequestId"];
            ParseComplete = bool.Parse(reader["ParseComplete"]);
            ServerId = reader["ServerId"];
            MatchStatus = JsonConvert.DeserializeObject<List<MatchStatus>>(reader["MatchStatus"]);

            // Calls DataTable's public ReadXml overload, not this interface method, so the table
            // body is loaded from the same reader.
            ReadXml(reader);
        }

        /// <summary>
        /// Mirrors ReadXml: attributes go on the open element first, and these must be written
        /// before any child content.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            //Write attributes
            writer.WriteAttributeString("TableName", TableName);
            writer.WriteAttributeString("WebRequestId", WebRequestId);
            // bool.ToString gives "True" or "False", which bool.Parse in ReadXml accepts.
            writer.WriteAttributeString("ParseComplete", ParseComplete.ToString());
            writer.WriteAttributeString("ServerId", ServerId);
            writer.WriteAttributeString("MatchStatus", JsonConvert.SerializeObject(this.MatchStatus));

            // Calls DataTable's public WriteXml overload to write the table body.
            WriteXml(writer);
        }

        #endregion

        /// <summary>
        /// Adds the four tracking columns named in ClientEventColumns to the given table and
        /// returns that same instance; calling it twice on one table throws because the column
        /// names already exist.
        /// </summary>
        public static EventTable AddArbTrackingColumns(EventTable table)
        {
            table.Columns.Add("ArbMarker", typeof(ArbMarkerEnum));
            table.Columns.Add("ArbMarkerTick", typeof(int));
            table.Columns.Add("LastRoiDiff", typeof(decimal));
            table.Columns.Add("LastRoiChangeTime", typeof(DateTime));
            return table;
        }


        /// <summary>
        /// Builds a new list each call, so callers can change it without touching the static lists.
        /// With mainRowOnly true it holds the 36 main-row names; with false the 23 sub-row names
        /// are appended, giving 59.
        /// </summary>
        public static List<string> GetColumnsToRemoveForBriefData(bool mainRowOnly)
        {
            var cols = new List<string>();
            cols.AddRange(RemoveTheseColumnsForMainrowBriefData);
            if (!mainRowOnly)
                cols.AddRange(RemoveTheseColumnsForSubrowBriefData);
            return cols;
        }
        /// <summary>
        /// Deletes rows whose match status is NotChanged, so only changed or new matches remain.
        /// </summary>
        public void ClearNotChangedMatches()
        {
            ClearMatchesWithStatus(CrcStatusEnum.NotChanged);
        }



        /// <summary>
        /// Collects the bookmaker match ids of entries with the given status, then deletes each
        /// table row whose BookieMatchIdStr converts to one of those ids.
        /// </summary>
        private void ClearMatchesWithStatus(CrcStatusEnum status)
        {
            // Materialised once with ToList so the filter is not rerun for every row.
            var bookieMatchIds =
                MatchStatus.Where(ms => ms.Status == status).Select(mss => mss.BookmakerMatchId).ToList();

            // Select returns a snapshot array of current rows, so deleting rows inside the loop
            // doesn't disturb the iteration.
            DataRow[] rows = this.Select();
            for (int i = 0; i < rows.Length; i++)
            {
                var row = rows[i];
                // The cell value is turned into a string and converted to BookieMatchId before the
                // lookup; a null cell becomes an empty string. Each row scans the whole id list.
                if (bookieMatchIds.Contains((BookieMatchId)row["BookieMatchIdStr"].ToString()))
                    row.Delete();
            }
        }
    }

    /// <summary>
    /// Summary table of odds counts per bookmaker, sport and odds type.
    /// </summary>
    [SerializableAttribute]
    [System.ComponentModel.DesignerCategory("Code")]
    public class StatsOddsOverviewTable : DataTable
    {
        /// <summary>
        /// Column order here fixes the order of values in AddRow and in Copy.
        /// </summary>
        public StatsOddsOverviewTable()
        {
            Columns.Add("Bookmaker", typeof(string));
            Columns.Add("Sport", typeof(string));
            Columns.Add("OddsType", typeof(string));
            Columns.Add("OddsCount", typeof(int));
            Columns.Add("LastUpdate", typeof(DateTime));
        }

        /// <summary>
        /// Values are passed positionally, so the argument order must match the column order; a
        /// null lastUpdate leaves the cell empty.
        /// </summary>
        public void AddRow(string bookie, string sport, string oddsType, int oddsCount, DateTime? lastUpdate)
        {
            this.Rows.Add(bookie, sport, oddsType, oddsCount, lastUpdate);
        }

        /// <summary>
        /// Builds a new table with the same columns and adds each row's values as a new row; the
        /// table name and row states aren't copied. Expects no rows in the Deleted state, since
        /// reading ItemArray of such a row throws.
        /// </summary>
        public StatsOddsOverviewTable Copy()
        {
            var copy = new StatsOddsOverviewTable();
            foreach (DataRow row in this.Rows)
            {
                copy.Rows.Add(row.ItemArray);
            }
            return copy;
        }
    }
}
namespace ValnoLor.Schema
{
    /// <summary>
    /// Column names matching those added by EventTable.AddArbTrackingColumns, so code can refer to
    /// them without repeating the strings.
    /// </summary>
    public static class ClientEventColumns
    {
        public const string ArbMarker = "ArbMarker";
        public const string ArbMarkerTick = "ArbMarkerTick";
        public const string LastRoiDiff = "LastRoiDiff";
        public const string LastRoiChangeTime = "LastRoiChangeTime";
    }
}
