/*
 * Filters candidates by sport: Or accepts one whose Sport appears in Sports, and Not accepts one
 * whose Sport does not.
 */
using System;
using ValnoLor.Common.Constants;
using System.Diagnostics;
using System.Collections.Generic;

namespace ValnoLor.Calculate.Common.Market
{
	[Serializable]
    public class SportRule : OutcomeRule
    {
        public override RuleType Type { get { return RuleType.Sport; } }

        public override bool IsFollowedBy(List<Outcome> outcomes, Outcome outcome)
        {
			switch (Comparison)
			{
				case RuleComparisonEnum.Or:
					// An empty Sports list rejects every candidate here but accepts every one
					// under Not.
					foreach (var sport in Sports)
						if (sport == outcome.Sport) return true;
                    return false;
				case RuleComparisonEnum.Not:
					foreach (var sport in Sports)
						if (sport == outcome.Sport) return false;
					return true;
			}

            // Other comparisons stop an attached debugger and reject.
            if (Debugger.IsAttached) Debugger.Break();
            return false;
        }

        public List<SportEnum> Sports { get; set; }
    }
}
