/*
 * Nests an OddsType that forwards one constant and HasLimit to Constants.OddsType.
 */
namespace ValnoLor.Common.Constants
{
    public static class DataConstants
    {
        public static class OddsType
        {
            public const string EuropeanHandicap = Constants.OddsType.EuropeanHandicap;

            public static bool HasLimit(string oddsType)
            {
                // Qualified, since OddsType alone means this nested class.
                return Constants.OddsType.HasLimit(oddsType);
            }
        }
    }
}
