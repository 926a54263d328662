/*
 * Under the Same comparison, a candidate outcome is accepted only when every outcome already
 * chosen has the same CountRule as it; every other comparison rejects.
 */
using System;
using ValnoLor.Common.Constants;
using System.Collections.Generic;
using System.Linq;

namespace ValnoLor.Calculate.Common.Market
{
	[Serializable]
    public class GameCountRule : OutcomeRule
    {
        public override RuleType Type { get { return RuleType.GameCount; } }

        public override bool IsFollowedBy(List<Outcome> outcomes, Outcome outcome)
        {
            switch (Comparison)
            {
                case RuleComparisonEnum.Same:
					// An empty list passes.
					return outcomes.All(o => o.CountRule == outcome.CountRule);
            }

            return false;
        }
    }
}
