namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Odds formats: EU decimal, UK fractional, US moneyline and MY (Malay).
    /// </summary>
    public enum OddsFormat
    {
        EU, UK, US, MY, Unknown, British, American,
    }
}
