// Part tests of 013: the arb grid's table (EventTable) as the feed jobs' converter (011 BetCollectionToEventTable),
// the filters (008) and the grid (003 ArbForm) use it.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using NUnit.Framework;
using ValnoLor.Common.Constants;

namespace ValnoLor.Schema.Tests
{
    [TestFixture]
    public class EventTableTests
    {
        static IEnumerable<string> Names(Type t) => t.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral).Select(f => (string)f.GetValue(null));

        // The converter finds its columns by EventColumns' names (IndexOf -1 would make its writes throw), the filter
        // marks rows under ClientEventColumns' names, and the grid casts cells to these types.
        [Test]
        public void NamedColumnsExistWithTheTypesReadersCast()
        {
            var table = EventTable.AddArbTrackingColumns(new EventTable());
            var missing = Names(typeof(EventColumns)).Concat(Names(typeof(ClientEventColumns))).Where(n => !table.Columns.Contains(n)).ToList();
            CollectionAssert.IsEmpty(missing);
            var casts = new Dictionary<string, Type>
            {
                { "ArbId", typeof(string) }, { "Arb", typeof(decimal) }, { "RetentionRate", typeof(decimal) }, { "ArbReliability", typeof(decimal) },
                { "ArbOdds1", typeof(decimal) }, { "ArbOddsForCalculation3", typeof(decimal) }, { "BackBookie2", typeof(bool) },
                { "LastBetDate", typeof(DateTime) }, { "LastBetDateBookie3", typeof(DateTime) }, { "Created", typeof(DateTime) },
                { "EventID", typeof(int) }, { "EventIDBookie1", typeof(int) }, { "EventTier", typeof(int) }, { "Sport", typeof(string) },
                { "ArbMarker", typeof(ArbMarkerEnum) }, { "ArbMarkerTick", typeof(int) }, { "LastRoiDiff", typeof(decimal) }, { "LastRoiChangeTime", typeof(DateTime) }
            };
            foreach (var c in casts)
                Assert.AreEqual(c.Value, table.Columns[c.Key].DataType, c.Key);
        }

        // ArbFilter.GenerateView: the converter's table takes two arbs of the same match and bookmakers without a
        // ConstraintException, and the tracking columns added after the rows leave them intact and unmarked (DBNull) until marked.
        [Test]
        public void ConvertedRowsTakeDuplicatesAndLaterTrackingColumns()
        {
            var table = new EventTable();
            var date = new DateTime(2031, 5, 1, 20, 0, 0);
            table.BeginLoadData();
            foreach (var id in new[] { "arb-1", "arb-2" })
            {
                var row = table.NewRow();
                row["ArbId"] = id; row["Bookie1"] = "Betfair"; row["Bookie2"] = "Pinnacle"; row["Participant1"] = "Arsenal"; row["Participant2"] = "Chelsea";
                row["OddsType"] = "Threeway"; row["LastBetDate"] = date; row["Arb"] = 1.5m;
                table.Rows.Add(row);
            }
            new DataSet("Arbs").Tables.Add(table);
            Assert.DoesNotThrow(table.EndLoadData);
            int fixedColumns = table.Columns.Count;
            EventTable.AddArbTrackingColumns(table);
            Assert.AreEqual(fixedColumns, table.Columns["ArbMarker"].Ordinal, "tracking columns come after the fixed set");
            Assert.AreEqual(2, table.Rows.Count);
            Assert.AreEqual(DBNull.Value, table.Rows[0]["ArbMarker"]);
            Assert.AreEqual(1.5m, table.Rows[1]["Arb"]);
            table.DefaultView[0]["ArbMarker"] = ArbMarkerEnum.New;
            table.DefaultView[0]["ArbMarkerTick"] = 3;
            Assert.AreEqual(ArbMarkerEnum.New, (ArbMarkerEnum)table.Rows[0]["ArbMarker"]);
            Assert.AreEqual(3, (int)table.Rows[0]["ArbMarkerTick"]);
        }
    }
}
