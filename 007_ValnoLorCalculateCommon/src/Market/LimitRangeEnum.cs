/*
 * Comparison modes for a limit: equal, greater or smaller, inclusive or not.
 */
namespace ValnoLor.Calculate.Common.Market
{
    public enum LimitRangeEnum
    {
        Same = 0,
        GreaterThan = 1,
        GreaterOrEqualThan = 2,
        SmallerThan = 3,
        SmallerOrEqualThan = 4,
    }
}
