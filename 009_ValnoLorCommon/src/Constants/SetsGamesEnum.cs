namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Whether a line counts games or sets.
    /// </summary>
    public enum SetsGamesEnum
    {
        Unknown, Games, Sets,
    }
}
