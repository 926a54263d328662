namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Game length rules of ice hockey markets.
    /// </summary>
    public enum HockeyRuleEnum
    {
        RegularTime, OvertimeIncluded, Half1,
    }
}
