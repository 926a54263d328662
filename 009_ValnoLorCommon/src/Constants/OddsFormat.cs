namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Odds formats: EU decimal, UK fractional, US moneyline and MY (Malay). EU, UK and US are
    /// 1, 2 and 3, the numbers of the program's odds format setting.
    /// </summary>
    public enum OddsFormat
    {
        EU = 1, UK, US, MY, Unknown, British, American,
    }
}
