using System.Collections.Generic;

namespace ValnoLor.BetfairAPI.TO
{
    /// <summary>
    /// Describes one market: id and name, plus its event and runner descriptions only when the
    /// requested projections ask for them.
    /// </summary>
    public class MarketCatalogue
    {
        public string MarketId { get; set; }
        public string MarketName { get; set; }
        public Event Event { get; set; }
        public List<RunnerDescription> Runners { get; set; }
    }
}
