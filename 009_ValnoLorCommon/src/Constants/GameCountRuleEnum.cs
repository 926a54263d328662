namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// What a handicap or total counts.
    /// </summary>
    public enum GameCountRuleEnum
    {
        Unknown, Games, Sets,
    }
}
