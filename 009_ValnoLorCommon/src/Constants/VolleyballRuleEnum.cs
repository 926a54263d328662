namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Game length rules of volleyball markets.
    /// </summary>
    public enum VolleyballRuleEnum
    {
        RegularTime,
    }
}
