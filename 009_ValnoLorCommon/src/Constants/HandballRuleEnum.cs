namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Game length rules of handball markets.
    /// </summary>
    public enum HandballRuleEnum
    {
        RegularTime, OvertimeIncluded,
    }
}
