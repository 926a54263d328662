/*
 * Models a single-outcome value bet and the odds arithmetic around it. The constructor stores one
 * odds entry with reference odds, juice and bankroll settings, then calls Calculate;
 * CalculateInternal adjusts the odds, derives the percentage value and sizes a stake. Static
 * helpers convert between odds, juice, value and probability, and ValueBetUtil inverts
 * CalculateValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Calculate.Common.Market;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;

namespace ValnoLor.Calculate.Common.Bets
{
    [Serializable]
    public class Valuebet : BetBase 
    {
        private decimal _referenceJuice;
        private bool _equalJuice;
        private BankrollSettings _bankrollSettings;
        private decimal _value;

        public override decimal RetentionRate(BetNumberEnum side)
        {
            return 0;
        }

        public override decimal Value
        {
            get
            {
                return this._value;
            }
        }

        public List<decimal> OtherReferenceOdds
        {
            get;
            private set;
        }

        public decimal ReferenceOdds
        {
            get;
            private set;
        }

        public decimal ProbabilitySuccess
        {
            get;
            private set;
        }

        public Valuebet(decimal valueOdds, List<List<IOddsOperation>> oddsOperations, decimal referenceOdds, List<decimal> otherReferenceOdds, decimal referenceJuice, bool equalJuice, decimal probabilitySuccess, MarketRule marketRule, BankrollSettings bankrollSettings)
        {
            // A null rule falls back to DNB_1X2, since the first outcome's IsBack is read next.
            if (marketRule != null)
                this.m_MarketRule = marketRule;
            else
                this.m_MarketRule = new MarketRule(ArbTypeID.DNB_1X2);
            this._odds = new List<IOddsEntityInTheArb>()
            {
                (IOddsEntityInTheArb) new OddsEntityInTheArb()
                {
                    Back = this.m_MarketRule.Outcomes[0].IsBack,
                    Odds = valueOdds
                }
            };
            // Only the first operation list is used; oddsOperations needs at least one.
            this._odds[0].Operations = oddsOperations[0];
            this.ReferenceOdds = referenceOdds;
            this.OtherReferenceOdds = otherReferenceOdds;
            this.ProbabilitySuccess = probabilitySuccess;
            this._referenceJuice = referenceJuice;
            this._equalJuice = equalJuice;
            this._bankrollSettings = bankrollSettings;
            // Calculate runs last, once every field the value and stake use is set.
            this.Calculate();
        }

        public override decimal TotalStake { get; set; }

        protected override void CalculateInternal()
        {
            // Operations run first so OddsForCalculation holds adjusted odds; lay odds are then
            // turned into back odds for the value and stake steps.
            this._odds.ForEach(o =>
            {
                o.ApplyOperations();
                if (o.Back)
                    return;
                o.OddsForCalculation = OddsUtil.LayToBack(o.OddsForCalculation);
            });

            SimpleKellyCriterionStakeCalculator stakeCalculator = new SimpleKellyCriterionStakeCalculator(_bankrollSettings);
            _value = CalculateValue(_odds[0].OddsForCalculation, ReferenceOdds, _referenceJuice);

            // A negative value means zero stake; otherwise the stake calculator sizes it from the
            // adjusted odds and ProbabilitySuccess.
            if (_value < 0)
                _odds[0].Stake = 0;
            else
                _odds[0].Stake = stakeCalculator.CalculateStakeInBookmakerCurrencyWithMaxStake(_odds[0].OddsForCalculation, ProbabilitySuccess, CurrencyCode.ReferenceCurrency, CurrencyCode.ReferenceCurrency, 0.01m);

            // A non-zero m_MaxStake replaces the stake whatever the value.
            if (m_MaxStake != 0)
            {
                _odds[0].Stake = m_MaxStake;
            }
        }

        /// <summary>
        /// Percentage edge over the reference odds grossed up by the juice: odds 2.2, reference
        /// 2.0, juice 0.05 gives 2.2 / 2.1 * 100 - 100 ≈ 4.76. A zero reference returns 0 instead
        /// of dividing by zero.
        /// </summary>
        public static decimal CalculateValue(decimal odds, decimal referenceOdds, decimal referenceJuice)
        {
            if (referenceOdds == 0)
                return 0;
            return odds / (referenceOdds * (referenceJuice + 1)) * 100 - 100;
        }

        protected override void CalculateProfitForGroup(decimal[] odds, decimal[] stake, decimal[] liability, decimal[] profit)
        {
            for (int index = 0; index < odds.Length; ++index)
                profit[index] = stake[index] * odds[index] - m_TotalStake;
        }

        /// <summary>
        /// CalculateJuice strips zeros from this same list in place, so zero odds vanish from the
        /// caller's list and from the result.
        /// </summary>
        public static List<decimal> RemoveJuice(List<decimal> odds)
        {
            return RemoveJuice(odds, CalculateJuice(odds));
        }

        public static List<decimal> RemoveJuice(List<decimal> odds, decimal juice)
        {
            return odds.Select(o => RemoveJuice(o, juice)).ToList();
        }

        /// <summary>
        /// 1.9 with juice 0.05 becomes 1.995.
        /// </summary>
        public static decimal RemoveJuice(decimal odds, decimal juice)
        {
            return odds * (1 + juice);
        }

        public static List<decimal> AddJuice(List<decimal> odds, decimal juice)
        {
            return odds.Select(o => AddJuice(o, juice)).ToList();
        }

        /// <summary>
        /// Scales by (1 - juice): 2.0 with juice 0.05 becomes 1.9.
        /// </summary>
        public static decimal AddJuice(decimal odds, decimal juice)
        {
            return odds - (odds * juice);
        }

        /// <summary>
        /// Summed implied probabilities minus one: 1.9 and 1.9 give 2 / 1.9 - 1 ≈ 0.0526. Zeros are
        /// first removed from the caller's list; an empty list yields -1.
        /// </summary>
        public static decimal CalculateJuice(List<decimal> refOdds)
        {
            refOdds.RemoveAll(x => x == 0);
            decimal juice = refOdds.Sum(o => 1 / o);
            decimal propJuice = juice - 1;
            return propJuice;
        }

        public static decimal CalculateProportionalValue(decimal softOdds, decimal referenceOdds, decimal otherReferenceOdds2, decimal? otherReferenceOdds3 = null)
        {
            List<decimal> refOdds = new List<decimal>() { otherReferenceOdds2 };
            if (otherReferenceOdds3.HasValue)
                refOdds.Add(otherReferenceOdds3.Value);
            return CalculateProportionalValue(softOdds, referenceOdds, refOdds);
        }

        public static decimal CalculateProportionalValue(decimal softOdds, decimal referenceOdds, List<decimal> otherReferenceOdds)
        {
            if (otherReferenceOdds.Count < 1 || otherReferenceOdds.Count > 2)
                throw new ArgumentOutOfRangeException("otherReferenceOdds", "Other reference odds should include 1 or 2 other sides");

            // odds holds the reference plus 1 or 2 other sides; a zero among them is dropped by
            // CalculateJuice and may leave too few entries for CalculateProportionalOdds, which
            // then throws. Reference 1.9, other 1.9 and soft 2.0 give juice 0.0526, proportional
            // odds 2.0 and value 0.
            List<decimal> odds = new List<decimal>() { referenceOdds };
            odds.AddRange(otherReferenceOdds);
            decimal totalJuice = CalculateJuice(odds);
            decimal propOdds = CalculateProportionalOdds(referenceOdds, totalJuice, odds.Count);
            decimal propValue = CalculateProportionalValueFromOddsWithoutPropJuice(softOdds, propOdds);
            return propValue * 100;
        }

        /// <summary>
        /// Calculates the value of the given bookmakers odds. The odds of the tipbookmakers should be replaced with their proportional odds.
        /// </summary>
        /// <param name="softOdds">Given bookmakers odds.</param>
        /// <param name="oddsWithoutPropJuice">Tipbookmakers odds whithout the proportional juice.</param>
        public static decimal CalculateProportionalValueFromOddsWithoutPropJuice(decimal softOdds, decimal oddsWithoutPropJuice)
        {
            // A fraction, not a percentage: 2.1 against 2.0 gives 0.05.
            return softOdds / oddsWithoutPropJuice - 1;
        }

        public static decimal CalculateProportionalOdds(decimal odds, decimal totalJuice, int nrOdds)
        {
            if (nrOdds < 2 || nrOdds > 3)
                throw new ArgumentOutOfRangeException("nrOdds", "Nr of odds must be 2 or 3");
            // Lowers each implied probability by an equal share of the juice, 1/propOdds = 1/odds
            // - totalJuice/nrOdds; odds 1.9, juice 0.0526 and two outcomes give 3.8 / 1.9 = 2.0.
            decimal propOdds = nrOdds * odds / (nrOdds - totalJuice * odds);
            return propOdds;
        }

        public static decimal CalculateProportionalJuice(decimal odds, decimal totalJuice, int nrOdds)
        {
            if (nrOdds != 2 && nrOdds != 3)
                throw new ArgumentOutOfRangeException("nrOdds", "Odds must be 2 or 3");
            decimal propOdds = CalculateProportionalOdds(odds, totalJuice, nrOdds);
            // For the case above, 2.0 / 1.9 - 1 ≈ 0.0526.
            decimal propJuice = propOdds / odds - 1;
            return propJuice;
        }
    }

    public static class ValueBetUtil
    {
        public static decimal OddsFromValue(decimal value, decimal referenceOdds, decimal juice)
        {
            // Value 4.76, reference 2.0 and juice 0.05 give back about 2.2.
            return (value + 100) * referenceOdds * (juice + 1) / 100;
        }

        public static decimal CalculateProbabilitySuccess(decimal odds, decimal juice)
        {
            // Zero odds return 0; otherwise odds 2.0 with juice 0.05 give 0.5 / 1.05 ≈ 0.476.
            if (odds == 0)
                return 0;
            return 1 / odds / (juice + 1);
        }
    }
}
