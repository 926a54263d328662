namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Game length rules of soccer markets.
    /// </summary>
    public enum SoccerRuleEnum
    {
        RegularTime, OvertimeIncluded, Half1,
    }
}
