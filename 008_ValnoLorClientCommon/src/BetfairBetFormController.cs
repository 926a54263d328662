/*
 * Fetches the last 30 days of Betfair orders for a session, both current orders and cleared orders
 * that are settled, cancelled, lapsed or voided. It turns them into OrderRow items, newest first,
 * and pages through them 1000 at a time. Load must run before Data or the paging members are used,
 * and it resets the view to the first page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.BetfairAPI;
using ValnoLor.BetfairAPI.TO;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Common
{
  public class BetfairBetFormController
  {
    private const Int32 RecordsPerPage = 1000;

    private List<OrderRow> m_Data;

    public void Load(String sessionToken)
    {
      try
      {
        IClient client = ClientFactory.CreateClient(sessionToken, BookmakerEnum.BETFAIR);
        TimeRange settledDateRange = new TimeRange();
        settledDateRange.From = DateTime.Now.Add(new TimeSpan(-30, 0, 0, 0));
        settledDateRange.To = DateTime.Now;

        // The same 30-day window bounds the current-order query and each cleared-order query.
        CurrentOrderSummaryReport currentOrder = client.listCurrentOrders(null, null, null, null, settledDateRange, null, null, null, null);
        ClearedOrderSummaryReport settled = client.listClearedOrders(BetStatus.SETTLED, null, null, null, null, null, null, settledDateRange, null, true, null, null, null);
        ClearedOrderSummaryReport cancelled = client.listClearedOrders(BetStatus.CANCELLED, null, null, null, null, null, null, settledDateRange, null, true, null, null, null);
        ClearedOrderSummaryReport lapsed = client.listClearedOrders(BetStatus.LAPSED, null, null, null, null, null, null, settledDateRange, null, true, null, null, null);
        ClearedOrderSummaryReport voided = client.listClearedOrders(BetStatus.VOIDED, null, null, null, null, null, null, settledDateRange, null, true, null, null, null);
        // Market details are looked up only for current orders; cleared orders are built without a
        // catalogue entry.
        HashSet<String> marketIds = new HashSet<string>(from o in currentOrder.CurrentOrders select o.MarketId);
        MarketFilter filter = new MarketFilter {MarketIds = marketIds};
        HashSet<MarketProjection> marketProjections = new HashSet<MarketProjection>{MarketProjection.EVENT, MarketProjection.RUNNER_METADATA};
        IList<MarketCatalogue> marketCatalogue = client.listMarketCatalogue(filter, marketProjections, MarketSort.FIRST_TO_START, "1000", null);
        Dictionary<String, MarketCatalogue> catalogueMap = marketCatalogue.ToDictionary(c => c.MarketId);

        m_Data = (from o in currentOrder.CurrentOrders select new OrderRow(catalogueMap[o.MarketId], o)).Concat(
          (from o in settled.ClearedOrders select new OrderRow(o))).Concat(
            (from o in cancelled.ClearedOrders select new OrderRow(o))).Concat(
               (from o in lapsed.ClearedOrders select new OrderRow(o))).Concat(
                 (from o in voided.ClearedOrders select new OrderRow(o))).ToList();

        // The reversed comparison sorts by placement time, newest first.
        m_Data.Sort((r1, r2) => r2.GetBetPlaced().CompareTo(r1.GetBetPlaced()));
        m_Index = 0;
      }
      catch (BetfairException e)
      {
        // Only BetfairException is wrapped with a readable message; other exceptions pass through
        // unchanged.
        throw new BetfairException("Failed to get bet data from Betfair.", e);
      }
    }

    public List<OrderRow> Data
    {
      get
      {
        // Returns at most one page starting at the current index: with 2500 rows and index 2000,
        // 500 rows come back.
        int numberOfResults = (m_Data.Count - m_Index) >= RecordsPerPage ? RecordsPerPage : m_Data.Count - m_Index;
        return m_Data.GetRange(m_Index, numberOfResults);
      }
    }



    private int m_Index = 0;
    
    public bool MoreNextPages
    {
      // True only when more than a full page remains: 2500 rows give true at index 0 and 1000, and
      // false at 2000.
      get { return (m_Data.Count - m_Index) > RecordsPerPage; }
    }

    public bool MorePreviousPages
    {
      get { return m_Index >= RecordsPerPage; }
    }

    public void NextPage()
    {
      // The index moves only when the matching check passes, so it never goes below 0 or past the
      // start of the last page.
      if (MoreNextPages)
      {
        m_Index += RecordsPerPage;
      }
    }

    public void PreviousPage()
    {
      if (MorePreviousPages)
      {
        m_Index -= RecordsPerPage;
      }
    }
  }
}
