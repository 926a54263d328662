using System.Collections.Generic;
using ValnoLor.Calculate.Common.Currency;
using ValnoLor.Common;

namespace ValnoLor.Client.Core
{
    /// <summary>
    /// Takes the exchange rates the feed service sends at login (units per euro).
    /// </summary>
    public static class CurrencyHandler
    {
        /// <summary>
        /// True until the service has sent rates; stakes then stay in the bookmakers' own currency
        /// only where a rate is known.
        /// </summary>
        public static bool MissingRates { get; private set; } = true;

        public static void UpdateCurrencyRates(Dictionary<string, decimal> rates)
        {
            MissingRates = rates == null || rates.Count == 0;
            if (MissingRates) return;
            foreach (var rate in rates)
                CurrencyConverter.ForceNewestRate(rate.Value, rate.Key);
            Currency.Rates = new Dictionary<string, decimal>(rates);
        }
    }
}
