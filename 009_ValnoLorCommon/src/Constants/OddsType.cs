using System.Collections.Generic;

namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// The markets by the names the data carries.
    /// </summary>
    public static class OddsType
    {
        public const string Threeway = "Threeway";
        public const string ThreeWay = Threeway;
        public const string Win = "Win";
        public const string OverUnder = "OverUnder";
        public const string AsianHandicap = "AsianHandicap";
        public const string EuropeanHandicap = "EuropeanHandicap";
        public const string DoubleChance = "DoubleChance";

        public static List<string> GetNames()
        {
            return new List<string> { Threeway, Win, OverUnder, AsianHandicap, EuropeanHandicap, DoubleChance };
        }

        /// <summary>
        /// Markets with a draw or middle outcome (1, X, 2).
        /// </summary>
        public static bool HasThreeOutcomes(string oddsType)
        {
            return oddsType == Threeway || oddsType == EuropeanHandicap || oddsType == DoubleChance;
        }

        /// <summary>
        /// Markets with a line (handicap or total).
        /// </summary>
        public static bool HasLimit(this string oddsType)
        {
            return oddsType == OverUnder || IsHandicap(oddsType);
        }

        public static bool IsHandicap(string oddsType)
        {
            return oddsType == AsianHandicap || oddsType == EuropeanHandicap;
        }
    }
}
