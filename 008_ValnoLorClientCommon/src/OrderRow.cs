/*
 * Turns either a live order (paired with its market catalogue) or a settled order into one row of
 * display values. GetOrderStatus picks the kind by checking which summary is set, and every
 * property reads the matching source. Values that only one kind carries come back as null for the
 * other kind.
 */
using System;
using System.Linq;
using ValnoLor.Calculate.Common;
using ValnoLor.BetfairAPI.TO;

namespace ValnoLor.Client.Common
{
  public class OrderRow
  {
    /// <summary>
    /// The catalogue and current summary are set together by the first constructor; the cleared
    /// summary is set alone by the second.
    /// </summary>
    private MarketCatalogue m_MarketCatalogue = null;
    private CurrentOrderSummary m_CurrentOrderSummary = null;
    private ClearedOrderSummary m_ClearedOrderSummary = null;

    /// <summary>
    /// The catalogue supplies the event, market and runner names that a current order summary does
    /// not carry.
    /// </summary>
    public OrderRow(MarketCatalogue marketCatalogue, CurrentOrderSummary orderSummary)
    {
      this.m_MarketCatalogue = marketCatalogue;
      this.m_CurrentOrderSummary = orderSummary;
    }
    public OrderRow(ClearedOrderSummary orderSummary)
    {
      this.m_ClearedOrderSummary = orderSummary;
    }

    public enum OrderStatus
    {
      CURRENT = 0,
      CLEARED = 1
    }

    /// <summary>
    /// The kind rests only on whether the current summary is non-null, so rows built from a cleared
    /// summary report CLEARED.
    /// </summary>
    private OrderStatus GetOrderStatus()
    {
      return (m_CurrentOrderSummary != null) ? OrderStatus.CURRENT : OrderStatus.CLEARED;
    }

    public string Market
    {
      get
      {
        string eventDesc;
        string marketDesc;
        if(GetOrderStatus() == OrderStatus.CURRENT)
        {
          eventDesc = m_MarketCatalogue.Event.Name;
          marketDesc = m_MarketCatalogue.MarketName;
        }
        else
        {
          eventDesc = m_ClearedOrderSummary.ItemDescription.EventDesc;
          marketDesc = m_ClearedOrderSummary.ItemDescription.MarketDesc;
        }
        // For example, event "A v B" and market "Match Odds" give "A v B / Match Odds".
        return string.Format("{0} / {1}", eventDesc, marketDesc);
      }
    }

    public string Selection
    {
      get
      {
        // The runner name is found by matching the order's selection id against the catalogue's
        // runners.
        if (GetOrderStatus() == OrderStatus.CURRENT)
          return m_MarketCatalogue.Runners.FirstOrDefault(r => r.SelectionId == m_CurrentOrderSummary.SelectionId).RunnerName;
        else
          return m_ClearedOrderSummary.ItemDescription.RunnerDesc;
      }
    }

    public string Type
    {
      get
      {
        // Current orders compare the Side enum, while cleared orders compare the text "BACK"; any
        // other value shows as "Lay".
        if (GetOrderStatus() == OrderStatus.CURRENT)
          return m_CurrentOrderSummary.Side == Side.BACK ? "Back" : "Lay";
        else
          return m_ClearedOrderSummary.Side.Equals("BACK") ? "Back" : "Lay";
      }
    }

    public double OddsReq
    {
      get { return (GetOrderStatus() == OrderStatus.CURRENT) ? m_CurrentOrderSummary.PriceSize.Price : m_ClearedOrderSummary.PriceRequested; }
    }

    private double? AvgOddsMatched
    {
      get { return (GetOrderStatus() != OrderStatus.CURRENT) ? null : (double?)m_CurrentOrderSummary.AveragePriceMatched; }
    }

    public double Stake
    {
      // Current rows show the matched size, and cleared rows show the settled size.
      get { return (GetOrderStatus() == OrderStatus.CURRENT) ? m_CurrentOrderSummary.SizeMatched : m_ClearedOrderSummary.SizeSettled; }
    }

    public double? Profit
    {
      get { return (GetOrderStatus() != OrderStatus.CLEARED) ? null : (double?)m_ClearedOrderSummary.Profit; }
    }

    public DateTime GetBetPlaced()
    {
      return (GetOrderStatus() == OrderStatus.CURRENT) ? m_CurrentOrderSummary.PlacedDate : m_ClearedOrderSummary.PlacedDate;
    }

    public DateTime BetPlaced
    {
      get { return GetBetPlaced(); }
    }

    public DateTime? DateMatched
    {
      get { return (GetOrderStatus() != OrderStatus.CURRENT) ? null : (DateTime?)m_CurrentOrderSummary.MatchedDate; }
    }

    public DateTime? MatchStart
    {
      // Converts the event open time to local time; it is null when the catalogue, event or open
      // date is missing.
      get { return (GetOrderStatus() != OrderStatus.CURRENT) ? null : m_MarketCatalogue?.Event?.OpenDate?.ToLocalTime(); }
    }

    public DateTime? DateSettled
    {
      get { return (GetOrderStatus() != OrderStatus.CLEARED) ? null : (DateTime?)m_ClearedOrderSummary?.SettledDate; }
    }
    private string BetID
    {
      get { return (GetOrderStatus() == OrderStatus.CURRENT) ? m_CurrentOrderSummary.BetId : m_ClearedOrderSummary.BetId; }
    }
  }
}
