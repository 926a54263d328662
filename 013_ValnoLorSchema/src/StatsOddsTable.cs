/*
 * Two small DataTables for odds counts: an overview table with bookmaker, sport, odds type, count
 * and last-update columns, and a per-server table whose bookmaker, server id and date sit in
 * properties rather than columns. Each AddRow passes values positionally, so its argument order
 * must match the column order set in the constructor.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace ValnoLor.Schema
{
    [Serializable]
    [DesignerCategory("Code")]
    public class StatsOddsOverviewTable : DataTable
    {
        public StatsOddsOverviewTable()
        {
            Columns.Add("Bookmaker", typeof(string));
            Columns.Add("Sport", typeof(string));
            Columns.Add("OddsType", typeof(string));
            Columns.Add("OddsCount", typeof(int));
            Columns.Add("LastUpdate", typeof(DateTime));
        }

        public void AddRow(string bookie, string sport, string oddsType, int oddsCount, DateTime? lastUpdate)
        {
            Rows.Add(new object[] { bookie, sport, oddsType, oddsCount, lastUpdate });
        }

        /// <summary>
        /// Not an override, so it runs only through a reference typed as StatsOddsOverviewTable;
        /// rows are re-added from their values and arrive in the copy as new Added rows.
        /// </summary>
        public StatsOddsOverviewTable Copy()
        {
            var t = new StatsOddsOverviewTable();
            foreach (DataRow r in Rows)
                t.Rows.Add(r.ItemArray);
            return t;
        }
    }

    [Serializable]
    [DesignerCategory("Code")]
    public class StatsOddsTable : DataTable
    {
        public string ServerId { get; set; }
        public DateTime Date { get; set; }
        public string Bookmaker { get; set; }

        public StatsOddsTable()
        {
            Columns.Add("Sport", typeof(string));
            Columns.Add("OddsType", typeof(string));
            Columns.Add("OddsCount", typeof(int));
        }

        public void AddRow(string sport, string oddsType, int oddsCount)
        {
            Rows.Add(new object[] {sport, oddsType, oddsCount});
        }
    }
}
