/*
 * Result of filtering a single bet: NewOdds keeps it with updated values, Skip rejects it.
 */
namespace ValnoLor.Client.Common.BetFilter
{
    public enum RuleResult
    {
        NewOdds = 0,
        Skip = 1
    }
}
