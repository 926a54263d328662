/*
 * Holds the event, market and runner names that describe a cleared order.
 */
namespace ValnoLor.BetfairAPI.TO
{
    public class ItemDescription
    {
        public string EventDesc { get; set; }
        public string MarketDesc { get; set; }
        public string RunnerDesc { get; set; }
    }
}
