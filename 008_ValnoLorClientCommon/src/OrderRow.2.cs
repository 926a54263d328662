/*
 * Presents one Betfair order as a display row, built from either a current order plus its market
 * catalogue entry or a cleared order summary. The constructor used decides which fields are set,
 * and GetOrderStatus infers the kind from whether a current summary is present. Each property then
 * reads from the matching source, so the two kinds share a single set of columns. Fields that
 * exist only for one kind come back empty or null for the other.
 */
using ValnoLor.BetfairAPI.TO;
using System.Linq;
using System;

namespace ValnoLor.Client.Common
{
    public class OrderRow
    {
        private MarketCatalogue m_MarketCatalogue = null;
        private CurrentOrderSummary m_CurrentOrderSummary = null;
        private ClearedOrderSummary m_ClearedOrderSummary = null;

        /// <summary>
        /// The catalogue entry must belong to the order's market, because Market and Selection read
        /// their names from it.
        /// </summary>
        public OrderRow(MarketCatalogue marketCatalogue, CurrentOrderSummary orderSummary)
        {
            this.m_MarketCatalogue = marketCatalogue;
            this.m_CurrentOrderSummary = orderSummary;
        }

        /// <summary>
        /// This leaves the catalogue and current summary null, so GetOrderStatus reports CLEARED.
        /// </summary>
        public OrderRow(ClearedOrderSummary orderSummary)
        {
            this.m_ClearedOrderSummary = orderSummary;
        }

        public enum OrderStatus
        {
            CURRENT,
            CLEARED
        }

        private OrderStatus GetOrderStatus()
        {
            // The kind is not stored. It is inferred from which summary the constructor set.
            return m_CurrentOrderSummary != null ? OrderStatus.CURRENT : OrderStatus.CLEARED;
        }

        public string Market
        {
            get
            {
                string eventName, marketName;

                if (GetOrderStatus() == OrderStatus.CURRENT)
                {
                    eventName = m_MarketCatalogue.Event.Name;
                    marketName = m_MarketCatalogue.MarketName;
                }
                else
                {
                    eventName = m_ClearedOrderSummary.ItemDescription.EventDesc;
                    marketName = m_ClearedOrderSummary.ItemDescription.MarketDesc;
                }

                // The event name and market name are joined with " / ".
                return string.Format("{0} / {1}", eventName, marketName);
            }
        }

        public string Selection
        {
            get
            {
                if (GetOrderStatus() == OrderStatus.CURRENT)
                {
                    // The runner is matched by the order's selection id to get its name from the
                    // catalogue.
                    return m_MarketCatalogue.Runners.FirstOrDefault(r => r.SelectionId == m_CurrentOrderSummary.SelectionId).RunnerName;
                }
                else
                {
                    return m_ClearedOrderSummary.ItemDescription.RunnerDesc;
                }
            }
        }

        public string Type
        {
            get
            {
                if (GetOrderStatus() == OrderStatus.CURRENT)
                {
                    return m_CurrentOrderSummary.Side == Side.BACK ? "Back" : "Lay";
                }
                else
                {
                    // Cleared orders hold the side as a string and current orders as the Side
                    // enum. In both cases, anything other than back is shown as "Lay".
                    return m_ClearedOrderSummary.Side.Equals("BACK") ? "Back" : "Lay";
                }
            }
        }

        public string BetID
        {
            get
            {
                return GetOrderStatus() == OrderStatus.CURRENT ? m_CurrentOrderSummary.BetId : m_ClearedOrderSummary.BetId;
            }
        }

        public DateTime GetBetPlaced()
        {
            // The controller sorts rows by this value, and BetPlaced exposes the same value as a
            // property.
            return GetOrderStatus() == OrderStatus.CURRENT ? m_CurrentOrderSummary.PlacedDate: m_ClearedOrderSummary.PlacedDate;
        }

        public DateTime BetPlaced
        {
            get{ return this.GetBetPlaced(); }
        }

        public string OddsReq
        {
            get
            {
                return GetOrderStatus() == OrderStatus.CURRENT ? m_CurrentOrderSummary.PriceSize.Price.ToString() : m_ClearedOrderSummary.PriceRequested.ToString();
            }
        }

        public string Stake
        {
            get
            {
                // For current orders this is the matched size. For cleared orders it is the
                // settled size.
                return GetOrderStatus() == OrderStatus.CURRENT ? m_CurrentOrderSummary.SizeMatched.ToString() : m_ClearedOrderSummary.SizeSettled.ToString();
            }
        }

        public string AvgOddsMatched
        {
            get
            {
                // Cleared rows show an empty string here.
                return GetOrderStatus() == OrderStatus.CURRENT ? m_CurrentOrderSummary.AveragePriceMatched.ToString() : string.Empty;
            }
        }

        public DateTime? DateMatched
        {
            get
            {
                if (GetOrderStatus() == OrderStatus.CURRENT)
                    return m_CurrentOrderSummary.MatchedDate;
                return null;
            }
        }

        public DateTime? DateSettled
        {
            get
            {
                // This checks the cleared summary directly, so current rows return null.
                if (m_ClearedOrderSummary != null)
                    return m_ClearedOrderSummary.SettledDate;
                return null;
            }
        }
    }
}
