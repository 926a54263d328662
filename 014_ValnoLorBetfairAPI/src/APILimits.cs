namespace ValnoLor.BetfairAPI
{
    /// <summary>
    /// The exchange's limits on market data requests.
    /// </summary>
    public static class APILimits
    {
        /// <summary>Most weight points (RequestWeight per market times markets) one listMarketBook may ask for.</summary>
        public const int MaxRequestWeight = 200;

        /// <summary>Most listMarketBook requests to start in one second.</summary>
        public const int MaxRequestsPerSecond = 5;
    }
}
