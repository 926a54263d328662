namespace ValnoLor.AutoSurf.Bookmaker
{
    using System.Windows.Forms;

    using BetFairAPI;
    using Gecko;
    using Gecko.DOM;
    using Gecko.ValnoLor;

    using Newtonsoft.Json;
    
    using ValnoLor.Bookmaker.Scraper;
    using ValnoLor.Common;
    using ValnoLor.AutoSurf;
    using ValnoLor.Logging;

    using RebelGecko;

    /// <summary>
    /// BetFair behaviour reused unchanged under this name.
    /// </summary>
    class BetFairAPI : BetFair
    {
        public BetFairAPI()
            : base()
        {}
    }
}
