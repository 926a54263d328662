/*
 * For candidates whose sport is in Sports, the Same comparison requires every chosen outcome to
 * share the candidate's interruption value. All other candidates and comparisons pass.
 */
using System;
using ValnoLor.Common.Constants;
using System.Collections.Generic;
using System.Linq;

namespace ValnoLor.Calculate.Common.Market
{
	[Serializable]
    public class SportGameInterruptionRule : OutcomeRule
    {
        public override RuleType Type { get { return RuleType.SportGameInterruption; } }

        public override bool IsFollowedBy(List<Outcome> outcomes, Outcome outcome)
        {
			if (Sports.Contains(outcome.Sport))
			{
				switch (Comparison)
				{
					case RuleComparisonEnum.Same:
						// An empty outcome list passes; values are compared as strings,
						// case-sensitively.
						foreach (var sourceOutcome in outcomes)
							if (sourceOutcome.InterruptionRule.Value != outcome.InterruptionRule.Value) return false;
                        return true;
				}
			}
			else
				return true;

            return true;
        }

        public List<SportEnum> Sports { get; set; }
    }
}
