namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Game length rules of tennis markets.
    /// </summary>
    public enum TennisGameLengthRule
    {
        RegularTime,
    }
}
