/*
 * Describes a market pattern: template outcomes in Outcomes, plus OutcomeRules tested against
 * candidate outcomes. Matches first filters a candidate by side and by odds-type rules. It then
 * converts the candidate to Asian form through Converter, turns a lay into a back where possible,
 * applies the limit rules and finally compares the result with the first template outcome. Copies
 * made with the copy constructor share the template's rules but collect their own outcomes, and
 * Reverse, Sort and Equals reorder Outcomes in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValnoLor.Calculate.Common.Bets;
using ValnoLor.Common.Constants;

namespace ValnoLor.Calculate.Common.Market
{
    [Serializable]
    public class MarketRule
    {
        public MarketRule()
        {
            Outcomes = new List<Outcome>();
            Rules = new List<OutcomeRule>();
            BetType = "Arb";
            ID = ArbTypeID.Unknown;
        }

        public MarketRule(ArbTypeID arbTypeId)
            : this()
        {
            ID = arbTypeId;
            Reversed = Arb.IsReversed(arbTypeId);
        }

        /// <summary>
        /// This constructor does not chain to the parameterless one, so BetType stays null and
        /// Reversed stays false. Rules is the same list object as the source's, while Outcomes
        /// starts empty.
        /// </summary>
        public MarketRule(MarketRule marketRule)
        {
            ID = marketRule.ID;
            Rules = marketRule.Rules;
            Instance = true;
            Outcomes = new List<Outcome>();
        }

        public ArbTypeID ID { get; set; }

        public List<Outcome> Outcomes { get; set; }
        public List<OutcomeRule> Rules { get; set; }

        public bool Reversed { get; set; }
        public bool Instance { get; set; }

        public string BetType { get; set; }

        /// <summary>
        /// More than one distinct market value gives "CrossMarket"; otherwise the single market
        /// value is returned. An empty Outcomes list throws at the index.
        /// </summary>
        public string MarketType
        {
            get
            {
                var normalMarkets = Outcomes.GroupBy(o => o.Market.Value).Count();
                if (normalMarkets > 1) return "CrossMarket";
                return Outcomes[0].Market.Value;
            }
        }

        public int NoOutcomes
        {
            get { return Outcomes.Count; }
        }

        public int NoRules
        {
            get { return Rules == null ? 0 : Rules.Count; }
        }

        public string SourceOutcome { get; set; }

        /// <summary>
        /// Outcomes must hold at least one entry, because the last step compares against
        /// Outcomes[0].
        /// </summary>
        public bool Matches(Outcome outcome)
        {
            OutcomeEnum oldStyleOutcome = outcome.Side.Value.ToOldStyle();
            // Rejects a backed AwayWin or a laid HomeWin (after ToOldStyle), the same test as
            // Outcome.IsReversedIfFirst. This happens when the ID is Unknown or ForesDraw, or when
            // the candidate is double chance or three-way; in other cases such a candidate goes
            // on.
            if (((oldStyleOutcome == OutcomeEnum.AwayWin && outcome.IsBack) ||
                (oldStyleOutcome == OutcomeEnum.HomeWin && !outcome.IsBack)) &&
                (!(ID != ArbTypeID.Unknown && outcome.Market.Value != "DoubleChance" && outcome.Market.Value != "Threeway") || ID == ArbTypeID.ForesDraw))
                return false;

            if (!MatchesRules(outcome, RuleType.OddsType))
                return false;

            Outcome newOutcome = Converter.ConvertToAH(outcome);
            if (!newOutcome.IsValid)
                return false;

            // Limit rules are checked against the back form, so an invertible lay is inverted
            // first. A lay that cannot be inverted is checked as it stands.
            if (!newOutcome.IsBack && Converter.CanInvert(newOutcome))
                newOutcome = Converter.Invert(newOutcome);

            if (!MatchesRules(newOutcome, RuleType.Limit))
                return false;

            if (!Outcomes[0].Matches(newOutcome))
                return false;

            return true;
        }

        private bool ContainsOddsTypeAndSide(string oddsType, OutcomeEnum side)
        {
            foreach (Outcome outcome in Outcomes)
            {
                if ((outcome.Market.Value == oddsType) && (outcome.Side.Sign == SignEnum.Fixed) &&
                    outcome.Side.Value == side) return true;
            }
            return false;
        }

        private bool ContainsLimitRule(RuleComparisonEnum comparison, decimal limit)
        {
            foreach (OutcomeRule rule in Rules)
            {
                if (rule.Type != RuleType.Limit)
                    continue;

                // Every rule typed Limit is assumed to be a LimitRule; the cast throws otherwise.
                if (rule.Comparison == comparison && ((LimitRule)rule).Limit == limit)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Passes only when each rule of the given type accepts the candidate against the template
        /// outcomes. If there are no rules of that type, the result is true.
        /// </summary>
        public bool MatchesRules(Outcome outcome, RuleType type)
        {
            foreach (OutcomeRule rule in Rules)
            {
                if (rule.Type != type)
                    continue;

                if (!rule.IsFollowedBy(Outcomes, outcome))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Tests a whole list with no single candidate, passing null. Unlike NoRules, this needs
        /// Rules to be non-null.
        /// </summary>
        public bool MatchesRules(List<Outcome> outcomes, RuleType type)
        {
            return Rules.Where(rule => rule.Type == type)
                .All(rule => rule.IsFollowedBy(outcomes, null));
        }

        public void AddOutcome(Outcome newOutcome)
        {
            Outcomes.Add(newOutcome);
        }

        /// <summary>
        /// Joins the outcome strings with "-". Instance chooses the concrete format over the
        /// pattern format.
        /// </summary>
        public override string ToString()
        {
            string result = "";
            foreach (Outcome outcome in Outcomes)
            {
                if (result.Length > 0)
                    result += "-";

                result += outcome.ToString(Instance);
            }

            return result;
        }

        public void Sort()
        {
            Outcomes.Sort();
        }

        /// <summary>
        /// IDs below TwoWay keep their value after the reorder. Any other ID moves to the
        /// neighbouring enum value: down one if Arb.IsReversed reports it reversed, up one
        /// otherwise.
        /// </summary>
        public void Reverse()
        {
            Outcomes.Reverse();

            if (ID < ArbTypeID.TwoWay)
                return;

            if (Arb.IsReversed(ID))
                ID = ID - 1;
            else
                ID = ID + 1;
        }

        /// <summary>
        /// A null argument throws at GetType. For non-instance rules, both sides are sorted in
        /// place first, so template order does not affect the result but both objects are left
        /// reordered. Rules are compared in their stored order.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (typeof(MarketRule) != obj.GetType())
                return false;

            MarketRule other = (MarketRule) obj;

            if (!Instance)
            {
                Sort();
                other.Sort();
            }

            if (ID != other.ID)
                return false;

            if (Instance != other.Instance)
                return false;

            if (NoOutcomes != other.NoOutcomes)
                return false;

            for (int i = 0; i < NoOutcomes; ++i)
            {
                if (!Outcomes[i].Equals(other.Outcomes[i]))
                    return false;
            }

            if (NoRules != other.NoRules)
                return false;

            for (int i = 0; i < NoRules; ++i)
            {
                if (!Rules[i].Equals(other.Rules[i]))
                    return false;
            }
            return true;
        }
    }
}
