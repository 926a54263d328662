using System.Collections.Generic;

namespace ValnoLor.BetfairAPI.TO
{
    /// <summary>
    /// Pairs a market id with its runners, one for each market that Book returns.
    /// </summary>
    public class MarketBook
    {
        public string MarketId { get; set; }
        public List<Runner> Runners { get; set; }
    }
}
