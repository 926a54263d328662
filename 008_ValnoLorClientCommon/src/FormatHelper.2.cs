/*
 * Builds display text for a market or outcome from an arbitrage data row, reading the odds type
 * and the two back-bookie flags from its columns.
 */
using System;
using System.Data;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Market;

namespace ValnoLor.Client.Common
{
    public static class FormatHelper
    {
        public static string FormatMarket(DataRowView view, bool compact)
        {
            return FormatMarket(view.Row, compact);
        }

        public static string FormatMarket(DataRow row, bool compact)
        {
            return FormatMarket(row, compact, false);
        }

        public static string FormatMarket(DataRow row, bool compact, bool insertSpaceIfEmpty)
        {
            string oddsType = row["OddsType"].ToString();

            // A null or empty odds type yields an empty string, or a single space when the caller
            // asks for one.
            if (string.IsNullOrEmpty(oddsType))
            {
                return insertSpaceIfEmpty ? " " : "";
            }

            bool isThreeWay = ArbHelper.IsThreeWay(row);

            bool layedBackBookie1IsKnown = true;
            // The layed back bookie counts as known only when both BackBookie1 and BackBookie2 are
            // true; for example, BackBookie1 true with BackBookie2 false gives false.
            if (!(bool)row["BackBookie1"] || !(bool)row["BackBookie2"] || isThreeWay && !(bool)row["BackBookie1"]) layedBackBookie1IsKnown = false;
            return StringHelper.FormatMarket(oddsType, layedBackBookie1IsKnown, compact, isThreeWay);
        }

        public static string FormatOutcome(DataRow arbRow, Outcome outcome)
        {
            // Unpacks the outcome's market value, side value and index and passes them on with the
            // same row.
            return FormatOutcome(arbRow, outcome.Market.Value, outcome.Side.Value, outcome.Index);
        }


    }
}
