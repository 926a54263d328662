#region Using

using System;
using System.Collections.Generic;
using System.Data;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Market;

#endregion

namespace ValnoLor.Client.Common
{
    public static class MarketRuleHelper 
    {
        /// <summary>
        /// Builds a rule with outcomes 1 and 2, and outcome 3 only when the rule ID is above zero.
        /// </summary>
        public static MarketRule CreateMarketRule(DataRow row)
        {
            var mr = new MarketRule(GetArbTypeId(row));
            mr.Outcomes = new List<Outcome>();
            mr.Outcomes.Add(CreateOutcomeFromRow(row, 1));
            mr.Outcomes.Add(CreateOutcomeFromRow(row, 2));
            if(mr.ID > 0)
            	mr.Outcomes.Add(CreateOutcomeFromRow(row, 3));

            return mr;
        }
        
        
        private static ArbTypeID GetArbTypeId(DataRow row)
        {
            // The description text has to match an ArbTypeID name exactly, or Enum.Parse throws.
            return (ArbTypeID)Enum.Parse(typeof(ArbTypeID), row["OddsTypeDescription"].ToString());
        }

        
        private static Outcome CreateOutcomeFromRow(DataRow row, int idx)
        {
            // The cast throws on DBNull, so every outcome's back/lay flag must be set.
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
            // Odds are optional; a DBNull value leaves OddsOriginal unset instead of failing the
            // cast.
            if(row["ArbOdds" + idx] != DBNull.Value)
                outcome.OddsOriginal = (decimal)row["ArbOdds" + idx];
            return outcome;
        }

    }
}
