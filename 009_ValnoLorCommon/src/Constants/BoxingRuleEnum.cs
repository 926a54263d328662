namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Game length rules of boxing markets.
    /// </summary>
    public enum BoxingRuleEnum
    {
        RegularTime,
    }
}
