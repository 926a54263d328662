namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Game length rules of basketball markets.
    /// </summary>
    public enum BasketballRuleEnum
    {
        RegularTime, OvertimeIncluded,
    }
}
