/*
 * Settles bets from a final score and reads the odds type, side and line from bet labels such as
 * "AH1(-0.5)". GetOddsType, GetSide and GetLimit each take one piece of a label, and ParseResult
 * combines those pieces with the home and away goals. SimulateResult gives Win or Lose without a
 * score, and Invert gives the result for the opposite side.
 */
using System;
using ValnoLor.Common.Constants;

namespace ValnoLor.Common
{
    public class Result
    {
        public enum ResultEnum { Win, Lose, HalfWin, HalfLose, Void, Unknown, NeedMS, Pending };

        /// <summary>
        /// Returns Unknown when the odds type is not a handled string or the side does not fit its
        /// branch, such as Over on Threeway; EuropeanHandicap has no branch here.
        /// </summary>
        public Result.ResultEnum ParseResult(string oddsType, decimal limit, OutcomeEnum side, int homeGoals, int awayGoals)
        {
            if (oddsType == "Threeway")
            {
                if (side == OutcomeEnum.Home) { return homeGoals > awayGoals ? ResultEnum.Win : ResultEnum.Lose; }
                else if (side == OutcomeEnum.Draw) { return homeGoals == awayGoals ? ResultEnum.Win : ResultEnum.Lose; }
                else if (side == OutcomeEnum.Away) { return homeGoals < awayGoals ? ResultEnum.Win : ResultEnum.Lose; }
            }
            else if (oddsType == "Win")
            {
                if (side == OutcomeEnum.Draw) { return ResultEnum.Unknown; }
                if (homeGoals == awayGoals) { return ResultEnum.Void; }
                if (side == OutcomeEnum.Home) { return homeGoals > awayGoals ? ResultEnum.Win : ResultEnum.Lose; }
                if (side == OutcomeEnum.Away) { return homeGoals < awayGoals ? ResultEnum.Win : ResultEnum.Lose; }
            }
            else if (oddsType == "DoubleChance")
            {
                if (side == OutcomeEnum.Home) { return (homeGoals > awayGoals || homeGoals == awayGoals) ? ResultEnum.Win : ResultEnum.Lose; }
                else if (side == OutcomeEnum.Draw) { return homeGoals != awayGoals ? ResultEnum.Win : ResultEnum.Lose; }
                else if (side == OutcomeEnum.Away) { return (homeGoals < awayGoals || homeGoals == awayGoals) ? ResultEnum.Win : ResultEnum.Lose; }
            }
            else if (oddsType == "OverUnder")
            {
                // Home and Away are accepted as Over and Under, matching GetSide, which maps "O("
                // to Home and "U(" to Away.
                if (side != OutcomeEnum.Home && side != OutcomeEnum.Away && side != OutcomeEnum.Over && side != OutcomeEnum.Under) { return ResultEnum.Unknown; }

                var total = homeGoals + awayGoals;
                var res = total - limit;

                if (res == 0) { return ResultEnum.Void; }
                if (side == OutcomeEnum.Away || side == OutcomeEnum.Under) { res *= -1; }
                if (res >= 0.5m) { return ResultEnum.Win; }
                if (res == 0.25m) { return ResultEnum.HalfWin; }
                if (res == -0.25m) { return ResultEnum.HalfLose; }
                // Only quarter-step differences are covered, so a value such as 0.3 matches no
                // test and falls through to Unknown.
                if (res < 0.25m) { return ResultEnum.Lose; }
            }
            else if (oddsType == "AsianHandicap")
            {
                if (side != OutcomeEnum.Home && side != OutcomeEnum.Away) { return ResultEnum.Unknown; }

                var total = (side == OutcomeEnum.Home ? homeGoals - awayGoals : awayGoals - homeGoals);
                // The line is added to the side's own goal margin: Home -0.75 on 2-1 gives 1 -
                // 0.75 = 0.25, a HalfWin, and Away +0.5 on 1-0 gives -1 + 0.5 = -0.5, a Lose.
                var res = total + limit;

                if (res == 0) { return ResultEnum.Void; }
                if (res >= 0.5m) { return ResultEnum.Win; }
                if (res == 0.25m) { return ResultEnum.HalfWin; }
                if (res == -0.25m) { return ResultEnum.HalfLose; }
                if (res < 0.25m) { return ResultEnum.Lose; }
            }

            return ResultEnum.Unknown;
        }

