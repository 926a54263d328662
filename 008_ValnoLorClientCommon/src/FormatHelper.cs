/*
 * Turns bet entities and outcome enums into the short strings a grid shows: participant labels,
 * market names, outcome codes such as 1, X, 2, 1X or O(2.5), and game-length suffixes. The entity
 * overloads read the outcome at a given index of TopOutcomes, pass its limit to the string-based
 * FormatOutcome, and leave market and game-length wording to StringHelper. The Complete methods
 * join the market, point, outcome and game-length pieces into one string. A separate DataRow
 * overload builds the same kind of codes from named columns of a table row.
 */
namespace ValnoLor.Client.Common
{
    using System;
    using System.Data;
    using Constants = ValnoLor.Common.Constants;
    using System.Linq;
    using ValnoLor.Common;
    using ValnoLor.Common.Constants;
    using ValnoLor.Common.Properties;
    using ValnoLor.LightWeightModel.LightWeightEntityClasses;

    public class FormatHelper
    {
		/// <summary>
		/// Uses the non-verbose outcome text, so three-way markets give a single space. The
		/// participant part never uses the draw-with-teams form. index must be valid for
		/// TopOutcomes.
		/// </summary>
		public OutcomeInfo GetOutcomeInfo(IBetEntityLight betEntity, OutcomeEnum outcomeEnum, string oddsType, bool isBack, int index, string p1, string p2)
        {
			string outcomeResult = FormatOutcome(betEntity, oddsType, outcomeEnum, index);
			string oddsTypeResult = StringHelper.FormatOddsType(betEntity.TopOutcomes[index].OddsType, isBack, false, true);
			string gameLengthResult = FormatGameLengthRule(betEntity.TopOutcomes[index].GameLengthRule);

			var part = GetParticipantInfo(outcomeEnum, oddsType, isBack, false, p1, p2);
			return new OutcomeInfo(outcomeResult, oddsTypeResult, part.ParticipantDisplay, part.Participant, part.Opponent, gameLengthResult);
			
        }

        /// <summary>
        /// Participant is p1 and opponent is p2 unless the outcome is an away type, which swaps
        /// them. Outcomes outside the three cases, such as Over or Under, give an empty display
        /// that still gets the lay prefix. For example, AwayWin in DoubleChance with p2 Away FC
        /// shows Away FC, the localised or, then the localised draw word.
        /// </summary>
        public OutcomeInfo GetParticipantInfo(OutcomeEnum outcome, string oddsType, bool isBack, bool showBothTeamsOnDraw, string p1, string p2)
        {
            string participantDisplay = "";
            string participant = p1;
            string opponent = p2;
            switch (outcome)
            {
                case OutcomeEnum.HomeWin:
                case OutcomeEnum.UnderHomeWin:
                    if (oddsType == Keyword.DoubleChance)
                        participantDisplay = p1 + " " + strings.or + " " + strings.Draw;
                    else 
                        participantDisplay = p1;
                    break;

                case OutcomeEnum.Draw:
                    if (oddsType == Keyword.DoubleChance)
                        participantDisplay = p1 + " " + strings.or + " " + p2;
                    else if (showBothTeamsOnDraw)
                        participantDisplay = string.Format(strings.Draw_P1_vs_P2, p1, p2);
                    else
                        participantDisplay = strings.Draw;
                    break;

                case OutcomeEnum.AwayWin:
                case OutcomeEnum.OverAwayWin:
                    if (oddsType == Keyword.DoubleChance)
                    {
                        participantDisplay = p2 + " " + strings.or + " " + strings.Draw;
                    }
                    else
                    {
                        participantDisplay = p2;
                    }
                    participant = p2;
                    opponent = p1;
                    break;

            }
            // Lay selections are prefixed with the localised lay label and a colon.
            if (!isBack)
                participantDisplay = strings.LAY_UpperCase + ": " + participantDisplay;
            return new OutcomeInfo(null, null, participantDisplay, participant, opponent, "");
        }

        public static string FormatMarket(IBetEntityLight row, bool compact)
        {
            return FormatMarket(row, compact, false);
        }

        /// <summary>
        /// With no market type the result is empty, or a single space when insertSpaceIfEmpty is
        /// set. Otherwise, the back flag is true only when every top outcome is a back bet.
        /// </summary>
        public static string FormatMarket(IBetEntityLight row, bool compact, bool insertSpaceIfEmpty)
        {
            string result;
            // No marketType
            if (string.IsNullOrEmpty(row.MarketType))
            {
                result = insertSpaceIfEmpty ? " " : "";
            }
            else
            {
                bool threeway = ArbHelper.IsThreeWay(row);

                bool back = false;
                // Any exception while reading the outcomes leaves back false instead of failing
                // the whole format.
                try
                {
                    back = row.TopOutcomes.All(o => o.Back);
                }
                catch (Exception)
                {

                }
                result = StringHelper.FormatMarket(row.MarketType, back, compact, threeway);
            }
            return result;
        }

