using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Calculate.Common.Market;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.Client.Common
{
    public static class MarketRuleHelper
    {
        public static MarketRule CreateMarketRule(IBetEntityLight row)
        {
            // Enum.Parse throws if CalculationGroup is not an ArbTypeID name; this is not caught.
            var marketRule = new MarketRule(GetArbTypeId(row.CalculationGroup));
            marketRule.Outcomes = new List<Outcome>();
            
            row.TopOutcomes.ToList().ForEach(o =>
            {
                try
                {
                    // An outcome that fails to convert is dropped silently. The index is the
                    // current count, so kept outcomes stay numbered 0, 1, 2: if the second of
                    // three fails, the third gets index 1.
                    marketRule.Outcomes.Add(CreateOutcomeFromRow(o, marketRule.Outcomes.Count));
                }
                catch
                {
                    //ignore
                }
            });

            return marketRule;
        }

        private static ArbTypeID GetArbTypeId(string calculationGroup)
        {
            return (ArbTypeID)Enum.Parse(typeof(ArbTypeID), calculationGroup);
        }

        /// <summary>
        /// Limit is always an empty LimitOutcome; the row's limits are not carried over.
        /// </summary>
        private static Outcome CreateOutcomeFromRow(OddsEntityLight row, int idx)
        {
            return new Outcome
            {
                Index = idx,
                IsBack = row.Back,
                Side =
                    new ParticipantOutcome
                    {Value = (OutcomeEnum) Enum.Parse(typeof (OutcomeEnum), row.Outcome)},
                Market = new MarketOutcome {Value = row.OddsType},
                Limit = new LimitOutcome(),
                LengthRule = new GameLengthOutcome {Value = row.GameLengthRule},
                InterruptionRule = new GameInterruptionOutcome {Value = row.GameInterruptionRule},
                OddsOriginal = row.Odds
            };
        }
    }
}
