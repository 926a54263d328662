namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Where a bookmaker's odds come from.
    /// </summary>
    public enum OddsProviderEnum
    {
        Unknown, ValnoLor, OddsServer, DataApi, Kambi, SitecoreAutoreader, Unibet, BetFair,
    }
}
