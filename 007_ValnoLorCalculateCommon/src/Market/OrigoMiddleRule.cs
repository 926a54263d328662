/*
 * Rejects a pair of outcomes, both OvertimeIncluded, where one limit is exactly 0 and the other
 * lies strictly between 0 and 1.
 */
using System;
using ValnoLor.Common.Constants;
using System.Collections.Generic;
using System.Linq;

namespace ValnoLor.Calculate.Common.Market
{
	[Serializable]
    public class OrigoMiddleRule : OutcomeRule
    {
        public override RuleType Type { get { return RuleType.OutcomeSet; } }

        public override bool IsFollowedBy(List<Outcome> outcomes, Outcome outcome)
        {
            if (outcomes.Count != 2)
                return true;

            if (outcomes.Any(o => o.LengthRule.Value != "OvertimeIncluded"))
                return true;

            // For example, limits 0 and 0.5 are rejected, while 0 and 1, or 0 and -0.5, pass.
            if ((outcomes[0].Limit.Value == 0 && outcomes[1].Limit.Value < 1 && outcomes[1].Limit.Value > 0)
                || (outcomes[1].Limit.Value == 0 && outcomes[0].Limit.Value < 1 && outcomes[0].Limit.Value > 0))
                return false;

            return true;
        }
    }
}
