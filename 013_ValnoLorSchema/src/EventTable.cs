/*
 * Defines a DataTable of odds rows in which each row holds up to three bookmakers' names, odds,
 * limits and rules side by side, plus metadata properties that travel with the table. Every public
 * constructor funnels into Constructor(tableName, enableConstraints), which sets EnableConstraints
 * first because the column build reads it to decide whether to add the named unique constraint.
 * The metadata survives binary serialization through GetObjectData and the serialization
 * constructor, and XML through attributes written ahead of the table content; MatchStatus goes
 * through both as JSON text. MatchStatus entries also drive ClearNotChangedMatches, which deletes
 * rows whose BookieMatchIdStr matches an entry marked NotChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.IdTypes;

namespace ValnoLor.Schema {
	[Serializable]
	[DesignerCategory("Code")]
	public class EventTable : DataTable, ISerializable, IXmlSerializable
	{
        /// <summary>
        /// Separate from the int WebRequestId column added in Constructor; only this string
        /// property is written by the two serializers.
        /// </summary>
        public string WebRequestId
        {
            get;
            set;
        }

        /// <summary>
        /// In XML it is written with bool.ToString and read back with bool.Parse, which throws if
        /// the attribute is absent.
        /// </summary>
        public bool ParseComplete
        {
            get;
            set;
        }

        /// <summary>
        /// Reset to an empty list in Constructor and restored from JSON on deserialization;
        /// ClearMatchesWithStatus reads each entry's Status and BookmakerMatchId.
        /// </summary>
        public List<MatchStatus> MatchStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Set to 0 in Constructor; neither serializer writes it, so a deserialized table holds the
        /// int default of 0.
        /// </summary>
        public int TimesMissing
        {
            get;
            set;
        }

        /// <summary>
        /// Independent of the ServerId column; only this property becomes a serialization value or
        /// XML attribute.
        /// </summary>
        public string ServerId
        {
            get;
            set;
        }

        /// <summary>
        /// Written by neither serializer, so it does not survive a round trip.
        /// </summary>
        public string InfoFromParsing
        {
            get;
            set;
        }

        /// <summary>
        /// Sets WebRequestId before the schema is built; the bookmaker enum's name becomes the
        /// table name.
        /// </summary>
        public EventTable(BookmakerEnum bookie, string webRequestId, bool enableConstraints)
		{
            WebRequestId = webRequestId;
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
        /// Uses the table name "Matches" and whatever defaultEnableConstraints holds at that
        /// moment.
        /// </summary>
        public EventTable()
        {
            Constructor("Matches");
        }

        /// <summary>
        /// Read at construction time by the constructors that take no flag and by EventDataSet, so
        /// changing it affects only tables and sets created afterwards; it stays false unless some
        /// caller sets it.
        /// </summary>
        public static bool defaultEnableConstraints = false;
        /// <summary>
        /// The one key used both to add the unique constraint and to remove it in
        /// RemoveDuplicateConstraint.
        /// </summary>
        private static readonly string duplicateConstraintName = "OnePairOfParticipantsPerBookie";

        /// <summary>
        /// Restores the four metadata values by the keys GetObjectData writes, while the base
        /// constructor restores columns and rows; Constructor is not run here, so TimesMissing is
        /// 0, EnableConstraints false and InfoFromParsing null afterwards.
        /// </summary>
        public EventTable(SerializationInfo info, StreamingContext context)
			: base(info, context) {
            WebRequestId = (string) info.GetValue("WebRequestId", typeof (string));
            ParseComplete = (bool) info.GetValue("ParseComplete", typeof (bool));
            ServerId = (string) info.GetValue("ServerId", typeof (string));
            // MatchStatus was stored as a JSON string, so it is read as a string and parsed back
            // into a list.
            MatchStatus = JsonConvert.DeserializeObject<List<MatchStatus>>((string)info.GetValue("MatchStatus", typeof(string)));
        }

        private void Constructor(string tableName)
        {
            Constructor(tableName, defaultEnableConstraints);
        }

        /// <summary>
        /// Builds the schema in a fixed order; positional access such as ItemArray or
        /// Rows.Add(object[]) follows that order, so inserting a column in the middle shifts every
        /// later index.
        /// </summary>
        private void Constructor(string tableName, bool enableConstraints)
        {
            // Must come before the column build, because the constraint block below checks this
            // flag.
            EnableConstraints = enableConstraints;
            TimesMissing = 0;
            MatchStatus = new List<MatchStatus>();

            TableName = tableName;
            Columns.Add("ID", typeof (long));
            Columns.Add("ArbBookie1ID", typeof (int));
            Columns.Add("ArbBookie2ID", typeof (int));
            Columns.Add("ArbBookie3ID", typeof (int));
            Columns.Add("BookieMatchID", typeof (string));
            Columns.Add("BookieMatchIdStr", typeof (string));
            // Column names here are looked up by string elsewhere, for example Helper reads
            // EventID, Participant1MasterID, Participant2MasterID, LastBetDate and Sport, so
            // renaming one breaks those readers at run time rather than at compile time.
            Columns.Add("EventID", typeof (int));
            Columns.Add("EventIDBookie1", typeof (int));
            Columns.Add("Status", typeof (string));
            Columns.Add("Arb", typeof (decimal));
            Columns.Add("RetentionRate", typeof (decimal));
            Columns.Add("MatchId", typeof(string));
            Columns.Add("ArbId", typeof(string));
            Columns.Add("OddsId1", typeof(string));
            Columns.Add("OddsId2", typeof(string));
            Columns.Add("OddsId3", typeof(string));
            Columns.Add("Sport", typeof (string));
            Columns.Add("EventName", typeof (string));
            Columns.Add("EventNameBookie1", typeof (string));
            Columns.Add("EventNameBookie2", typeof (string));
            Columns.Add("EventNameBookie3", typeof (string));
            Columns.Add("Participant1", typeof (string));
            Columns.Add("Participant2", typeof (string));
            Columns.Add("Participant1InfoBookie1", typeof (string));
            Columns.Add("Participant2InfoBookie1", typeof (string));
            Columns.Add("Participant1InfoBookie2", typeof (string));
            Columns.Add("Participant2InfoBookie2", typeof (string));
            Columns.Add("Participant1InfoBookie3", typeof (string));
            Columns.Add("Participant2InfoBookie3", typeof (string));
            Columns.Add("Participant1OriginalBookie1", typeof (string));
            Columns.Add("Participant2OriginalBookie1", typeof (string));
            Columns.Add("Participant1OriginalBookie2", typeof (string));
            Columns.Add("Participant2OriginalBookie2", typeof (string));
            Columns.Add("Participant1OriginalBookie3", typeof (string));
            Columns.Add("Participant2OriginalBookie3", typeof (string));
            Columns.Add("Participant1IDBookie1", typeof (int));
            Columns.Add("Participant2IDBookie1", typeof (int));
            Columns.Add("Participant1IDBookie2", typeof (int));
            Columns.Add("Participant2IDBookie2", typeof (int));
            Columns.Add("Participant1IDBookie3", typeof (int));
            Columns.Add("Participant2IDBookie3", typeof (int));
            Columns.Add("Participant1MasterID", typeof (int));
            Columns.Add("Participant2MasterID", typeof (int));
            Columns.Add("Participant1Difference", typeof (decimal));
            Columns.Add("Participant2Difference", typeof (decimal));
            Columns.Add("AliasP1", typeof (string));
            Columns.Add("AliasP2", typeof (string));
            Columns.Add("AliasP1Info", typeof (string));
            Columns.Add("AliasP2Info", typeof (string));
            Columns.Add("OddsType", typeof (string));
            Columns.Add("OddsTypeBookie1", typeof (string));
            Columns.Add("OddsTypeBookie2", typeof (string));
            Columns.Add("OddsTypeBookie3", typeof (string));
            Columns.Add("OddsTypeDescription", typeof (string));
            Columns.Add("BetSideBookie1", typeof (string));
            Columns.Add("BetSideBookie2", typeof (string));
            Columns.Add("BetSideBookie3", typeof (string));
            Columns.Add("LastBetDate", typeof (DateTime));
            Columns.Add("LastBetDateBookie1", typeof (DateTime));
            Columns.Add("LastBetDateBookie2", typeof (DateTime));
            Columns.Add("LastBetDateBookie3", typeof (DateTime));
            Columns.Add("Bookie1", typeof (string));
            Columns.Add("Bookie2", typeof (string));
            Columns.Add("Bookie3", typeof (string));
            Columns.Add("ArbOdds1", typeof (decimal));
            Columns.Add("ArbOdds2", typeof (decimal));
            Columns.Add("ArbOdds3", typeof (decimal));
            Columns.Add("ArbOddsForCalculation1", typeof (decimal));
            Columns.Add("ArbOddsForCalculation2", typeof (decimal));
            Columns.Add("ArbOddsForCalculation3", typeof (decimal));
            Columns.Add("ArbOddsInfo1", typeof (string));
            Columns.Add("ArbOddsInfo2", typeof (string));
            Columns.Add("ArbOddsInfo3", typeof (string));
            Columns.Add("ArbOddsMarketDepth1", typeof (string));
            Columns.Add("ArbOddsMarketDepth2", typeof (string));
            Columns.Add("ArbOddsMarketDepth3", typeof (string));
            Columns.Add("ArbHomeWin", typeof (bool));
            Columns.Add("Odds1Bookie1", typeof (decimal));
            Columns.Add("Odds2Bookie1", typeof (decimal));
            Columns.Add("Odds3Bookie1", typeof (decimal));
            Columns.Add("Odds1Bookie2", typeof (decimal));
            Columns.Add("Odds2Bookie2", typeof (decimal));
            Columns.Add("Odds3Bookie2", typeof (decimal));
            Columns.Add("Odds1Bookie3", typeof (decimal));
            Columns.Add("Odds2Bookie3", typeof (decimal));
            Columns.Add("Odds3Bookie3", typeof (decimal));
            Columns.Add("LayOdds1Bookie1", typeof (decimal));
            Columns.Add("LayOdds2Bookie1", typeof (decimal));
            Columns.Add("LayOdds3Bookie1", typeof (decimal));
            Columns.Add("LayOdds1Bookie2", typeof (decimal));
            Columns.Add("LayOdds2Bookie2", typeof (decimal));
            Columns.Add("LayOdds3Bookie2", typeof (decimal));
            Columns.Add("LayOdds1Bookie3", typeof (decimal));
            Columns.Add("LayOdds2Bookie3", typeof (decimal));
            Columns.Add("LayOdds3Bookie3", typeof (decimal));
            Columns.Add("BackBookie1", typeof (bool));
            Columns.Add("BackBookie2", typeof (bool));
            Columns.Add("BackBookie3", typeof (bool));
            Columns.Add("Odds1Bookie1Info", typeof (string));
            Columns.Add("Odds2Bookie1Info", typeof (string));
            Columns.Add("Odds3Bookie1Info", typeof (string));
            Columns.Add("Odds1Bookie2Info", typeof (string));
            Columns.Add("Odds2Bookie2Info", typeof (string));
            Columns.Add("Odds3Bookie2Info", typeof (string));
            Columns.Add("Odds1Bookie3Info", typeof (string));
            Columns.Add("Odds2Bookie3Info", typeof (string));
            Columns.Add("Odds3Bookie3Info", typeof (string));
            Columns.Add("LayOdds1Bookie1Info", typeof (string));
            Columns.Add("LayOdds2Bookie1Info", typeof (string));
            Columns.Add("LayOdds3Bookie1Info", typeof (string));
            Columns.Add("LayOdds1Bookie2Info", typeof (string));
            Columns.Add("LayOdds2Bookie2Info", typeof (string));
            Columns.Add("LayOdds3Bookie2Info", typeof (string));
            Columns.Add("LayOdds1Bookie3Info", typeof (string));
            Columns.Add("LayOdds2Bookie3Info", typeof (string));
            Columns.Add("LayOdds3Bookie3Info", typeof (string));
            Columns.Add("Odds1Bookie1Limit", typeof (string));
            Columns.Add("Odds2Bookie1Limit", typeof (string));
            Columns.Add("Odds3Bookie1Limit", typeof (string));
            Columns.Add("Odds1Bookie2Limit", typeof (string));
            Columns.Add("Odds2Bookie2Limit", typeof (string));
            Columns.Add("Odds3Bookie2Limit", typeof (string));
            Columns.Add("Odds1Bookie3Limit", typeof (string));
            Columns.Add("Odds2Bookie3Limit", typeof (string));
            Columns.Add("Odds3Bookie3Limit", typeof (string));
            Columns.Add("LayOdds1Bookie1Limit", typeof (string));
            Columns.Add("LayOdds2Bookie1Limit", typeof (string));
            Columns.Add("LayOdds3Bookie1Limit", typeof (string));
            Columns.Add("LayOdds1Bookie2Limit", typeof (string));
            Columns.Add("LayOdds2Bookie2Limit", typeof (string));
            Columns.Add("LayOdds3Bookie2Limit", typeof (string));
            Columns.Add("LayOdds1Bookie3Limit", typeof (string));
            Columns.Add("LayOdds2Bookie3Limit", typeof (string));
            Columns.Add("LayOdds3Bookie3Limit", typeof (string));
            Columns.Add("Participant1HcpDecBookie1", typeof (decimal));
            Columns.Add("Participant2HcpDecBookie1", typeof (decimal));
            Columns.Add("Participant1HcpDecBookie2", typeof (decimal));
            Columns.Add("Participant2HcpDecBookie2", typeof (decimal));
            Columns.Add("Participant1HcpDecBookie3", typeof (decimal));
            Columns.Add("Participant2HcpDecBookie3", typeof (decimal));
            Columns.Add("Participant1HandicapBookie1", typeof(string));
            Columns.Add("Participant2HandicapBookie1", typeof(string));
            Columns.Add("Participant1HandicapBookie2", typeof(string));
            Columns.Add("Participant2HandicapBookie2", typeof(string));
            Columns.Add("Participant1HandicapBookie3", typeof(string));
            Columns.Add("Participant2HandicapBookie3", typeof(string));
            Columns.Add("GameLengthRuleBookie1", typeof(string));
            Columns.Add("GameLengthRuleBookie2", typeof(string));
            Columns.Add("GameLengthRuleBookie3", typeof(string));
            // Only a Bookie1 variant of this rule column exists, and it is part of the unique key
            // below.
            Columns.Add("GameCountRuleBookie1", typeof(string));
			Columns.Add("GameInterruptionRuleBookie1", typeof(string));
			Columns.Add("GameInterruptionRuleBookie2", typeof(string));
		    Columns.Add("GameInterruptionRuleBookie3", typeof(string));
            Columns.Add("OverUnderLimit1", typeof (decimal));
            Columns.Add("OverUnderLimit2", typeof (decimal));
            Columns.Add("OverUnderLimit3", typeof (decimal));
            Columns.Add("OverLimitBookie1", typeof (string));
            Columns.Add("UnderLimitBookie1", typeof (string));
            Columns.Add("OverLimitBookie2", typeof (string));
            Columns.Add("UnderLimitBookie2", typeof (string));
            Columns.Add("OverLimitBookie3", typeof (string));
            Columns.Add("UnderLimitBookie3", typeof (string));
            Columns.Add("BetType", typeof (string));
            Columns.Add("MatchingReliability", typeof (decimal));
            Columns.Add("ArbReliability", typeof (decimal));
            Columns.Add("ArbReliabilityDescription", typeof (string));
            Columns.Add("Warning", typeof (string));
            Columns.Add("Created", typeof (DateTime));
            Columns.Add("Updated", typeof (DateTime));
            Columns.Add("ArbAge", typeof (int));
            Columns.Add("BetPercentBookie1", typeof (decimal));
            Columns.Add("BetPercentBookie2", typeof (decimal));
            Columns.Add("BetPercentBookie3", typeof (decimal));
            Columns.Add("ReverseParticipants", typeof (bool));
            Columns.Add("ComparisonOrder", typeof (int));
            Columns.Add("URLBookie1", typeof (string));
            Columns.Add("URLBookie2", typeof (string));
            Columns.Add("URLBookie3", typeof (string));
            Columns.Add("SlaveId", typeof(string));
            Columns.Add("ServerId", typeof(string));
            // Typed int, unlike the string WebRequestId property of the same name.
            Columns.Add("WebRequestId", typeof(int));
            Columns.Add("ContainsAutoSurfData", typeof(bool));
            Columns.Add("CustomData", typeof(string));
            Columns.Add("EventTier", typeof(int));


			// Skipped under the default, since defaultEnableConstraints is false unless changed.
			if (EnableConstraints)
			{
				// Prevents adding the named constraint a second time, which would throw on the
				// duplicate name.
				if (Constraints.Count < 1)
				{
					// Adds a unique constraint (the false argument means it is not a primary key)
					// over these 18 columns: two rows that agree in every one, such as the same
					// three bookies, participants, odds type, last bet date, handicaps, limits and
					// rules, are rejected with a ConstraintException while constraints are
					// enforced; inside a DataSet such as EventDataSet, that set's
					// EnforceConstraints decides whether the check runs.
					Constraints.Add(
					EventTable.duplicateConstraintName, new DataColumn[] {
						Columns["Bookie1"],
						Columns["Bookie2"],
						Columns["Bookie3"],
						Columns["Participant1"],
						Columns["Participant2"],
						Columns["Participant1OriginalBookie1"],
						Columns["Participant2OriginalBookie1"],
						Columns["OddsType"],
						Columns["LastBetDate"],
						Columns["Participant1HcpDecBookie1"],
						Columns["Participant2HcpDecBookie1"],
						Columns["OverUnderLimit1"],
						Columns["OverUnderLimit2"],
						Columns["OverLimitBookie1"],
						Columns["UnderLimitBookie1"],
						Columns["GameCountRuleBookie1"],
						Columns["GameLengthRuleBookie1"],
						Columns["GameInterruptionRuleBookie1"]
					}, false
					);
					if (this.DataSet != null) this.DataSet.EnforceConstraints = true;
				}
			}

			// Every column, including those in the unique key, accepts DBNull, so rows can be
			// added with only some bookmaker slots filled.
			foreach (DataColumn column in Columns)
			{
				column.AllowDBNull = true;
			}
		}

        /// <summary>
        /// Consulted only while Constructor runs; setting it later neither adds nor removes the
        /// constraint, which RemoveDuplicateConstraint does explicitly.
        /// </summary>
        public bool EnableConstraints { get; set; }

        /// <summary>
        /// Checks by name first, so calling it on a table built without the constraint does nothing
        /// instead of throwing.
        /// </summary>
        public void RemoveDuplicateConstraint()
        {
            if (Constraints.Contains(EventTable.duplicateConstraintName))
                Constraints.Remove(duplicateConstraintName);
        }

        /// <summary>
        /// base.GetObjectData writes the table itself, then the metadata is appended under the keys
        /// the serialization constructor reads back.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("WebRequestId", WebRequestId);
            info.AddValue("ParseComplete", ParseComplete);
            info.AddValue("ServerId", ServerId);
            info.AddValue("MatchStatus", JsonConvert.SerializeObject(MatchStatus));
        }
 
        /// <summary>
        /// No schema is supplied, following the IXmlSerializable convention of returning null here.
        /// </summary>
        XmlSchema IXmlSerializable.GetSchema() { return null; }
 
        /// <summary>
        /// Reads the metadata attributes from the current element before the base read, which moves
        /// the reader past them; reversing the order would lose them.
        /// </summary>
        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            TableName = reader["TableName"];
            WebRequestId = reader["WebRequestId"];
            ParseComplete = bool.Parse(reader["ParseComplete"]);
            ServerId = reader["ServerId"];
            MatchStatus = JsonConvert.DeserializeObject<List<MatchStatus>>(reader["MatchStatus"]);
            // This unqualified call resolves to DataTable.ReadXml(XmlReader), not back into this
            // explicit implementation, so it does not recurse.
            ReadXml(reader);
        }
 
        /// <summary>
        /// Writes the same five attributes ReadXml expects, and must do so before the base WriteXml
        /// emits child content, since attributes cannot follow it.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("TableName", TableName);
            writer.WriteAttributeString("WebRequestId", WebRequestId);
            writer.WriteAttributeString("ParseComplete", ParseComplete.ToString());
            writer.WriteAttributeString("ServerId", ServerId);
            writer.WriteAttributeString("MatchStatus", JsonConvert.SerializeObject(MatchStatus));
            WriteXml(writer);
        }

        /// <summary>
        /// Appends four tracking columns to the given table and returns that same instance; calling
        /// it twice on one table throws because the names already exist.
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
        /// Names only, never checked against the table; these 23 are dropped from brief data unless
        /// only the main row is trimmed.
        /// </summary>
        private static List<string> RemoveTheseColumnsForSubrowBriefData = new List<string>()
        {
            "MatchId",
            "LastBetDate",
            "BackBookie1",
            "BackBookie2",
            "BackBookie3",
            "Participant1HcpDecBookie1",
            "Participant2HcpDecBookie1",
            "Participant1HcpDecBookie2",
            "Participant2HcpDecBookie2",
            "Participant1HcpDecBookie3",
            "Participant2HcpDecBookie3",
            "OverUnderLimit1",
            "OverUnderLimit2",
            "OverUnderLimit3",
            "GameLengthRuleBookie1",
            "GameLengthRuleBookie2",
            "GameLengthRuleBookie3",
            "Participant1InfoBookie1",
            "Participant2InfoBookie1",
            "Participant1InfoBookie2",
            "Participant2InfoBookie2",
            "Participant1InfoBookie3",
            "Participant2InfoBookie3",
        };

        /// <summary>
        /// These 36 names are dropped in every brief-data request.
        /// </summary>
        private static List<string> RemoveTheseColumnsForMainrowBriefData = new List<string>()
        {
            "EventNameBookie1",
            "EventNameBookie2",
            "EventNameBookie3",
            "Participant1OriginalBookie1",
            "Participant2OriginalBookie1",
            "Participant1OriginalBookie2",
            "Participant2OriginalBookie2",
            "Participant1OriginalBookie3",
            "Participant2OriginalBookie3",
            "Odds1Bookie1Info",
            "Odds2Bookie1Info",
            "Odds3Bookie1Info",
            "Odds1Bookie2Info",
            "Odds2Bookie2Info",
            "Odds3Bookie2Info",
            "Odds1Bookie3Info",
            "Odds2Bookie3Info",
            "Odds3Bookie3Info",
            "LayOdds1Bookie1Info",
            "LayOdds2Bookie1Info",
            "LayOdds3Bookie1Info",
            "LayOdds1Bookie2Info",
            "LayOdds2Bookie2Info",
            "LayOdds3Bookie2Info",
            "LayOdds1Bookie3Info",
            "LayOdds2Bookie3Info",
            "LayOdds3Bookie3Info",
            "Participant1HandicapBookie1",
            "Participant2HandicapBookie1",
            "Participant1HandicapBookie2",
            "Participant2HandicapBookie2",
            "Participant1HandicapBookie3",
            "Participant2HandicapBookie3",
            "URLBookie1",
            "URLBookie2",
            "URLBookie3",
        };

        /// <summary>
        /// Returns a new list on each call, so callers may change it without touching the static
        /// lists. Example: mainRowOnly true gives the 36 main-row names; false appends the 23
        /// sub-row names for 59 in all.
        /// </summary>
        public static List<string> GetColumnsToRemoveForBriefData(bool mainRowOnly)
        {
            var columns = new List<string>();
            columns.AddRange(RemoveTheseColumnsForMainrowBriefData);
            if(!mainRowOnly)
            columns.AddRange(RemoveTheseColumnsForSubrowBriefData);
            return columns;
        }

        /// <summary>
        /// Deletes rows whose bookmaker match id is listed in MatchStatus as NotChanged; rows with
        /// no MatchStatus entry stay.
        /// </summary>
        public void ClearNotChangedMatches()
        {
            ClearMatchesWithStatus(CrcStatusEnum.NotChanged);
        }

        private void ClearMatchesWithStatus(CrcStatusEnum status)
        {
            // The ids are gathered once; each row then checks membership with List.Contains, which
            // relies on BookieMatchId's equality.
            var bookieMatchIds = MatchStatus.Where(ms => ms.Status == status).Select(mss => mss.BookmakerMatchId).ToList();
            // Select() returns an array snapshot of the current rows, so deleting inside the loop
            // cannot disturb the enumeration, unlike iterating Rows, where deleting an added row
            // removes it from the collection being walked.
            foreach (var row in Select())
            {
                // The stored string goes through BookieMatchId's explicit conversion before
                // comparison; Delete removes newly added rows outright and marks the others
                // Deleted until AcceptChanges.
                if (bookieMatchIds.Contains((BookieMatchId)row["BookieMatchIdStr"].ToString()))
                    row.Delete();
            }
        }
	}
}
