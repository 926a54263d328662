/*
 * Operators a market rule can apply: comparisons, divisibility, parity, logical combinations, and
 * Any or Same matches.
 */
using System;

namespace ValnoLor.Calculate.Common.Market
{
    [Serializable]
    public enum RuleComparisonEnum
    {
        Mod,
        EvenDivisor,
        GreaterThan,
        GreaterOrEqualThan,
        SmallerThan,
        SmallerOrEqualThan,
        And,
        Or,
        Equal,
        Not,
        Odd,
        Even,
        Any,
        Same
    }
}
