/*
 * Holds five constant column names, each value identical to its member name; as consts, they are
 * compiled into every caller.
 */
using System.Diagnostics.CodeAnalysis;

namespace ValnoLor.Schema
{
    public static class StatsOddsColumns
    {
        public const string Sport = "Sport";
        public const string OddsType = "OddsType";
        public const string OddsCount = "OddsCount";
        public const string Bookmaker = "Bookmaker";
        public const string Date = "Date";
    }
}