        /// <summary>
        /// Both case groups give the same Win or Lose, and any other string, including "Unknown",
        /// gives Unknown.
        /// </summary>
        public Result.ResultEnum SimulateResult(string oddsType, bool win)
        {
            switch (oddsType)
            {
                case "Threeway":
                case "Win":
                case "DoubleChance":
                    return (win ? ResultEnum.Win : ResultEnum.Lose);

                case "OverUnder":
                case "AsianHandicap":
                case "EuropeanHandicap":
                    return (win ? ResultEnum.Win : ResultEnum.Lose);
            }

            return ResultEnum.Unknown;
        }

        /// <summary>
        /// Never returns "Win", so a label read here never reaches ParseResult's Win branch.
        /// </summary>
        public static string GetOddsType(string bet)
        {
            if (bet.Equals("1") || bet.Equals("X") || bet.Equals("2")) { return "Threeway"; }
            else if (bet.Equals("1X") || bet.Equals("12") || bet.Equals("X2")) { return "DoubleChance"; }
            else if (bet.StartsWith("O(") || bet.StartsWith("U(")) { return "OverUnder"; }
            else if (bet.StartsWith("AH")) { return "AsianHandicap"; }
            else if (bet.StartsWith("EH")) { return "EuropeanHandicap"; }
            else { return "Unknown"; }
        }

        /// <summary>
        /// The sides follow ParseResult: "1X" is Home because it wins on a home win or a draw, and
        /// "12" is Draw because the DoubleChance Draw branch wins whenever the match is not drawn.
        /// </summary>
        public static OutcomeEnum GetSide(string bet)
        {
            if (bet.Equals("1") || bet.Equals("1X") || bet.StartsWith("O(") || bet.StartsWith("AH1") || bet.StartsWith("EH1")) { return OutcomeEnum.Home; }
            else if (bet.Equals("2") || bet.Equals("X2") || bet.StartsWith("U(") || bet.StartsWith("AH2") || bet.StartsWith("EH2")) { return OutcomeEnum.Away; }
            else if (bet.Equals("X") || bet.Equals("12") || bet.StartsWith("EHX")) { return OutcomeEnum.Draw; }
            else { return OutcomeEnum.Unknown; }
        }

        public static decimal GetLimit(string bet)
        {
            try
            {
                // Takes the text after the last "(" up to a ")" that ends the label, so
                // "AH1(-0.5)" gives -0.5. TryParse uses the invariant culture.
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(".*\\((?<Limit>.+)\\)$");
                System.Text.RegularExpressions.Match m = r.Match(bet);
                if (m.Success)
                {
                    decimal limit;
                    if (decimal.TryParse(m.Groups["Limit"].Value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out limit)) { return limit; }
                }
            }
            catch { }

            // Reached when the label has no closing bracketed part, when the text inside is not a
            // number, or when matching throws, as it does for a null bet.
            return OddsUtil.NA;
        }

        /// <summary>
        /// Void, Unknown, Pending and NeedMS all become Void, so an unsettled result never turns
        /// into a win or loss for the other side; a value outside the enum throws.
        /// </summary>
        public static Result.ResultEnum Invert(Result.ResultEnum result)
        {
            switch (result)
            {
                case ResultEnum.Win: return ResultEnum.Lose;
                case ResultEnum.Lose: return ResultEnum.Win;
                case ResultEnum.HalfWin: return ResultEnum.HalfLose;
                case ResultEnum.HalfLose: return ResultEnum.HalfWin;
                case ResultEnum.Void:
                case ResultEnum.Unknown:
                case ResultEnum.Pending:
                case ResultEnum.NeedMS: return ResultEnum.Void;
                default: throw new ArgumentOutOfRangeException("result", result, null);
            }
        }
    }
}
