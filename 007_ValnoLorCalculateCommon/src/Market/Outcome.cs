/*
 * Models one betting outcome: its market, side, limit, back or lay flag, and game length,
 * interruption and count rules, plus odds and source details. Each of those parts carries a Value
 * and a Sign. Matches compares parts through their own Matches, while Equals requires them to be
 * equal. ToString builds short codes, cached in baseString, and ToString(false) prints the Signs
 * as a pattern. CompareTo orders outcomes for sorting, and IsValid rejects impossible
 * combinations.
 */
using System;
using System.Diagnostics;

using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Calculate.Common.Market
{
    [Serializable]
    public class Outcome : IComparable
    {
        /// <summary>
        /// Holds the GetBaseString result until ForceRecalculateToString clears it. Changing
        /// Market, Side, Limit or IsBack after a ToString call needs that reset, or the old code
        /// comes back.
        /// </summary>
        private string baseString;
        /// <summary>
        /// Being static, this one value is shared by every Outcome; GetBaseString2 returns it
        /// whenever it is non-null.
        /// </summary>
        private static string baseString2;

        public Outcome()
        {
            Side = new ParticipantOutcome();
            Limit = new LimitOutcome();
            Market = new MarketOutcome();
            InterruptionRule = new GameInterruptionOutcome();
            LengthRule = new GameLengthOutcome();
            CountRule = new GameCountOutcome();
            IsBack = true;
            Sport = SportEnum.Unknown;
        }

        /// <summary>
        /// Copies market, side and limit through their own copy constructors, plus IsBack. The
        /// three rules start new, Sport is Unknown, and odds, commission and source details keep
        /// their defaults. Converter builds its altered copies this way.
        /// </summary>
        public Outcome(Outcome outcome)
        {
            Market = new MarketOutcome(outcome.Market);
            Side = new ParticipantOutcome(outcome.Side);
            Limit = new LimitOutcome(outcome.Limit);
            IsBack = outcome.IsBack;
            InterruptionRule = new GameInterruptionOutcome();
            LengthRule = new GameLengthOutcome();
            CountRule = new GameCountOutcome();
            Sport = SportEnum.Unknown;
        }

        public MarketOutcome Market { get; set; }

        public ParticipantOutcome Side { get; set; }

        public LimitOutcome Limit { get; set; }

        public bool IsBack { get; set; }

        public GameInterruptionOutcome InterruptionRule { get; set; }
        public GameCountOutcome CountRule { get; set; }
        public GameLengthOutcome LengthRule { get; set; }

        public int Index { get; set; }

        public decimal OddsWithCommission
        {
            // Recomputed on each read from OddsOriginal, Commission and IsBack.
            get { return OddsUtil.AddCommission(OddsOriginal, Commission, IsBack); }
        }

        public decimal OddsOriginal { get; set; }

        public string OddsInfo { get; set; }

        public decimal Commission { get; set; }

        public SportEnum Sport { get; set; }

        public string Bookmaker { get; set; }

        public string OddsId { get; set; }

        public DateTime LastBetDate { get; set; }

        public string Url { get; set; }

        public string EventName { get; set; }

        public string Participant { get; set; }

        public string Opponent { get; set; }

        public bool Reversed { get; set; }

        public decimal MarketDepth { get; set; }

        /// <summary>
        /// Compares the bet's definition only: market, side, limit, back flag and the three rules.
        /// Odds, bookmaker, sport and Index are ignored. A subclass instance never equals an
        /// Outcome, and a null argument throws at GetType.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj.GetType() != typeof(Outcome))
                return false;

            var other = (Outcome) obj;

            if (!Market.Equals(other.Market))
                return false;

            if (!Side.Equals(other.Side))
                return false;

            if (!Limit.Equals(other.Limit))
                return false;

            if (IsBack != other.IsBack)
                return false;

            if (!InterruptionRule.Equals(other.InterruptionRule))
                return false;

            if (!LengthRule.Equals(other.LengthRule))
                return false;

            if (!CountRule.Equals(other.CountRule))
                return false;

            return true;
        }

        /// <summary>
        /// A limit of 2.50 gives "2.5" and −1.00 gives "-1". Markets outside the three listed give
        /// an empty string.
        /// </summary>
        public string GetLimitForArbId()
        {
            string result;

            if (Market.Value == "AsianHandicap" || Market.Value == "OverUnder" || Market.Value == "EuropeanHandicap")
                result = Limit.Value.ToString("0.##");
            else
                result = string.Empty;

            return result;
        }

        /// <summary>
        /// Only American football passes the sport check, so every other sport gives an empty
        /// string.
        /// </summary>
        public string GetInterruptionRuleForArbId()
        {
            if (SportRequiresGameInterruptionMatch(Sport))
                return InterruptionRule.Value;
            return string.Empty;
        }

        /// <summary>
        /// Called on a template with a concrete candidate; MarketRule passes its Asian-converted
        /// candidate here. Each part's own Matches decides, and odds fields play no part.
        /// </summary>
        public bool Matches(Outcome outcome)
        {
            if (!Market.Matches(outcome.Market))
                return false;

            if (!Side.Matches(outcome.Side))
                return false;

            if (!Limit.Matches(outcome.Limit))
                return false;

            if (!InterruptionRule.Matches(outcome.InterruptionRule))
                return false;

            if (!LengthRule.Matches(outcome.LengthRule))
                return false;

            if (!CountRule.Matches(outcome.CountRule))
                return false;

            return true;
        }

        public void ForceRecalculateToString()
        {
            baseString = null;
        }

        /// <summary>
        /// The cached string is returned unless a debugger is attached, in which case it is rebuilt
        /// on every call.
        /// </summary>
        private string GetBaseString()
        {
            if (baseString != null && !Debugger.IsAttached)
                return baseString;

            string shortMarket = "";
            string shortOutcome = "";

            // Over/under uses the market letter "T", and HomeWin and AwayWin print like Over and
            // Under. A back Over at limit 3 prints "TO(+3)".
            if (Market.Value == "OverUnder")
            {
                shortMarket = "T";
                switch (Side.Value)
                {
                    case OutcomeEnum.HomeWin:                        
                    case OutcomeEnum.Over:
                        shortOutcome = "O";
                        break;
                    case OutcomeEnum.AwayWin:
                    case OutcomeEnum.Under:
                        shortOutcome = "U";
                        break;
                }
            }
            else if (Market.Value == "DoubleChance")
            {
                // Double chance sides print as pairs, and the market letter stays empty because
                // the final format never uses it; a lay on HomeWin prints "~1X".
                switch(Side.Value)
                {
                    case OutcomeEnum.HomeWin:
                        shortOutcome = "1X";
                        break;
                    case OutcomeEnum.AwayWin:
                        shortOutcome = "X2";
                        break;
                    case OutcomeEnum.Same:
                        shortOutcome = "12";
                        break;
                }
            }
            else
            {
                shortMarket = Market.Value.FormatOddsType(true);
                switch (Side.Value)
                {
                    case OutcomeEnum.HomeWin:
                        shortOutcome = "1";
                        break;
                    case OutcomeEnum.AwayWin:
                        shortOutcome = "2";
                        break;
                    case OutcomeEnum.Same:
                        shortOutcome = "X";
                        break;
                }
            }

            string shortBack = (IsBack ? string.Empty : "~");
            string shortRange = "";
            // Positive limits get an explicit "+", negatives carry their own "-", and zero gets
            // neither. A range goes in front, so GreaterThan with limit 3 prints ">+3" inside the
            // brackets.
            if (Limit.Value > 0)
                shortRange = "+";

            switch (Limit.Range)
            {
                case LimitRangeEnum.Same:
                    break;
                case LimitRangeEnum.GreaterThan:
                    shortRange = ">" + shortRange;
                    break;
                case LimitRangeEnum.GreaterOrEqualThan:
                    shortRange = ">=" + shortRange;
                    break;
                case LimitRangeEnum.SmallerThan:
                    shortRange = "<" + shortRange;
                    break;
                case LimitRangeEnum.SmallerOrEqualThan:
                    shortRange = "<=" + shortRange;
                    break;
            }


            string result = "";

            // Three-way and double chance print no limit. Win prints "W" plus the side, so a back
            // AwayWin gives "W2". Every other market prints market, side and the limit in
            // brackets.
            if (Market.Value == "Threeway" || Market.Value == "DoubleChance")
                result = string.Format("{0}{1}", shortBack, shortOutcome);
            else if (Market.Value == "Win")
                result = string.Format("{0}W{1}", shortBack, shortOutcome);
            else
                result = string.Format("{0}{1}{2}({3}{4})", shortBack, shortMarket, shortOutcome, shortRange, Limit.Value.ToString("0.##"));

            baseString = result;

            return baseString;
        }

        /// <summary>
        /// Uses the same format as GetBaseString, but works from raw values passed in, with the
        /// range chosen by the caller.
        /// </summary>
        private static string GetBaseString2(string oddsType, OutcomeEnum outcome, bool back, decimal limit, LimitRangeEnum range)
        {
            if (baseString2 != null)
                return baseString2;

            string shortMarket = "";
            string shortOutcome = "";

            if (oddsType == "OverUnder")
            {
                shortMarket = "T";
                switch (outcome)
                {
                    case OutcomeEnum.HomeWin:                        
                    case OutcomeEnum.Over:
                        shortOutcome = "O";
                        break;
                    case OutcomeEnum.AwayWin:
                    case OutcomeEnum.Under:
                        shortOutcome = "U";
                        break;
                }
            }
            else if (oddsType == "DoubleChance")
            {
                switch (outcome)
                {
                    case OutcomeEnum.HomeWin:
                        shortOutcome = "1X";
                        break;
                    case OutcomeEnum.AwayWin:
                        shortOutcome = "X2";
                        break;
                    case OutcomeEnum.Same:
                        shortOutcome = "12";
                        break;
                }
            }
            else
            {
                shortMarket = oddsType.FormatOddsType(true);
                switch (outcome)
                {
                    case OutcomeEnum.HomeWin:
                        shortOutcome = "1";
                        break;
                    case OutcomeEnum.AwayWin:
                        shortOutcome = "2";
                        break;
                    case OutcomeEnum.Same:
                        shortOutcome = "X";
                        break;
                }
            }

            string shortBack = (back ? string.Empty : "~");
            string shortRange = "";
            if (limit > 0)
                shortRange = "+";
            switch (range)
            {
                case LimitRangeEnum.Same:
                    break;
                case LimitRangeEnum.GreaterThan:
                    shortRange = ">" + shortRange;
                    break;
                case LimitRangeEnum.GreaterOrEqualThan:
                    shortRange = ">=" + shortRange;
                    break;
                case LimitRangeEnum.SmallerThan:
                    shortRange = "<" + shortRange;
                    break;
                case LimitRangeEnum.SmallerOrEqualThan:
                    shortRange = "<=" + shortRange;
                    break;
            }


            string result = "";
            if (oddsType == "Threeway" || oddsType == "DoubleChance")
                result = string.Format("{0}{1}", shortBack, shortOutcome);
            else if (oddsType == "Win")
                result = string.Format("{0}W{1}", shortBack, shortOutcome);
            else
                result = string.Format("{0}{1}{2}({3}{4})", shortBack, shortMarket, shortOutcome, shortRange, limit.ToString("0.##"));

            return result;
        }

        /// <summary>
        /// The outcome argument must be an OutcomeEnum name, or Enum.Parse throws. The range is
        /// always Same. Unlike ToString, the length and count rules are appended unconditionally,
        /// and the interruption rule depends on the sport rather than on its Sign.
        /// </summary>
        public static string GetKey2(string oddsType, string outcome, bool back, decimal limit, string lengthRule, SportEnum sport, string interruptionRule, string countRule)
        {
            var e_outcome = (OutcomeEnum)Enum.Parse(typeof(OutcomeEnum), outcome);
            
            string result = GetBaseString2(oddsType, e_outcome, back, limit, LimitRangeEnum.Same);

            result += lengthRule.FormatGameLengthRule(true);
            if (SportRequiresGameInterruptionMatch(sport))
                result += interruptionRule.FormatGameInterruptionRule();
            result += countRule.FormatGameCountRule(true);
            return result;
        }

        public override string ToString()
        {
            string result = GetBaseString();

            // Each rule is appended only when its Sign is Fixed, so a rule with any other sign
            // leaves no trace in the code.
            if (LengthRule.Sign == SignEnum.Fixed)
                result += LengthRule.Value.FormatGameLengthRule(true);
            if (InterruptionRule.Sign == SignEnum.Fixed)
                result += InterruptionRule.Value.FormatGameInterruptionRule();
            if (CountRule.Sign == SignEnum.Fixed)
                result += CountRule.Value.FormatGameCountRule(true);
            return result;
        }

        /// <summary>
        /// Pattern form: Inverted signs print "^", Same signs print the letters M, P or H, and
        /// Fixed signs print the market code or side digit. The limit shows only range, sign letter
        /// and Offset, never its value. For example, Market Same, Side Inverted, and Limit Same
        /// with Offset 1 and range Same give "M^P(H+1)".
        /// </summary>
        public string ToString(bool instance)
        {
            if (instance)            
                return ToString();

            string resultMarket = "";
            switch (Market.Sign)
            {
                case SignEnum.Inverted:
                    resultMarket = "^M";
                    break;
                case SignEnum.Fixed:
                    resultMarket = Market.Value.FormatOddsType(true);
                    break;
                case SignEnum.Same:
                    resultMarket = "M";
                    break;
            }

            string resultSide = "";
            switch (Side.Sign)
            {
                case SignEnum.Inverted:
                    resultSide = "^P";
                    break;
                case SignEnum.Fixed:
                    switch (Side.Value)
                    {
                        case OutcomeEnum.HomeWin:
                            resultSide = "1";
                            break;
                        case OutcomeEnum.AwayWin:
                            resultSide = "2";
                            break;
                        case OutcomeEnum.Same:
                            resultSide = "X";
                            break;
                    }
                    break;
                case SignEnum.Same:
                    resultSide = "P";
                    break;
            }

            string resultLimit = "";
            switch (Limit.Range)
            {
                case LimitRangeEnum.GreaterThan:
                    resultLimit += ">";
                    break;
                case LimitRangeEnum.GreaterOrEqualThan:
                    resultLimit += ">=";
                    break;
                case LimitRangeEnum.SmallerThan:
                    resultLimit += "<";
                    break;
                case LimitRangeEnum.SmallerOrEqualThan:
                    resultLimit += "<=";
                    break;
            }

            switch (Limit.Sign)
            {
                case SignEnum.Inverted:
                    resultLimit += "^H";
                    break;
                case SignEnum.Same:
                    resultLimit += "H";
                    break;
            }

            if (Limit.Offset > 0)
                resultLimit += "+";

            if (Limit.Offset != 0)
                resultLimit += Limit.Offset.ToString();

            return string.Format("{0}{1}({2})", resultMarket, resultSide, resultLimit);
        }

        /// <summary>
        /// A European handicap must be a whole number, so 0.5 % 1 = 0.5 fails. An Asian handicap
        /// may not be on the Same side. A market that OddsType.HasLimit rejects must keep range
        /// Same.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (Market.Value == "EuropeanHandicap")
                {
                    if ((Limit.Value % 1) != 0)
                        return false;
                }
                else if (Market.Value == "AsianHandicap")
                {
                    if (Side.Value == OutcomeEnum.Same)
                        return false;
                }

                if (!OddsType.HasLimit(Market.Value))
                {
                    if (Limit.Range != LimitRangeEnum.Same)
                        return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Orders first by side enum value, then by market when the markets differ, then by limit
        /// ascending, and finally back before lay. The market step is partial: three-way returns −1
        /// against any other market, win is after three-way and before the rest, and Asian is
        /// before European. Any other pair compares as 0. MarketRule.Sort uses this ordering, and a
        /// non-Outcome argument throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj.GetType() != typeof(Outcome))
                throw new ArgumentException();

            var other = (Outcome) obj;
            if (Side.Value < other.Side.Value)
                return -1;
            if (Side.Value > other.Side.Value)
                return 1;

            if (!Market.Equals(other.Market))
            {
                if (Market.Value == "AsianHandicap")
                {
                    if (other.Market.Value == "EuropeanHandicap")
                        return -1;

                    if (other.Market.Value == "Threeway" || other.Market.Value == "Win")
                        return 1;
                }
                else if (Market.Value == "EuropeanHandicap")
                {
                    if (other.Market.Value == "AsianHandicap")
                        return 1;
                }
                else if (Market.Value == "Threeway")
                {
                    return -1;
                }
                else if (Market.Value == "Win")
                {
                    if (other.Market.Value == "Threeway")
                        return 1;

                    return -1;
                }
                return 0;
            }

            if (Limit.Value < other.Limit.Value)
                return -1;

            if (Limit.Value > other.Limit.Value)
                return 1;

            if (IsBack && !other.IsBack)
                return -1;

            if (!IsBack && other.IsBack)
                return 1;

            return 0;
        }

        public static bool SportRequiresGameInterruptionMatch(SportEnum sport)
        {
            switch (sport)
            {
                case SportEnum.AmericanFootball:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Copies the rule values from another outcome. The length and count rules become Fixed.
        /// The interruption rule becomes Fixed only when this outcome's own Sport needs it, so
        /// Sport must be set before the call.
        /// </summary>
        public void Apply(Outcome outcome)
        {
            LengthRule.Apply(outcome.LengthRule.Value);
            LengthRule.Sign = SignEnum.Fixed;

            InterruptionRule.Apply(outcome.InterruptionRule.Value);
            if (SportRequiresGameInterruptionMatch(Sport))
                InterruptionRule.Sign = SignEnum.Fixed;

            CountRule.Apply(outcome.CountRule.Value);
            CountRule.Sign = SignEnum.Fixed;
        }

        /// <summary>
        /// True for a backed AwayWin or a laid HomeWin after ToOldStyle; MarketRule.Matches applies
        /// the same test when it rejects candidates.
        /// </summary>
        public bool IsReversedIfFirst()
        {
            OutcomeEnum oldStyleOutcome = Side.Value.ToOldStyle();
            return ((oldStyleOutcome == OutcomeEnum.AwayWin && IsBack) || 
                    (oldStyleOutcome == OutcomeEnum.HomeWin && !IsBack));
        }
    }
}
