using System.Collections.Generic;
using ValnoLor.BetfairAPI.TO;

namespace ValnoLor.BetfairAPI
{
    /// <summary>
    /// Weight points of one market's price data, as the exchange counts them against MaxRequestWeight.
    /// </summary>
    public static class RequestWeight
    {
        private static readonly Dictionary<PriceData, int> Weights = new Dictionary<PriceData, int>
        {
            { PriceData.SP_AVAILABLE, 3 },
            { PriceData.SP_TRADED, 7 },
            { PriceData.EX_BEST_OFFERS, 5 },
            { PriceData.EX_ALL_OFFERS, 17 },
            { PriceData.EX_TRADED, 17 }
        };

        /// <summary>Sum of the projections' weights; 2 for none. EX_BEST_OFFERS alone weighs 5.</summary>
        public static int Weight(ISet<PriceData> priceData)
        {
            if (priceData == null || priceData.Count == 0)
                return 2;
            int weight = 0;
            foreach (PriceData p in priceData)
                weight += Weights[p];
            return weight;
        }
    }
}
