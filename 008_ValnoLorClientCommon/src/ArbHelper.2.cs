using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace ValnoLor.Client.Common
{
    /// <summary>
    /// Contains helper methods to process the arbs returned by the server.
    /// </summary>
    public static class ArbHelper
    {
        /// <summary>
        /// Determines whether the specified row is three way arb.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <returns>
        /// 	<c>true</c> if the specified row is three way arb; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsThreeWay(DataRow row)
        {
            bool res = false;
            // A row counts as three-way when either the third odds or the third bookie participant
            // is set; failing both, a third-bookie event name still makes it three-way.
            if (!(row["ArbOdds3"] == DBNull.Value && row["Participant1OriginalBookie3"] == DBNull.Value))
                res = true;
            else
                if (row["EventNameBookie3"] != DBNull.Value)
                    res = true;
            return res;
        }

        /// <summary>
        /// Determines whether the specified row view is three way arb.
        /// </summary>
        /// <param name="row">The row view.</param>
        /// <returns>
        /// 	<c>true</c> if the specified row view is three way arb; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsThreeWay(DataRowView row)
        {
            return IsThreeWay(row.Row);
        }

        /// <summary>
        /// Determines whether the specified row is hidden arb.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <returns>
        ///     <c>true</c> if the specified row is hidden arb; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsHiddenArb(DataRow row)
        {
            // A null row is treated as hidden, so callers get true rather than an exception.
            if (row == null) return true;
            // Hidden means the first odds column is null, DBNull or an empty string; any non-empty
            // text, even "0", makes the arb visible.
            return row["ArbOdds1"] == null || row["ArbOdds1"] == DBNull.Value || (row["ArbOdds1"].ToString().Length == 0);
        }


        /// <summary>
        /// Checks if the specified arb contains auto-surf data. This is a arb that can be auto-surfed.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <returns>
        /// 	<c>true</c> if it contains auto surf data; otherwise, <c>false</c>.
        /// </returns>
        public static bool ContainsAutoSurfData(DataRow row)
        {
            // Only null-ness is checked, so every non-null row reports auto-surf data.
            return !(row == null);
        }


        /// <summary>
        /// Gets a list of arb odds ids.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <returns></returns>
        public static List<string> GetOddsIds(DataRow row)
        {
            // The first two ids are always added, even when empty, so the list has two or three
            // entries and the order is fixed as id1, id2, id3.
            List<string> oddsIDs = new List<string>();
            oddsIDs.Add(row["OddsId1"].ToString());
            oddsIDs.Add(row["OddsId2"].ToString());
            // DBNull turns into an empty string through ToString, so a DBNull third id is left out
            // just like an empty one.
            if (row["OddsId3"] != null && row["OddsId3"].ToString() != string.Empty)
                oddsIDs.Add(row["OddsId3"].ToString());
            return oddsIDs;
        }

        /// <summary>
        /// Determines whether that arb and odds id's in the specified source rows are
        /// the same.
        /// </summary>
        /// <param name="sourceRow">The source row.</param>
        /// <param name="destArbID">The dest ARB ID.</param>
        /// <param name="destOddsIDs">The dest odds IDs.</param>
        /// <returns>
        /// 	<c>true</c> if it specified arb specified odds id's are the
        /// same; otherwise, <c>false</c>.
        /// </returns>
        public static bool SameArbAndOdds(DataRow sourceRow, string destArbID, List<string> destOddsIDs)
        {
            if (sourceRow == null)
                return false;
            string sourceArbID = sourceRow["ArbId"].ToString();
            List<string> sourceOddsIDs = ArbHelper.GetOddsIds(sourceRow);
            // SequenceEqual is order-sensitive, so destOddsIDs must be built in the same id1, id2,
            // id3 order that GetOddsIds uses.
            if (destArbID.Equals(sourceArbID) && destOddsIDs.SequenceEqual<string>(sourceOddsIDs))
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Determines whether the specified row1 is same arb and odds.
        /// </summary>
        /// <param name="row1">The row1.</param>
        /// <param name="row2">The row2.</param>
        /// <returns>
        /// 	<c>true</c> if [is same arb and odds] [the specified row1]; otherwise, <c>false</c>.
        /// </returns>
        public static bool SameArbAndOdds(DataRow row1, DataRow row2)
        {
            if (!SameArb(row1, row2))
                return false;
            // All three ids are compared directly, so a DBNull third id matches an empty-string
            // third id here.
            return row1["OddsId1"].ToString() == row2["OddsId1"].ToString()
                && row1["OddsId2"].ToString() == row2["OddsId2"].ToString()
                && row1["OddsId3"].ToString() == row2["OddsId3"].ToString();
        }
    }
}
