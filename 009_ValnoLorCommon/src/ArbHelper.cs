/*
 * Static helpers that read arbitrage rows by fixed column names. They check whether the margin of
 * two or three odds reaches a percentage limit, sort rows into three-way or hidden, and collect
 * and compare odds ids. They also map an outcome to its odds column index. Margins come from
 * summing the implied probabilities 1/odd; a lay price is first turned into a back price with
 * Odds.LayToBack.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Common
{
    public static class ArbHelper
    {
        public static bool IsArbHigherThan(DataRow row, decimal limit, bool isBack)
        {
            List<decimal> odds = new List<decimal>() { (decimal)row["ArbOdds1"], (decimal)row["ArbOdds2"] };
            // Only the exact text "Threeway" adds the third odds, and every other type is checked
            // with two.
            if (row["OddsType"].ToString() == "Threeway")
                odds.Add((decimal)row["ArbOdds3"]);

            return IsArbHigherThan(odds, limit, isBack);
        }

        public static bool IsArbHigherThan(List<decimal> odds, decimal limit, bool isBack)
        {

            decimal arb = 0;
            if (isBack)
            {
                foreach (decimal odd in odds)
                {
                    arb += 1 / odd;
                }
                // Odds of 2.5 and 2.5 give arb = 0.4 + 0.4 = 0.8 and 1/0.8 = 1.25, a margin of 25,
                // so any limit up to 25 returns true. An odd of zero throws DivideByZeroException.
                return ((1 / arb) - 1) * 100 >= limit;
            }
            else
            {
                // Lay mode takes exactly two odds: the first is a back price and the second is a
                // lay price.
                Debug.Assert(odds.Count == 2);

                arb = 1 / odds[0];
                arb += 1 / Odds.LayToBack(odds[1]);
                return ((1 / arb) - 1) * 100 >= limit;

            }
        }

        public static ArbTypeID GetArbTypeId(DataRow row)
        {
            // Enum.Parse is case-sensitive here and throws if the description is not an ArbTypeID
            // name.
            return (ArbTypeID)Enum.Parse(typeof(ArbTypeID), row["OddsTypeDescription"].ToString());
        }

        public static bool IsThreeWay(DataRow row)
        {
            // A row counts as three-way as soon as any one of ArbOdds3,
            // Participant1OriginalBookie3 or EventNameBookie3 holds a value.
            return !(row["ArbOdds3"] == DBNull.Value && row["Participant1OriginalBookie3"] == DBNull.Value) || !(row["EventNameBookie3"] == DBNull.Value);
        }

        public static bool IsThreeWay(DataRowView row)
        {
            return IsThreeWay(row.Row);
        }

        /// <summary>
        /// Returns true if the arb is hidden (no row or no odds)
        /// </summary>
        public static bool IsHiddenArb(DataRow row)
        {
            if (row == null)
                return true;
            // The row is hidden when ArbOdds1 is null, DBNull or prints as an empty string.
            return !(row["ArbOdds1"] != null && row["ArbOdds1"] != DBNull.Value) || row["ArbOdds1"].ToString().Length == 0;
        }

        public static bool ContainsAutoSurfData(DataRow row)
        {
            return !(row == null);
        }

        public static List<string> GetOddsIds(DataRow row)
        {
            List<string> oddsIds = new List<string>();
            oddsIds.Add(row["OddsId1"].ToString());
            oddsIds.Add(row["OddsId2"].ToString());
            // A third id is added only when it is non-empty, so a two-way row gives two ids.
            if (row["OddsId3"] != null && row["OddsId3"].ToString() != String.Empty)
                oddsIds.Add(row["OddsId3"].ToString());
            return oddsIds;
        }


        /// <summary>
        /// Checks wheter a sourceRow has the same arb id and the same odds ids
        /// </summary>
        /// <param name="sourceRow"></param>
        /// <param name="destArbID"></param>
        /// <param name="destOddsIDs"></param>
        /// <returns></returns>
        public static bool SameArbAndOdds(DataRow sourceRow, string destArbID, List<string> destOddsIDs)
        {
            if (sourceRow == null)
                return false;

            string sourceArbId = sourceRow["ArbId"].ToString();
            List<string> sourceOddIds = GetOddsIds(sourceRow);

            // SequenceEqual depends on order, so the same ids in a different order do not match.
            if (destArbID.Equals(sourceArbId) && destOddsIDs.SequenceEqual(sourceOddIds))
            {
                return true;
            }

            return false;
        }


        public static string GetOddsIndex(ValnoLor.Common.Constants.OutcomeEnum outcome, string oddsType)
        {
            // Home is always "1" and Draw always "2", whatever the odds type.
            if (outcome == OutcomeEnum.Home)
            {
                return "1";
            }
            else if (outcome == OutcomeEnum.Draw)
            {
                return "2";
            }
            else if (outcome == OutcomeEnum.Away)
            {
                // Away is the third column for odds types with three outcomes and the second for
                // those with two.
                if (oddsType == "Threeway" || oddsType == "EuropeanHandicap" || oddsType == "DoubleChance")
                    return "3";
                else if (oddsType == "AsianHandicap" || oddsType == "OverUnder" || oddsType == "Win")
                    return "2";
            }

            // Reached for any other outcome, or for Away with an odds type not listed above.
            throw new NotImplementedException(String.Format("OddsType {0} or Side {1} not implemented", oddsType, outcome));
        }

    }
}
