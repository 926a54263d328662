/*
 * Builds MarketRule objects that describe an arb's outcomes. One path reads a light bet entity's
 * top outcomes, the other reads a flat DataRow with per-bookie columns. Both parse the arb type
 * and each outcome's side by enum name. Both set Limit to a new, unfilled LimitOutcome.
 */
using System;
using System.Data;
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
        /// <summary>
        /// Outcome indexes here are zero-based, taken from the list count before each add. An
        /// outcome that throws during conversion is dropped, and the next one takes its index. For
        /// example, if the second of three fails, the third gets index 1.
        /// </summary>
        public static MarketRule CreateMarketRule(IBetEntityLight row)
        {
            // An unparseable CalculationGroup is not inside the try. Enum.Parse throws here,
            // before any outcome is built.
            var marketRule = new MarketRule(GetArbTypeId(row.CalculationGroup));
            marketRule.Outcomes = new List<Outcome>();
            
            row.TopOutcomes.ToList().ForEach(o =>
            {
                try
                {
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
            // Enum.Parse matches the name case-sensitively and throws when the name is null or not
            // a member.
            return (ArbTypeID)Enum.Parse(typeof(ArbTypeID), calculationGroup);
        }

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

        /// <summary>
        /// Builds a rule with outcomes 1 and 2, and outcome 3 only for a three-way row (a two-way
        /// row has no third outcome's fields).
        /// </summary>
        public static MarketRule CreateMarketRule(DataRow row)
        {
            // The arb type comes from the OddsTypeDescription column. A value that is not an
            // ArbTypeID name throws.
            var mr = new MarketRule(GetArbTypeId(row));
            mr.Outcomes = new List<Outcome>();
            // Indexes here are 1-based because they double as column suffixes, unlike the
            // zero-based entity overload.
            mr.Outcomes.Add(CreateOutcomeFromRow(row, 1));
            mr.Outcomes.Add(CreateOutcomeFromRow(row, 2));
            if(ArbHelper.IsThreeWay(row))
            	mr.Outcomes.Add(CreateOutcomeFromRow(row, 3));

            return mr;
        }
        
        
        private static ArbTypeID GetArbTypeId(DataRow row)
        {
            return (ArbTypeID)Enum.Parse(typeof(ArbTypeID), row["OddsTypeDescription"].ToString());
        }

        
        private static Outcome CreateOutcomeFromRow(DataRow row, int idx)
        {
            // BackBookie must hold a bool. This cast throws on DBNull.
            var isBack = (bool)row["BackBookie" + idx];
            var outcome = new Outcome
            {
                Index = idx,
                IsBack = isBack,
                Side = new ParticipantOutcome { Value = (OutcomeEnum)Enum.Parse(typeof(OutcomeEnum), row["BetSideBookie" + idx].ToString()) },
                Market = new MarketOutcome { Value = row["OddsTypeBookie" + idx].ToString() },
                Limit = new LimitOutcome(),
                LengthRule = new GameLengthOutcome { Value = row["GameLengthRuleBookie" + idx].ToString() },
                InterruptionRule = new GameInterruptionOutcome { Value = row["GameInterruptionRuleBookie" + idx].ToString() },
            };
            // Only the odds column is checked for DBNull. When it is empty, OddsOriginal is left
            // unset.
            if(row["ArbOdds" + idx] != DBNull.Value)
                outcome.OddsOriginal = (decimal)row["ArbOdds" + idx];
            return outcome;
        }
    }
}
