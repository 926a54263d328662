using System.Collections.Generic;

namespace ValnoLor.BetfairAPI.TO
{
    /// <summary>
    /// Selects markets by id; Catalogue treats a null or empty set as all markets.
    /// </summary>
    public class MarketFilter
    {
        public ISet<string> MarketIds { get; set; }
    }
}
