/*
 * One bet from listClearedOrders. Side is kept as the exchange's text instead of the Side enum,
 * and the dates are read as UTC through the client's settings.
 */
using System;

namespace ValnoLor.BetfairAPI.TO
{
    public class ClearedOrderSummary
    {
        public string BetId { get; set; }
        public ItemDescription ItemDescription { get; set; }
        /// <summary>BACK or LAY.</summary>
        public string Side { get; set; }
        public double PriceRequested { get; set; }
        public double SizeSettled { get; set; }
        public double Profit { get; set; }
        public DateTime PlacedDate { get; set; }
        public DateTime SettledDate { get; set; }
    }
}
