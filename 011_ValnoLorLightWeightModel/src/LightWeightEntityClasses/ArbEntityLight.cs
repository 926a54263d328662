/*
 * ArbEntityLight holds one arbitrage as an array of odds lists, one list per outcome slot, with
 * the number of slots taken from CalculationGroup. ROI is computed by picking one odds entry per
 * slot, either the first of each list or entries chosen by row index, and passing their odds,
 * commissions and back flags with the parsed arb type to Arb.CalculateROI. The result is stored in
 * a single field that ROI, Value and ROIDto all read and write. CreateArbId builds the identity
 * string from match, market and per-bookie bet details and hashes it. Since the top odds are
 * element 0 of each list, sorting with SortOutcomes changes which odds GetTopOutcomes and the
 * parameterless RecalculateRoi use.
 */
namespace ValnoLor.LightWeightModel.LightWeightEntityClasses
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using ValnoLor.Calculate.Common.Bets;
    using Arb = ValnoLor.Calculate.Common.Bets.Arb;
    using ValnoLor.Common;
    using ValnoLor.Common.Constants;
    using ValnoLor.LightWeightModel.Transport;
    using ValnoLor.LightWeightModel.Utils;
    using ProtoBuf;

    /// <summary>
    /// Arbitrage.
    /// </summary>
    [Serializable]
    [DataContract]
    [ProtoContract]
    public class ArbEntityLight : EntityLightBase<ArbEntityLight>, IBetEntityLight
    {
        /// <summary>
        /// Backing store for ROI. Both RecalculateRoi overloads overwrite it, and ROI, Value and
        /// ROIDto all share it.
        /// </summary>
        private decimal roi;

        /// <summary>
        /// Recalculates the arb.
        /// </summary>
        public void RecalculateRoi()
        {
            // Takes element 0 of every list. Each Outcomes list must be non-empty, and Outcomes
            // must have at least as many slots as CalculationGroup implies, or indexing throws.
            var outcomesList = GetTopOutcomes();

            // These three arrays are parallel: index i in each refers to the odds chosen for
            // outcome slot i.
            var oddsList = outcomesList.Select(o => o.Odds).ToArray();
            var commissionList = outcomesList.Select(o => o.Commission).ToArray();
            var backList = outcomesList.Select(o => o.Back).ToArray();
            var arbType = ArbTypes.ParseToEnum(this.CalculationGroup);

            this.roi = Arb.CalculateROI(oddsList, arbType, commissionList, backList);
        }

        /// <summary>
        /// rowIndexes[i] picks which entry of Outcomes[i] to use. For example, {0, 2} prices the
        /// first odds of slot 0 against the third odds of slot 1. The number of slots used here is
        /// rowIndexes.Count, not the count implied by CalculationGroup.
        /// </summary>
        public void RecalculateRoi(List<int> rowIndexes)
        {
            List<OddsEntityLight> outcomesList = new List<OddsEntityLight>(rowIndexes.Count);
            for (int i = 0; i < rowIndexes.Count; i++)
            {
                // Throws if rowIndexes has more entries than Outcomes has slots, or if an index is
                // past the end of its list.
                outcomesList.Add(Outcomes[i][rowIndexes[i]]);
            }

            var oddsList = outcomesList.Select(o => o.Odds).ToArray();
            var commissionList = outcomesList.Select(o => o.Commission).ToArray();
            var backList = outcomesList.Select(o => o.Back).ToArray();
            var arbType = ArbTypes.ParseToEnum(CalculationGroup);

            this.roi = Arb.CalculateROI(oddsList, arbType, commissionList, backList);
        }

        /// <summary>
        /// -1 marks "not yet parsed", so the enum is parsed once and then cached. A later change to
        /// CalculationGroup is not reflected here.
        /// </summary>
        private ArbTypeID _calculationGroupId = (ArbTypeID)(-1);

        public ArbTypeID CalculationGroupId
        {
            get
            {
                // Enum.Parse throws if CalculationGroup is null or not an ArbTypeID name, and
                // nothing caches a failure, so every read retries.
                if (_calculationGroupId == (ArbTypeID)(-1)) _calculationGroupId = (ArbTypeID)Enum.Parse(typeof(ArbTypeID), this.CalculationGroup);
                return _calculationGroupId;
            }
        }

        /// <summary>
        /// Builds the ID from entity objects. Only the first three odds are used, and a third is
        /// used only when there are more than two. At least two entries are required, and the date
        /// lookups sit outside the try, so a shorter list throws instead of returning an empty
        /// string.
        /// </summary>
        public static string CreateArbId(MatchEntityLight match, Calculate.Common.Market.MarketRule marketRule, List<OddsEntityLight> bestOddsInArb, SportEnum sport)
        {
            var numOutcomes = bestOddsInArb.Count;
            // Keeps the earliest LastBetDate of the first two or three odds. For example, 10:00,
            // 09:30 and 11:00 give 09:30.
            var lastBetDate = bestOddsInArb[0].LastBetDate;
            if (bestOddsInArb[1].LastBetDate < lastBetDate) lastBetDate = bestOddsInArb[1].LastBetDate;
            if (numOutcomes > 2) if (bestOddsInArb[2].LastBetDate < lastBetDate) lastBetDate = bestOddsInArb[2].LastBetDate;

            try
            {
                int eventID = match.EventID;
                int p1ID = match.Participant1.MasterID;
                int p2ID = match.Participant2.MasterID;
                DateTime lastBetDateV = lastBetDate;
                SportEnum sportV = sport;

                // The stored outcome name is parsed to OutcomeEnum and mapped with
                // Outcomes.ToOldStyle before it enters the ID. A name that does not parse lands in
                // the catch below.
                string betsideBookie1 = ValnoLor.Common.Constants.Outcomes.ToOldStyle((OutcomeEnum)Enum.Parse(typeof(OutcomeEnum), bestOddsInArb[0].Outcome)).ToString();
                string betsideBookie2 = ValnoLor.Common.Constants.Outcomes.ToOldStyle((OutcomeEnum)Enum.Parse(typeof(OutcomeEnum), bestOddsInArb[1].Outcome)).ToString();
                // Two-outcome arbs fill every third-bookie field with an empty string, so those
                // positions add nothing to the concatenation.
                string betsideBookie3 = numOutcomes > 2 ? ValnoLor.Common.Constants.Outcomes.ToOldStyle((OutcomeEnum)Enum.Parse(typeof(OutcomeEnum), bestOddsInArb[2].Outcome)).ToString() : "";
                string backBookie1 = bestOddsInArb[0].Back.ToString();
                string backBookie2 = bestOddsInArb[1].Back.ToString();
                string backBookie3 = numOutcomes > 2 ? bestOddsInArb[2].Back.ToString() : "";
                string oddstypeDescription = marketRule.ID.ToString();
                string oddstypeBookie1 = bestOddsInArb[0].OddsType;
                string oddstypeBookie2 = bestOddsInArb[1].OddsType;
                string oddstypeBookie3 = numOutcomes > 2 ? bestOddsInArb[2].OddsType : "";
                string betType = marketRule.BetType;
                // The "0.##" format keeps at most two decimals and drops trailing zeros: 250.50
                // becomes "250.5" and 100 becomes "100". It uses the current culture's decimal
                // separator. A null limit becomes an empty string.
                string limit1 = bestOddsInArb[0].Limit1 == null ? "" : bestOddsInArb[0].Limit1.Value.ToString("0.##");
                string limit2 = bestOddsInArb[1].Limit1 == null ? "" : bestOddsInArb[1].Limit1.Value.ToString("0.##");
                string limit3 = numOutcomes > 2 && bestOddsInArb[2].Limit1 != null ? bestOddsInArb[2].Limit1.Value.ToString("0.##") : "";

                string gameLengthBookie1 = bestOddsInArb[0].GameLengthRule;
                string gameLengthBookie2 = bestOddsInArb[1].GameLengthRule;
                string gameLengthBookie3 = (numOutcomes > 2) ? bestOddsInArb[2].GameLengthRule : "";

                string gameInterruptionBookie1 = bestOddsInArb[0].GameInterruptionRule;
                string gameInterruptionBookie2 = bestOddsInArb[1].GameInterruptionRule;
                string gameInterruptionBookie3 = (numOutcomes > 2) ? bestOddsInArb[2].GameInterruptionRule : "";

                string gameCountRuleBookie1 = bestOddsInArb[0].GameCountRule;
                string gameCountRuleBookie2 = bestOddsInArb[1].GameCountRule;
                string gameCountRuleBookie3 = (numOutcomes > 2) ? bestOddsInArb[2].GameCountRule : "";

                return CreateArbId(eventID, p1ID, p2ID, lastBetDateV, sportV, betsideBookie1, betsideBookie2, betsideBookie3,
                    backBookie1, backBookie2, backBookie3, oddstypeDescription, oddstypeBookie1, oddstypeBookie2, oddstypeBookie3,
                    betType, limit1, limit2, limit3,
                    gameLengthBookie1, gameLengthBookie2, gameLengthBookie3,
                    gameInterruptionBookie1, gameInterruptionBookie2, gameInterruptionBookie3,
                    gameCountRuleBookie1, gameCountRuleBookie2, gameCountRuleBookie3);
            }
            catch (Exception)
            {
                // Any failure while gathering fields, such as a missing participant or an
                // unparsable outcome, yields an empty ID instead of an exception.
                return String.Empty;
            }
        }

        /// <summary>
        /// Returns the Arb ID from supplied bet parameters.
        /// WARNING: If you change the way ARB ID is created, you need to change it on the backend server also
        /// </summary>
        public static string CreateArbId(int eventId, int p1Id, int p2Id, DateTime lastBetDate, SportEnum sport,
            string betsideBookie1, string betsideBookie2, string betsideBookie3,
            string backBookie1, string backBookie2, string backBookie3,
            string oddstypeDescription, string oddstypeBookie1, string oddstypeBookie2, string oddstypeBookie3,
            string betType, string limit1, string limit2, string limit3,
            string gameLengthBookie1, string gameLengthBookie2, string gameLengthBookie3,
            string gameInterruptionBookie1, string gameInterruptionBookie2, string gameInterruptionBookie3,
            string gameCountRuleBookie1, string gameCountRuleBookie2, string gameCountRuleBookie3)
        {            
            // The date text follows a per-sport format, so two dates that format the same produce
            // the same ID.
            string idDate = lastBetDate.ToString(Format.GetDateFormatForSport(sport));


            // Fields are appended with no separators, so their order determines the ID, and
            // reordering changes every ID produced.
            var source = new System.Text.StringBuilder(200);
            source.Append(eventId);
            // Taking the smaller then the larger master ID makes the ID independent of participant
            // order. For example, 57 and 12 give "1257" either way.
            source.Append(Math.Min(p1Id, p2Id));
            source.Append(Math.Max(p1Id, p2Id));
            source.Append(idDate);
            source.Append(betsideBookie1);
            source.Append(betsideBookie2);
            source.Append(betsideBookie3);
            source.Append(backBookie1);
            source.Append(backBookie2);
            source.Append(backBookie3);
            source.Append(oddstypeDescription);
            source.Append(oddstypeBookie1);
            source.Append(oddstypeBookie2);
            source.Append(oddstypeBookie3);
            source.Append(betType);
            source.Append(limit1);
            source.Append(limit2);
            source.Append(limit3);

            source.Append(gameLengthBookie1);
            source.Append(gameLengthBookie2);
            source.Append(gameLengthBookie3);

            source.Append(gameInterruptionBookie1);
            source.Append(gameInterruptionBookie2);
            source.Append(gameInterruptionBookie3);

            source.Append(gameCountRuleBookie1);
            source.Append(gameCountRuleBookie2);
            source.Append(gameCountRuleBookie3);

            // The returned ID is the hash of the whole concatenated string, so any change in any
            // field yields a different ID.
            return MD5.Calculate(source.ToString());
        }

        /// <summary>
        /// Gets the median last bet date
        /// </summary>
        public DateTime LastBetDate { get { return GetMedianLastBetDate(); } }

        /// <summary>
        /// Gets all the outcomes.
        /// </summary>
        public IEnumerable<OddsEntityLight> AllOutcomes
        {
            get
            {
                // Builds a new list on each call by flattening the slots in order, so callers may
                // modify it without touching Outcomes. Throws if Outcomes is null.
                var list = new List<OddsEntityLight>();
                for (int i = 0; i < Outcomes.Length; i++)
                {
                    list.AddRange(Outcomes[i]);
                }
                return list;
            }
        }

        /// <summary>
        /// The suggested stake as a percentage of the bankroll.
        /// This is the suggestion from the arbs class on a percentage to stake.
        /// One percent is interpreted as stake => 1 * stake, and 100 percent as 100 * stake.
        /// </summary>
        public decimal SuggestedStake { get { return 1; } set { } }

        /// <summary>
        /// The actual value of the bet. For instance ROI
        /// </summary>
        public decimal Value
        {
            get
            {
                // Value is an alias of ROI, so setting it also replaces the stored ROI.
                return ROI;
            }
            set { ROI = value; }
        }

        /// <summary>
        /// The type name
        /// </summary>
        public string BetType
        { 
            get
            {
                // BetType is an alias of ArbType.
                return ArbType;
            }
            set { ArbType = value; }
        }

        /// <summary>
        /// Hash of match information.
        /// </summary>
        [DataField]
        [DataMember]
        [ProtoMember(1)]
        public string MatchID { get; set; }

        /// <summary>
        /// Hash of all the parameters of the arb.
        /// </summary>
        [DataField(Constant = true)]
        [DataMember]
        [ProtoMember(2)]
        public string ArbID { get; set; }

        /// <summary>
        /// Created
        /// </summary>
        [DataField]
        [DataMember]
        [ProtoMember(3)]
        public DateTime Created { get; set; }

        /// <summary>
        /// Updated
        /// </summary>
        [DataField]
        [DataMember]
        [ProtoMember(4)]
        public DateTime Updated { get; set; }

        /// <summary>
        /// ROI
        /// </summary>
        [DataField]
        [DataMember]
        public decimal ROI { get { return roi; } set { roi = value; } }

        /// <summary>
        /// ROI used for transport.
        /// </summary>
        [ProtoMember(5)]
        public DecimalDto ROIDto 
        {
            // ROI itself has no ProtoMember, so protobuf transport carries it through this
            // DecimalDto conversion in both directions.
            get { return ROI; }
            set { ROI = value; }
        }

        /// <summary>
        /// Cache-key.
        /// </summary>
        [DataField(Constant = true)]
        [DataMember]
        [ProtoMember(6)]
        public string CalculationGroup { get; set; }

        /// <summary>
        /// Constant data field, also read and written through BetType.
        /// </summary>
        [DataField(Constant = true)]
        [DataMember]
        [ProtoMember(7)]
        public string ArbType { get; set; }

        /// <summary>
        /// Reliabiltiy
        /// </summary>
        [DataField]
        [DataMember]
        public decimal Reliability { get; set; }

        /// <summary>
        /// Outcomes.ToList copies only the array of list references, so each original list is
        /// sorted in place. Whatever the comparer ranks first becomes the top odds.
        /// </summary>
        public void SortOutcomes(IComparer<OddsEntityLight> comparer)
        {
            Outcomes.ToList().ForEach(l => l.Sort(comparer));
        }

        /// <summary>
        /// Reliability has no ProtoMember, so it travels through this DecimalDto wrapper.
        /// </summary>
        [ProtoMember(8)]
        public DecimalDto ReliabilityDto
        {
            get { return Reliability; }
            set { Reliability = value; }
        }

        /// <summary>
        /// Description of reliability.
        /// </summary>
        [DataField]
        [DataMember]
        [ProtoMember(9)]
        public string ReliabilityDescription { get; set; }

        /// <summary>
        /// Market type.
        /// </summary>
        [DataField(Constant = true)]
        [DataMember]
        [ProtoMember(10)]
        public string MarketType { get; set; }

        /// <summary>
        /// Optional warning.
        /// </summary>
        [DataField]
        [DataMember]
        [ProtoMember(11)]
        public string Warning { get; set; }


        /// <summary>
        /// The odds objects to each outcome
        /// </summary>
        [DataMember]
        public List<OddsEntityLight>[] Outcomes { get; set; }

        /// <summary>
        /// The match object to which the outcomes belong.
        /// </summary>
        [DataMember]
        public MatchEntityLight Match { get; set; }

        /// <summary>
        /// Map of the best bookes for each outcome.
        /// </summary>
        public HashSet<BookmakerEnum>[] BookiesForOutcome { get; set; }

        /// <summary>
        /// The best outcomes in the arb.
        /// Same as taking the first entry in each "Outcomes"
        /// </summary>
        public OddsEntityLight[] TopOutcomes { get; set; }

        /// <summary>
        /// Leaves Outcomes null, so members that index Outcomes throw until it is assigned.
        /// </summary>
        public ArbEntityLight() { }

        /// <summary>
        /// Copying is delegated entirely to the base class.
        /// </summary>
        public ArbEntityLight(ArbEntityLight other) : base(other) { }

        /// <summary>
        /// Returns a new instance built by the copy constructor.
        /// </summary>
        public override EntityLightBase Clone()
        {
            return new ArbEntityLight(this);
        }

        /// <summary>
        /// Constructs a new instance of an arb with the specified bet group.
        /// </summary>
        public ArbEntityLight(string calculationGroup)
        {
            this.CalculationGroup = calculationGroup;
            // One slot per outcome implied by the calculation group, each starting empty.
            // GetTopOutcomes and RecalculateRoi() fail until every slot holds at least one odds.
            Outcomes = new List<OddsEntityLight>[ArbTypes.NumOutcomes(this.CalculationGroup)];
            for (int i = 0; i < Outcomes.Length; i++)
            {
                Outcomes[i] = new List<OddsEntityLight>();
            }
        }

        /// <summary>
        /// Gets the median last bet date from the odds.
        /// </summary>
        public DateTime GetMedianLastBetDate()
        {
            // The median is taken over every odds in every slot, not only the top odds.
            var dates = Outcomes.SelectMany(o => o).Select(oo => oo.LastBetDate).ToList();
            var result = MedianCalculator.Median(dates);
            return result;
        }

        public OddsEntityLight[] GetTopOutcomes()
        {
            // The slot count comes from CalculationGroup, not Outcomes.Length, so a mismatched
            // Outcomes array either indexes past its end or ignores extra slots.
            var numOutcomes = ArbTypes.NumOutcomes(this.CalculationGroup);
            var result = new OddsEntityLight[numOutcomes];
            
            for (int i = 0; i < numOutcomes; i++)
            {
                result[i] = Outcomes[i][0];
            }

            return result;
        }

        /// <summary>
        /// The arb is identified by ArbID.
        /// </summary>
        public override string ID
        {
            get { return ArbID; }
        }

        /// <summary>
        /// String representation.
        /// </summary>
        public string ToString()
        {
            // Produces the ROI in ARBFORMAT_1DECIMAL, a percent sign and a space, followed by each
            // top odds' text joined with ", ".
            string s = "";

            foreach (var o in GetTopOutcomes())
            {
                if (s.Length > 0) s += ", ";
                s += o.ToString();
            }

            return string.Format("{0}% ", ROI.ToString(Format.ARBFORMAT_1DECIMAL)) + s;
        }
    }
}
