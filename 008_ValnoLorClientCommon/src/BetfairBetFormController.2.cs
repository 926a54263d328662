/*
 * Loads the user's Betfair orders placed in the last 30 days and pages through them for display.
 * Load gets current orders and cleared orders in four statuses, looks up market catalogue entries
 * for the current orders, wraps every order as an OrderRow, sorts them newest first and resets
 * paging. Data, MoreNextPages, MorePreviousPages, NextPage and PreviousPage then step through that
 * list in blocks of RecordsPerPage rows. Load must run before any paging member is used, because
 * they all read m_Data.
 */
using System.Collections.Generic;
using System.Linq;
using ValnoLor.BetfairAPI.TO;
using ValnoLor.BetfairAPI;
using System;

namespace ValnoLor.Client.Common
{
    public class BetfairBetFormController
    {
        public void Load(string sessionToken)
        {
            try
            {
                IClient client = ClientFactory.CreateClient(sessionToken);

                TimeRange placedDateTimeRange = new TimeRange();
                // The window starts 30 days before the local current time and ends now. Every one
                // of the five queries below uses this same range.
                placedDateTimeRange.From = DateTime.Now.Add(new TimeSpan(-30, 0, 0, 0));
                placedDateTimeRange.To = DateTime.Now;

                // Every filter except the placed-date range is passed as null.
                CurrentOrderSummaryReport currentOrders = client.listCurrentOrders(null, null, null, null, placedDateTimeRange);
                ClearedOrderSummaryReport matchedOrders = client.listClearedOrders(BetStatus.MATCHED, null, null, null, null, null, null, placedDateTimeRange, null, true);
                ClearedOrderSummaryReport voidedOrders = client.listClearedOrders(BetStatus.VOIDED, null, null, null, null, null, null, placedDateTimeRange, null, true);
                ClearedOrderSummaryReport lapsedOrders = client.listClearedOrders(BetStatus.LAPSED, null, null, null, null, null, null, placedDateTimeRange, null, true);
                ClearedOrderSummaryReport settledOrders = client.listClearedOrders(BetStatus.SETTLED, null, null, null, null, null, null, placedDateTimeRange, null, true);

                // The HashSet keeps one entry per market, even when several current orders share a
                // market.
                HashSet<string> currentOrdersMarketIDs =
                    new HashSet<string>(currentOrders.CurrentOrders.Select(o => o.MarketId));

                MarketFilter mf = new MarketFilter()
                {
                    MarketIds = currentOrdersMarketIDs
                };

                // Competition and event data are requested because OrderRow.Market reads the event
                // name from each catalogue entry.
                HashSet<MarketProjection> mp = new HashSet<MarketProjection>()
            {
                MarketProjection.COMPETITION,
                MarketProjection.EVENT
            };   

                var catalogue = client.listMarketCatalogue(mf, mp, MarketSort.FIRST_TO_START, "1000");
                // Keying by MarketId lets each current order find its own market entry in the next
                // step.
                var catalogueMap = catalogue.ToDictionary(c => c.MarketId);

                // Current orders are paired with their catalogue entry. Cleared orders carry their
                // own item description, so they use the constructor that takes only the order.
                m_Data = currentOrders.CurrentOrders.Select(o => new OrderRow(catalogueMap[o.MarketId], o)).Concat(
                          matchedOrders.ClearedOrders.Select(o => new OrderRow(o)).Concat(
                          voidedOrders.ClearedOrders.Select(o => new OrderRow(o)).Concat(
                          lapsedOrders.ClearedOrders.Select(o => new OrderRow(o)).Concat(
                          settledOrders.ClearedOrders.Select(o => new OrderRow(o)))))).ToList();

                // r2 is compared with r1, which gives descending placement time. Current and
                // cleared rows are therefore interleaved by date, not grouped by source.
                m_Data.Sort((r1, r2) => r2.GetBetPlaced().CompareTo(r1.GetBetPlaced()));
                m_Index = 0;
            }
            catch (BetfairException be)
            {
                // The original exception is kept as the inner exception under a general message.
                throw new BetfairException("Failed to get bet data from Betfair.", be);
            }
        }
        private const int RecordsPerPage = 1000;
        private List<OrderRow> m_Data;
        /// <summary>
        /// Holds the start of the current page and is always a multiple of RecordsPerPage; Load
        /// resets it to zero.
        /// </summary>
        private int m_Index = 0;

        public List<OrderRow> Data
        {
            get 
            {
                // This takes whichever is smaller, a full page or what remains. With 2500 rows and
                // m_Index 2000, it returns 500 rows.
                int max = m_Data.Count - m_Index >= RecordsPerPage ? RecordsPerPage : m_Data.Count - m_Index;
                return m_Data.GetRange(m_Index, max); 
            }
        }

        public bool MoreNextPages
        {
            // The test uses "greater than", so a page exists only if rows remain past the current
            // one. With 2000 rows and m_Index 1000, this is false, so no empty page is reached.
            get { return m_Data.Count - m_Index > RecordsPerPage; }
        }

        public bool MorePreviousPages
        {
            get { return m_Index >= RecordsPerPage; }
        }

        public void NextPage()
        {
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
