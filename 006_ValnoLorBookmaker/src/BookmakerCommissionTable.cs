/*
 * Builds an in-memory lookup of commission percentages once, in the constructor, from a
 * BookmakerSettingCollection, covering every combination of bookmaker, client sport and odds type
 * name. The values sit in three nested dictionaries keyed by names as text. The read-only indexer
 * returns one stored decimal, so later changes to the settings are not seen.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class BookmakerCommissionTable : ICommissionTable
    {
        public BookmakerCommissionTable(BookmakerSettingCollection settings)
        {
            bookieCommissions = new Dictionary<string, Dictionary<string, Dictionary<string, decimal>>>();
            // Keys are enum ToString() names, so indexer callers must pass that exact spelling,
            // e.g. "BetOnline" and "Tennis".
            foreach (BookmakerEnum bookie in Bookmakers.GetNames(false))
            {
                bookieCommissions.Add(bookie.ToString(), new Dictionary<string, Dictionary<string, decimal>>());
                foreach (SportEnum sport in SportUtil.GetValuesForClient())
                {
                    bookieCommissions[bookie.ToString()].Add(sport.ToString(), new Dictionary<string, decimal>());
                    foreach (var oddsType in OddsType.GetNames())
                    {
                        // Each combination is filled; Add throws if the same bookmaker, sport or
                        // odds type name is produced twice.
                        var commissionPercent = settings.GetCommission(bookie, sport, oddsType);
                        bookieCommissions[bookie.ToString()][sport.ToString()].Add(oddsType, commissionPercent);
                    }
                }
            }
        }

        #region ICommissionTable Members

        private Dictionary<string, Dictionary<string, Dictionary<string, decimal>>> bookieCommissions;

        public decimal this[string bookmaker, string sport, string oddsType]
        {
            get
            {
                // An unknown bookmaker, sport or odds type throws KeyNotFoundException; there is
                // no default commission.
                return bookieCommissions[bookmaker][sport][oddsType];
            }
        }

        #endregion
    }
}
