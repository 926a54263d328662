using System.Collections.Generic;
using ValnoLor.BetfairAPI.TO;

namespace ValnoLor.BetfairAPI
{
    /// <summary>
    /// The exchange's betting calls (SportsAPING). Parameters left null are not sent; order
    /// projection, order by, sort direction and group by are the exchange's enum names.
    /// </summary>
    public interface IClient
    {
        IList<MarketCatalogue> listMarketCatalogue(MarketFilter marketFilter, ISet<MarketProjection> marketProjections, MarketSort sort, string maxResults, string locale = null);

        IList<MarketBook> listMarketBook(IList<string> marketIds, PriceProjection priceProjection);

        PlaceExecutionReport placeOrders(string marketId, string customerRef, IList<PlaceInstruction> placeInstructions);

        CurrentOrderSummaryReport listCurrentOrders(ISet<string> betIds, ISet<string> marketIds, string orderProjection, TimeRange placedDateRange,
            TimeRange dateRange, string orderBy, string sortDir, int? fromRecord, int? recordCount);

        ClearedOrderSummaryReport listClearedOrders(BetStatus betStatus, ISet<string> eventTypeIds, ISet<string> eventIds, ISet<string> marketIds,
            ISet<long> runnerIds, ISet<string> betIds, Side? side, TimeRange settledDateRange, string groupBy, bool? includeItemDescription,
            string locale, int? fromRecord, int? recordCount);
    }
}
