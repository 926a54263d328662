namespace ValnoLor.Calculate.Common
{
    /// <summary>
    /// Values follow declaration order, so append new members at the end.
    /// </summary>
    [System.Serializable]
    public enum ExclusionType
    {
        Match,
        Bet,
        Odds,
        CMRuleInstance,
        CMRuleGroup,
        Arb, OddsId, Event, Head, CFRuleGroup, CFRuleInstance, CalculationGroup, MarketRuleInstance, MatchLines, All,
    }
}
