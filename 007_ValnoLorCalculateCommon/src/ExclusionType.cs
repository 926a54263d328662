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
        Event, CFRuleGroup, CFRuleInstance, CalculationGroup, MarketRuleInstance, All,
        // Other names for the same things: the filters read OddsId, the hide menus write Arb and Head, the hide
        // count and the admin's confirm read MatchLines.
        OddsId = Odds, Arb = Bet, Head = Odds, MatchLines = Match,
    }
}
