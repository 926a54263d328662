using Newtonsoft.Json;

namespace ValnoLor.BetfairAPI.TO
{
    /// <summary>
    /// A runner's prices in a market book; the JSON name ex maps to ExchangePrices.
    /// </summary>
    public class Runner
    {
        public long SelectionId { get; set; }
        public double? Handicap { get; set; }

        [JsonProperty("ex")]
        public ExchangePrices ExchangePrices { get; set; }
    }
}
