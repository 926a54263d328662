/*
 * Tests a candidate outcome's Limit.Value against the decimal Limit using the rule's Comparison;
 * the other chosen outcomes play no part.
 */
using System;
using ValnoLor.Common.Constants;
using System.Diagnostics;
using System.Collections.Generic;

namespace ValnoLor.Calculate.Common.Market
{
	[Serializable]
    public class LimitRule : OutcomeRule
    {
        public override RuleType Type { get { return RuleType.Limit; } }

        public override bool IsFollowedBy(List<Outcome> outcomes, Outcome outcome)
        {
            switch (Comparison)
            {
                case RuleComparisonEnum.Mod:
                    var v = outcome.Limit.Value;
                    // Maps the limit to its fractional part in (0, 1], with whole numbers giving
                    // 1. For example, -2.5 becomes -2.5 + 2 + 1 = 0.5, 3.5 becomes 3.5 % 3 = 0.5,
                    // and 3 becomes 0 and then 1.
                    if (v < 0) v += Math.Abs((int) v) + 1;
                    else if (v > 1) v %= (int) v;

                    if (v == 0) v = 1;

                    return v == Limit;
                case RuleComparisonEnum.EvenDivisor:
                    // The limit is truncated to an integer first; a Limit of zero makes the
                    // decimal remainder throw DivideByZeroException.
                    return (int) outcome.Limit.Value%Limit == 0;
                case RuleComparisonEnum.GreaterThan:
                    return outcome.Limit.Value > Limit;
                case RuleComparisonEnum.GreaterOrEqualThan:
                    return outcome.Limit.Value >= Limit;
                case RuleComparisonEnum.SmallerThan:
                    return outcome.Limit.Value < Limit;
                case RuleComparisonEnum.SmallerOrEqualThan:
                    return outcome.Limit.Value <= Limit;
                case RuleComparisonEnum.Equal:
                    return outcome.Limit.Value == Limit;
            }

            if (Debugger.IsAttached) Debugger.Break();
            return false;
        }

        public decimal Limit { get; set; }
    }
}
