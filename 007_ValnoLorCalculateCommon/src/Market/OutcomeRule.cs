/*
 * Base for rules that decide, through IsFollowedBy and guided by Comparison, whether an outcome
 * may join a list of outcomes.
 */
using System;
using System.Collections.Generic;

namespace ValnoLor.Calculate.Common.Market
{
	[Serializable]
    public abstract class OutcomeRule
    {
        public abstract RuleType Type { get; }

        public abstract bool IsFollowedBy(List<Outcome> outcomes, Outcome outcome);

        public virtual RuleComparisonEnum Comparison { get; set; }
    }
}
