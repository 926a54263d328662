/*
 * Holds odds counts per sport and odds type as table rows, while server, date and bookmaker sit as
 * table-wide properties rather than columns.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace ValnoLor.Schema
{
    [Serializable]
    [DesignerCategory("Code")]
    public class StatsOddsTable : DataTable
    {
        public string ServerId { get; set; }
        public DateTime Date { get; set; }
        public string Bookmaker { get; set; }

        public StatsOddsTable()
        {
            this.Columns.Add("Sport", typeof(string));
            this.Columns.Add("OddsType", typeof(string));
            this.Columns.Add("OddsCount", typeof(int));
        }

        public void AddRow(string sport, string oddsType, int oddsCount)
        {
            // Array values follow the constructor's column order: sport, odds type, then count.
            this.Rows.Add(new object[] { sport, oddsType, oddsCount });
        }
    }
}
