namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// The markets, by the names OddsType uses.
    /// </summary>
    public enum OddsTypeEnum
    {
        Threeway, Win, OverUnder, AsianHandicap, EuropeanHandicap,
    }
}
