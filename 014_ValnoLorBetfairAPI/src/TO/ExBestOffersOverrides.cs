namespace ValnoLor.BetfairAPI.TO
{
    public class ExBestOffersOverrides
    {
        /// <summary>Price levels per side, best first.</summary>
        public int BestPricesDepth { get; set; }
    }
}