        /// <summary>
        /// Builds handicap text as market, point label, outcome, then game length. An AsianHandicap
        /// HomeWin with limit -0.5 under regular time gives the compact market text followed by
        /// 1(-0.5). Here the market text comes from oddsType and this outcome's own Back flag.
        /// </summary>
        public static string FormatCompleteOutcome(IBetEntityLight arbRow, string oddsType, OutcomeEnum outcome, int index)
        {
            string result = FormatOutcome(arbRow, oddsType, outcome, index, true);

            string resultMarket = string.Empty;
            string resultPoint = string.Empty;

            if (oddsType == Keyword.AsianHandicap || oddsType == Keyword.EuropeanHandicap)
            {
                resultMarket = StringHelper.FormatMarket(oddsType, arbRow.TopOutcomes[index].Back, true, ArbHelper.IsThreeWay(arbRow));
                // Any outcome other than Draw or HomeWin is labelled 2.
                resultPoint = outcome == OutcomeEnum.Draw
                                  ? "X"
                                  : (outcome == OutcomeEnum.HomeWin
                                         ? "1"
                                         : "2");
            }

            // The game-length suffix, with a leading space, is added only for rules other than
            // RegularTime and OvertimeIncluded.
            string resultGameLengthRule = (arbRow.TopOutcomes[index].GameLengthRule != Keyword.RegularTime &&
                                            arbRow.TopOutcomes[index].GameLengthRule != Keyword.OvertimeIncluded) ?
                                           " " + StringHelper.FormatGameLengthRule(arbRow.TopOutcomes[index].GameLengthRule, true) :
                                           string.Empty;

            return resultMarket + resultPoint + result + resultGameLengthRule;
        }

        /// <summary>
        /// Uses Limit1 of the indexed outcome; index must be in range.
        /// </summary>
        public static string FormatOutcome(IBetEntityLight arbRow, string oddsType, OutcomeEnum outcome, int index, bool verbose = false)
        {
            var limit = arbRow.TopOutcomes[index].Limit1;
            return FormatOutcome(oddsType, outcome, limit, verbose);
        }

        /// <summary>
        /// Returns a single space when nothing applies. A missing limit is shown as 0, and 0.##
        /// keeps at most two decimals with no trailing zeros: 2.50 gives 2.5 and 1.333 gives 1.33.
        /// </summary>
        public static string FormatOutcome(string oddsType, OutcomeEnum outcome, decimal? limit, bool verbose = false)
        {
            string result = " ";
            decimal l = new decimal();
            if (string.IsNullOrEmpty(oddsType) ||
                oddsType == Keyword.Threeway ||
                oddsType == Keyword.Win)
            {
                // Plain win and three-way markets get 1, X or 2 only when verbose; otherwise, and
                // for other outcomes, the result stays a space.
                if (verbose)
                {
                    switch (outcome)
                    {
                        case OutcomeEnum.HomeWin:
                            result = "1";
                            break;
                        case OutcomeEnum.Draw:
                            result = "X";
                            break;
                        case OutcomeEnum.AwayWin:
                            result = "2";
                            break;
                    }
                }
            }
            else if (oddsType == Keyword.AsianHandicap)
            {
                if (limit.HasValue) l = limit.Value;
                result = string.Format("({0:0.##})", l);
            }
            else if (oddsType == Keyword.OverUnder)
            {
                // Under and the away-type outcomes read as under; every other outcome, UnderHomeWin
                // included, is over: Under or AwayWin at 2.5 gives "U(2.5)", HomeWin gives "O(2.5)".
                string sign = "O";
                switch (outcome)
                {
                    case OutcomeEnum.Under:
                    case OutcomeEnum.AwayWin:
                    case OutcomeEnum.OverAwayWin:
                        sign = "U";
                        break;
                }
                if (limit.HasValue) l = limit.Value;
                result = string.Format("{0}({1:0.##})", sign, l);
            }
            else if (oddsType == Keyword.EuropeanHandicap)
            {
                if (limit.HasValue) l = limit.Value;
                result = string.Format("({0:0.##})", l);
            }
            else if (oddsType == Keyword.DoubleChance)
            {
                // Double chance names the two results the bet covers: HomeWin is 1X, Draw is 12
                // (home or away), and AwayWin is X2.
                switch (outcome)
                {
                    case OutcomeEnum.HomeWin:
                        result = "1X";
                        break;
                    case OutcomeEnum.Draw:
                        result = "12";
                        break;
                    case OutcomeEnum.AwayWin:
                        result = "X2";
                        break;
                }
            }
            else
            {
                // Unknown odds types break into an attached debugger and otherwise fall through to
                // the single-space result.
                if (System.Diagnostics.Debugger.IsAttached)
                        System.Diagnostics.Debugger.Break();
            }
            return result;
        }

