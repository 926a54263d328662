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
        Arb, Event, Head, CFRuleGroup, CFRuleInstance, CalculationGroup, MarketRuleInstance, MatchLines, All, OddsId = Odds,
    }
}
