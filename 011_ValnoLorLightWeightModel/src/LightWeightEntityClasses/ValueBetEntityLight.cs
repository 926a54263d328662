/*
 * Holds a value bet on one market: candidate prices in Odds, comparison prices in ReferenceOdds,
 * the match, and computed figures such as Value, ProbabilitySuccess, Juice and SuggestedStake. Its
 * ID is ValueBetId, built by CreateValueBetId from match and market keys but no bookmaker.
 * GameLengthRule, Limit1, Outcome and the reference lookups read the first Odds entry, so
 * SortOutcomes decides which entry represents the bet. Protobuf carries only scalar tags 1 to 15.
 * ToCsv writes one tab-separated row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.LightWeightModel.Utils;
using ProtoBuf;

namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
    [Serializable, DataContract, ProtoContract]
    public class ValueBetEntityLight : EntityLightBase<ValueBetEntityLight>, IBetEntityLight
    {
        /// <summary>
        /// The limit uses the literal "0.##", matching LimitFormat's initial value, so 2.50 gives
        /// "2.5" and a null limit gives "".
        /// </summary>
        public static string CreateValueBetId(MatchEntityLight match, OddsEntityLight bestOdds)
        {
            return CreateValueBetId(match.EventID, match.Participant1.MasterID, match.Participant2.MasterID, match.LastBetDate,
                SportUtil.Parse(match.Sport), bestOdds.Outcome, bestOdds.Back.ToString(),
                bestOdds.OddsType, bestOdds.Limit1.HasValue ? bestOdds.Limit1.Value.ToString("0.##") : "",
                bestOdds.GameLengthRule, bestOdds.GameInterruptionRule, bestOdds.GameCountRule);
        }

        public static string CreateValueBetId(int eventId, int p1Id, int p2Id, DateTime lastBetDate,
            SportEnum sport, string betside, string back, string oddsType, string limit,
            string gameLength, string gameInterruption, string gameCountRule)
        {
            // LastBetDate is reduced to text in a format chosen per sport, so two dates that
            // format identically give the same ID.
            var date = lastBetDate.ToString(Format.GetDateFormatForSport(sport));

            var sb = new StringBuilder(200);
            sb.Append(eventId);
            // The smaller participant ID is written first, so the pair matches in either order.
            // For example, 42 and 17 give "1742".
            sb.Append(Math.Min(p1Id, p2Id));
            sb.Append(Math.Max(p1Id, p2Id));
            sb.Append(date);
            sb.Append(betside);
            sb.Append(back);
            sb.Append(oddsType);
            sb.Append(limit);
            sb.Append(gameLength);
            // Soccer leaves out the interruption rule, and every other sport includes it.
            if (sport != SportEnum.Soccer) sb.Append(gameInterruption);
            sb.Append(gameCountRule);

            string hash = MD5.Calculate(sb.ToString());
            return hash;
        }

        /// <summary>
        /// This and the next two properties need at least one Odds entry. With an empty list,
        /// FirstOrDefault returns null and the member access throws.
        /// </summary>
        public string GameLengthRule
        {
            get { return Odds.FirstOrDefault().GameLengthRule; }
        }

        public decimal? Limit1
        {
            get { return Odds.FirstOrDefault().Limit1; }
        }

        public string Outcome
        {
            get { return Odds.FirstOrDefault().Outcome; }
        }

        /// <summary>
        /// Passes the LastBetDate of every Odds entry to MedianCalculator.Median. The LastBetDate
        /// property recomputes this on each read.
        /// </summary>
        public DateTime GetMedianLastBetDate()
        {
            var medianList = Odds.Select(o => o.LastBetDate).ToList();
            DateTime median = MedianCalculator.Median(medianList);
            return median;
        }

        public DateTime LastBetDate
        {
            get { return GetMedianLastBetDate(); }
        }

        /// <summary>
        /// Each read returns a new one-element array that holds the live Odds list, not a copy.
        /// </summary>
        public List<OddsEntityLight>[] Outcomes
        {
            get { return new[] { Odds }; }
        }

        public OddsEntityLight[] TopOutcomes { get; set; }

        public IEnumerable<OddsEntityLight> AllOutcomes { get { return Odds; } }

        public string CalculationGroup
        {
            get { return ArbTypeID.DirectArb.ToString(); }
        }

        public string Warning { get; set; }

        public string ReferenceBookmaker
        {
            get
            {
                // Returns "" for a null or empty list and otherwise the first reference entry's
                // bookmaker.
                if (ReferenceOdds == null || ReferenceOdds.Count == 0)
                    return string.Empty;
                else
                    return ReferenceOdds.Select(o => o.Bookmaker).Distinct().FirstOrDefault();
            }
        }

        public decimal? ReferenceOddsBet
        {
            get
            {
                // Finds the first reference entry whose Outcome equals that of the first Odds
                // entry, and returns null when none matches. Unlike ReferenceBookmaker, it needs
                // ReferenceOdds to be non-null.
                var refOdds = ReferenceOdds.FirstOrDefault(b => b.Outcome == Odds[0].Outcome);
                return refOdds == null ? (decimal?)null : refOdds.Odds;
            }
        }

        public OddsEntityLight ReferenceOddsBetEntity
        {
            get
            {
                var refOdds = ReferenceOdds.FirstOrDefault(b => b.Outcome == Odds[0].Outcome);
                return refOdds == null ? (OddsEntityLight)null : refOdds;
            }
        }

        public ValueBetEntityLight()
        {
            // New instances get a local-time Created stamp and BetType "Value". The copy
            // constructor does not set these itself.
            Created = DateTime.Now;
            BetType = "Value";
        }

        public ValueBetEntityLight(ValueBetEntityLight other)
            : base(other)
        { }

        /// <summary>
        /// Odds, ReferenceOdds and Match have DataMember but no ProtoMember, so protobuf does not
        /// carry them.
        /// </summary>
        [DataMember]
        public List<OddsEntityLight> Odds { get; set; }

        [DataMember]
        public List<OddsEntityLight> ReferenceOdds { get; set; }

        [DataField, DataMember]
        public decimal Value { get; set; }
        [ProtoMember(1)]
        public DecimalDto ValueDto { get { return Value; } set { Value = value; } }

        [DataField, DataMember]
        public decimal ProbabilitySuccess { get; set; }
        [ProtoMember(2)]
        public DecimalDto ProbabilitySuccessDto { get { return ProbabilitySuccess; } set { ProbabilitySuccess = value; } }

        /// <summary>
        /// The complement of ProbabilitySuccess, for example 0.4 gives 0.6.
        /// </summary>
        public decimal ProbabilityFailure
        {
            get { return 1 - ProbabilitySuccess; }
        }

        [DataField, DataMember]
        public decimal Juice { get; set; }
        [ProtoMember(3)]
        public DecimalDto JuiceDto { get { return Juice; } set { Juice = value; } }

        [DataField, DataMember]
        public decimal SuggestedStake { get; set; }
        [ProtoMember(4)]
        public DecimalDto SuggestedStakeDto { get { return SuggestedStake; } set { SuggestedStake = value; } }

        [DataField, DataMember]
        [ProtoMember(5)]
        public DateTime Created { get; set; }

        [DataField(Constant = true), DataMember]
        [ProtoMember(6)]
        public string ValueBetId { get; set; }

        [DataMember]
        public MatchEntityLight Match { get; set; }

        [DataField, DataMember]
        [ProtoMember(7)]
        public string MatchID { get; set; }

        [DataField(Constant = true), DataMember]
        [ProtoMember(8)]
        public string MarketType { get; set; }

        [DataField, DataMember]
        [ProtoMember(9)]
        public DateTime Updated { get; set; }

        [DataField, DataMember]
        [ProtoMember(10)]
        public decimal Reliability { get; set; }

        /// <summary>
        /// Sorts Odds in place, and the comparer's order picks the entry that the first-entry
        /// properties and the reference lookups use.
        /// </summary>
        public void SortOutcomes(IComparer<OddsEntityLight> comparer)
        {
            Odds.Sort(comparer);
        }

        [ProtoMember(11)]
        public DecimalDto ReliabilityDto { get { return Reliability; } set { Reliability = value; } }

        [DataField]
        [DataMember]
        [ProtoMember(12)]
        public string ReliabilityDescription { get; set; }

        [DataField(Constant = true), DataMember]
        [ProtoMember(13)]
        public string BetType { get; set; }

        [DataMember, DataField]
        [ProtoMember(14)]
        public string ReferenceBookmakerId { get; set; }

        [DataMember, DataField]
        [ProtoMember(15)]
        public bool EqualJuice { get; set; }

        public override string ID
        {
            get { return ValueBetId; }
        }

        /// <summary>
        /// Needs a non-empty Odds for the final price. Value and SuggestedStake are shown with two
        /// decimals and a trailing "%".
        /// </summary>
        public override string ToString()
        {
            return "Value: " + Value.ToString("0.00") + "%. Stake: " + SuggestedStake.ToString("0.00") +
                "%. Match: " + (Match != null ? Match.ToString() : null) + ". Odds: " + Odds.ToString() + ". Odds: " + 
                Odds.FirstOrDefault().Odds.ToString("0.00");
        }

        public string ToCsv()
        {
            var oddsRepresentation = Odds.FirstOrDefault();

            // The columns are: ID, representative OddsID, Value, SuggestedStake, odds label with
            // game length, its price, Match, EventID, EventTier, LastBetDate, minutes from now to
            // LastBetDate, Juice, the first two reference labels and prices, then an optional
            // third. Match must be non-null, and ReferenceOdds needs at least two entries.
            string strCsv = string.Format("{11}\t{20}\t{0}\t{1}\t{2} ({17})\t{3:0.000}\t{4}\t{13}\t{14}\t{15}\t{16}\t{12:0.000}\t{5} ({18})\t{6:0.000}\t{7} ({19})\t{8:0.000}\t{9}\t{10}",
                Math.Round(Value,4),
                Math.Round(SuggestedStake,4),                    
                oddsRepresentation.ToString(),
                oddsRepresentation.Odds,
                Match,
                ReferenceOdds[0].ToString(),
                ReferenceOdds[0].Odds,
                ReferenceOdds[1].ToString(),
                ReferenceOdds[1].Odds,
                (ReferenceOdds.Count > 2) ? ReferenceOdds[2].ToString()+"(" + ReferenceOdds[2].GameLengthRule.FormatGameLengthRule(true)+")" : "",
                ReferenceOdds.Count > 2 ? ReferenceOdds[2].Odds.ToString("0.000") : string.Empty,
                this.ID,
                Juice,
                Match.EventID,
                Match.EventTier,
                this.LastBetDate.ToString(Format.DATE_YMDHMS),
                Math.Round((this.LastBetDate - DateTime.Now).TotalMinutes,0),
                oddsRepresentation.GameLengthRule.FormatGameLengthRule(true),
                ReferenceOdds[0].GameLengthRule.FormatGameLengthRule(true),
                ReferenceOdds[1].GameLengthRule.FormatGameLengthRule(true),
                oddsRepresentation.OddsID
                );

            // Every period in the row becomes a comma, in numbers and in text alike. For example,
            // 2.105 becomes "2,105".
            return strCsv.Replace(".", ",");
        }

        public override EntityLightBase Clone()
        {
            return new ValueBetEntityLight(this);
        }
    }
}
