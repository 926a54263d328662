/*
 * Defines column names for the overview, which reuse the statistics names except that LastUpdate
 * replaces Date. It also declares an updater contract that produces an overview table from an
 * existing one plus a sequence of statistics tables.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace ValnoLor.Schema
{
    public static class StatsOddsOverviewColumns
    {
        public const string Bookmaker = "Bookmaker";
        public const string Sport = "Sport";
        public const string OddsType = "OddsType";
        public const string OddsCount = "OddsCount";
        public const string LastUpdate = "LastUpdate";
    }

    public interface IStatsOddsOverviewUpdater
    {
        StatsOddsOverviewTable Update(StatsOddsOverviewTable original, IEnumerable<StatsOddsTable> latestTables);
    }
}
