namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Whether a handicap counts games or sets.
    /// </summary>
    public enum HandicapRuleEnum
    {
        Unknown, Games, Sets,
    }
}
