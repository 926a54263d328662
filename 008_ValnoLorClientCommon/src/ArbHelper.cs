/*
 * Classifies arb rows and bet entities by their number of outcomes, and tests whether two rows or
 * bets refer to the same arb, optionally also with the same odds.
 */
using System;
using System.Data;
using System.Linq;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.Schema;

namespace ValnoLor.Client.Common
{
  public static class ArbHelper
  {
    public static Int32 NumberOfOutcomes(DataRow row)
    {
      // The three-way test runs first, so a row with third-outcome data counts as 3 even when its
      // second-outcome columns are empty.
      if (IsThreeWay(row))
        return 3;
      else if (IsTwoWay(row))
        return 2;
      else
        return 1;
    }

    public static bool IsThreeWay(DataRow row)
    {
      // A row is three-way when it has odds or a first participant name for a third bookie, or
      // when it has a third bookie's event name.
      return !(row["ArbOdds3"] == DBNull.Value && row["Participant1OriginalBookie3"] == DBNull.Value)
             || !(row["EventNameBookie3"] == DBNull.Value);
    }

    public static bool IsThreeWay(DataRowView row)
    {
      return IsThreeWay(row.Row);
    }

    public static bool IsTwoWay(DataRow row)
    {
      return !(row["ArbOdds2"] == DBNull.Value && row["Participant1OriginalBookie2"] == DBNull.Value)
             || !(row["EventNameBookie2"] == DBNull.Value);
    }

    public static bool IsThreeWay(IBetEntityLight bet)
    {
      return bet.TopOutcomes.Length == 3;
    }

        /// <summary>
        /// Determines whether row 1 and row 2 are the same arb.
        /// </summary>
        /// <param name="row1">The row1.</param>
        /// <param name="row2">The row2.</param>
        /// <returns>
        /// 	<c>true</c> if [is same arb] [the specified row1]; otherwise, <c>false</c>.
        /// </returns>
        public static bool SameArb(DataRow row1, DataRow row2)
        {
            if (row1 == null)
                return false;
            if (row2 == null)
                return false;
            // The ids are compared by their string form, so column values of different types with
            // the same text still match.
            return row1["ArbId"].ToString() == row2["ArbId"].ToString();
        }

    public static bool SameArb(IBetEntityLight row1, IBetEntityLight row2)
    {
      if (row1 == null || row2 == null) return false;
      return row1.ID == row2.ID;
    }

    public static bool SameArbAndOdds(IBetEntityLight row1, IBetEntityLight row2)
    {
      if (!SameArb(row1, row2)) return false;
      // The odds ids must match in the same order, so swapped outcomes count as different odds.
      return row1.TopOutcomes.Select(o => o.OddsID).SequenceEqual(row2.TopOutcomes.Select(o => o.OddsID));
    }
  }
}
