namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Market and rule names as they appear in the data, and the id of a promotion row.
    /// </summary>
    public static class Keyword
    {
        public const string Threeway = OddsType.Threeway;
        public const string Win = OddsType.Win;
        public const string OverUnder = OddsType.OverUnder;
        public const string AsianHandicap = OddsType.AsianHandicap;
        public const string EuropeanHandicap = OddsType.EuropeanHandicap;
        public const string DoubleChance = OddsType.DoubleChance;
        public const string RegularTime = GameLengthRule.RegularTime;
        public const string OvertimeIncluded = GameLengthRule.OvertimeIncluded;
        public const string PROMOTION_ROW = "PROMOTION_ROW";
    }
}
