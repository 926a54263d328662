namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// What a handicap or total counts.
    /// </summary>
    public enum GameCountEnum
    {
        Unknown, Games,
    }
}