        /// <summary>
        /// Same as FormatCompleteOutcome, except the market text comes from FormatMarket on the
        /// row. It therefore uses the row's MarketType and needs every top outcome to be back,
        /// rather than using oddsType and this outcome alone.
        /// </summary>
        public static string FormatCompleteMarket(IBetEntityLight arbRow, string oddsType, OutcomeEnum outcome, int index)
        {
            string result = FormatOutcome(arbRow, oddsType, outcome, index, true);

            string resultMarket = string.Empty;
            string resultPoint = string.Empty;

            if (oddsType == Keyword.AsianHandicap || oddsType == Keyword.EuropeanHandicap)
            {
                resultMarket = FormatMarket(arbRow, true);
                resultPoint = outcome == OutcomeEnum.Draw
                                  ? "X"
                                  : (outcome == OutcomeEnum.HomeWin
                                         ? "1"
                                         : "2");
            }

            string resultGameLengthRule = (arbRow.TopOutcomes[index].GameLengthRule != Keyword.RegularTime &&
                                           arbRow.TopOutcomes[index].GameLengthRule != Keyword.OvertimeIncluded) ?
                                              " " + StringHelper.FormatGameLengthRule(arbRow.TopOutcomes[index].GameLengthRule, true) :
                                              string.Empty;

            return resultMarket + resultPoint + result + resultGameLengthRule;
        }

        /// <summary>
        /// Verbose always formats the rule; otherwise, rules in GameLengthRuleEnum.GetDefaults give
        /// an empty string.
        /// </summary>
        public static string FormatGameLengthRule(string gameLengthRule, bool verbose = false)
        {
            if (verbose)
            {
                return StringHelper.FormatGameLengthRule(gameLengthRule, true);
            }
            else
            {
                if (GameLengthRuleEnum.GetDefaults().Contains(gameLengthRule))
                {
                    return string.Empty;
                }
                else
                {
                    return StringHelper.FormatGameLengthRule(gameLengthRule, true);
                }
            }
        }

        /// <summary>
        /// Reads limits from typed columns named by outcome and index; for example, AsianHandicap
        /// Away at index 2 reads Participant2HcpDecBookie2. A DBNull or non-decimal value gives
        /// empty parentheses, and a missing column makes the DataRow indexer throw. This overload
        /// matches on Home and Away rather than HomeWin and AwayWin.
        /// </summary>
        public static string FormatOutcome(DataRow arbRow, string oddsType, Constants.OutcomeEnum outcome, int index)
        {
            string str = " ";

            if (String.IsNullOrEmpty(oddsType) || oddsType == "Threeway" || oddsType == "Win")
            {
            }
            else if (oddsType == "AsianHandicap")
            {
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
                if (arbRow[fieldname] != System.DBNull.Value && arbRow[fieldname].GetType() == typeof(decimal))
                    val = ((decimal)arbRow[fieldname]).ToString("0.##");
                else
                    val = "";
                str = String.Format("({0})", val);
            }
            else if (oddsType == "OverUnder")
            {
                // Home reads as over and Away as under; any other outcome keeps O.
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
                // Only participant 1's handicap is read; Away negates it, so a stored 1 shows (1)
                // for Home and (-1) for Away.
                string fieldname = "Participant1HcpDecBookie" + index;
                string val;
                if (arbRow[fieldname] != System.DBNull.Value && arbRow[fieldname].GetType() == typeof(decimal))
                {
                    decimal number = (decimal)arbRow[fieldname];
                    val = number.ToString("0.##");
                    if (outcome == Constants.OutcomeEnum.Away) val = (-number).ToString("0.##");
                }
                else
                    val = "";
                str = String.Format("({0})", val);
            }
            else if (oddsType == "DoubleChance")
            {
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
                if (System.Diagnostics.Debugger.IsAttached) System.Diagnostics.Debugger.Break();
            }

            return str;
        }
    }
}
