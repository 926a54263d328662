using System.Collections.Generic;

namespace ValnoLor.BetfairAPI.TO
{
    /// <summary>
    /// Chooses which prices a market book returns and how deep; Book reads PriceData and the
    /// best-offers depth.
    /// </summary>
    public class PriceProjection
    {
        public ISet<PriceData> PriceData { get; set; }
        public ExBestOffersOverrides ExBestOffersOverrides { get; set; }
        public bool Virtualise { get; set; }
    }
}
