using System;

namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Format strings for odds, arbs, money and dates.
    /// </summary>
    public static class Format
    {
        public const string ODDSFORMAT = "0.00";
        public const string ODDSFORMAT_3DECIMALS = "0.000";
        public const string ARBFORMAT_1DECIMAL = "0.0";
        public const string CURRENCY_DISPLAY = "#,##0.00";
        public const string TIME_HM = "HH:mm";
        public const string TIME_HMS = "HH:mm:ss";
        public const string DATE_YMD = "yyyy-MM-dd";
        public const string DATE_YMDH = "yyyy-MM-dd HH";
        public const string DATE_YMDHM = "yyyy-MM-dd HH:mm";
        public const string DATE_YMDHMS = "yyyy-MM-dd HH:mm:ss";
        public const string DATE_SHORT_WITH_YEAR = "d MMM yyyy HH:mm";

        /// <summary>
        /// The part of a start time that identifies a match: the hour for horse racing, where many
        /// races share a day, the day for every other sport.
        /// </summary>
        public static string GetDateFormatForSport(SportEnum sport)
        {
            return sport == SportEnum.HorseRacing || sport == SportEnum.GreyhoundRacing ? DATE_YMDHM : DATE_YMD;
        }
    }
}
