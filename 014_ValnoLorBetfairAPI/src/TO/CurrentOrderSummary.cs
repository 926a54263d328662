/*
 * One bet from listCurrentOrders. AveragePriceMatched and MatchedDate are nullable so that a JSON
 * null there reads as null instead of failing the conversion.
 */
using System;

namespace ValnoLor.BetfairAPI.TO
{
    public class CurrentOrderSummary
    {
        public string BetId { get; set; }
        public string MarketId { get; set; }
        public long SelectionId { get; set; }
        public Side Side { get; set; }
        public PriceSize PriceSize { get; set; }
        public double? AveragePriceMatched { get; set; }
        public double SizeMatched { get; set; }
        public DateTime PlacedDate { get; set; }
        public DateTime? MatchedDate { get; set; }
    }
}
