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
            // An empty odds type yields an empty label, or a single space when the caller asks for
            // one.
            string oddsType = row["OddsType"].ToString();

            if (string.IsNullOrEmpty(oddsType))
            {
                return insertSpaceIfEmpty ? " " : "";
            }

            bool isThreeWay = ArbHelper.IsThreeWay(row);

            bool layedBackBookie1IsKnown = true;
            // The back/lay direction counts as known only when both bookies are backed; the
            // three-way clause repeats the first check and changes nothing.
            if (!(bool)row["BackBookie1"] || !(bool)row["BackBookie2"] || isThreeWay && !(bool)row["BackBookie1"]) layedBackBookie1IsKnown = false;
            return StringHelper.FormatMarket(oddsType, layedBackBookie1IsKnown, compact, isThreeWay);
        }

        public static string FormatOutcome(DataRow arbRow, Outcome outcome)
        {
            return FormatOutcome(arbRow, outcome.Market.Value, outcome.Side.Value, outcome.Index);
        }

        public static string FormatOutcome(DataRow arbRow, string oddsType, Constants.OutcomeEnum outcome, int index)
        {
            // Threeway, Win and empty odds types keep this single-space label.
            string str = " ";

            if (String.IsNullOrEmpty(oddsType) || oddsType == "Threeway" || oddsType == "Win")
            {
            }
            else if (oddsType == "AsianHandicap")
            {
                // Home maps to participant 1 and Away to 2; any other outcome falls back to
                // participant 1.
                string participantnr = "1";
                switch (outcome)
                {
                    case Constants.OutcomeEnum.Home:
                        participantnr = "1";
                        break;
                    case Constants.OutcomeEnum.Away:
                        participantnr = "2";
                        break;
                }

                string fieldname = "Participant" + participantnr + "HcpDecBookie" + index;
                string val;
                // A DBNull or non-decimal handicap shows as empty brackets, e.g. "()", rather than
                // throwing; 1.50 shows as "(1.5)".
                if (arbRow[fieldname] != System.DBNull.Value && arbRow[fieldname].GetType() == typeof(decimal))
                    val = ((decimal)arbRow[fieldname]).ToString("0.##");
                else
                    val = "";
                str = String.Format("({0})", val);
            }
            else if (oddsType == "OverUnder")
            {
                // Home reads as Over and Away as Under, e.g. "O(2.5)"; other outcomes default to
                // Over.
                string label = "O";
                switch (outcome)
                {
                    case Constants.OutcomeEnum.Home:
                        label = "O";
                        break;
                    case Constants.OutcomeEnum.Away:
                        label = "U";
                        break;
                }

                string fieldname = "OverUnderLimit" + index;
                string val;
                if (arbRow[fieldname] != System.DBNull.Value && arbRow[fieldname].GetType() == typeof(decimal))
                    val = ((decimal)arbRow[fieldname]).ToString("0.##");
                else
                    val = "";
                str = String.Format("{0}({1})", label, val);
            }
            else if (oddsType == "EuropeanHandicap")
            {
                string fieldname = "Participant1HcpDecBookie" + index;
                string val;
                if (arbRow[fieldname] != System.DBNull.Value && arbRow[fieldname].GetType() == typeof(decimal))
                {
                    decimal number = (decimal)arbRow[fieldname];
                    val = number.ToString("0.##");
                    // Both sides share participant 1's handicap, so Away shows it negated: 1
                    // becomes "(-1)".
                    if (outcome == Constants.OutcomeEnum.Away) val = (-number).ToString("0.##");
                }
                else
                    val = "";
                str = String.Format("({0})", val);
            }
            else if (oddsType == "DoubleChance")
            {
                // Each outcome labels the double chance that excludes it: Home gives "1X", Draw
                // "12", Away "X2".
                switch (outcome)
                {
                    case Constants.OutcomeEnum.Home:
                        str = "1X";
                        break;
                    case Constants.OutcomeEnum.Draw:
                        str = "12";
                        break;
                    case Constants.OutcomeEnum.Away:
                        str = "X2";
                        break;
                }
            }
            else
            {
                // An unrecognised odds type breaks into an attached debugger and otherwise returns
                // a single space.
                if (System.Diagnostics.Debugger.IsAttached) System.Diagnostics.Debugger.Break();
            }

            return str;
        }

    }
}
