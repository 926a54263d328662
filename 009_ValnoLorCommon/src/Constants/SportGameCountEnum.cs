namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// What a line of a sport counts.
    /// </summary>
    public enum SportGameCountEnum
    {
        Unknown, Games,
    }
}
