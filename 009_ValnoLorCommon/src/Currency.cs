using System;
using System.Collections.Generic;
using ValnoLor.Common.Constants;

namespace ValnoLor.Common
{
    /// <summary>
    /// Converts money between currencies with the rates set in Rates (units of a currency per unit
    /// of the reference currency).
    /// </summary>
    public static class Currency
    {
        public const string ReferenceCurrency = CurrencyCode.ReferenceCurrency;

        public static Dictionary<string, decimal> Rates { get; set; } = new Dictionary<string, decimal>();

        public static bool RateExists(string currency)
        {
            return currency == ReferenceCurrency || (Rates.ContainsKey(currency) && Rates[currency] > 0);
        }

        /// <summary>
        /// Throws ArgumentException when a rate is missing.
        /// </summary>
        public static decimal Convert(decimal amount, string fromCurrency, string toCurrency)
        {
            if (fromCurrency == toCurrency) return amount;
            return amount / Rate(fromCurrency) * Rate(toCurrency);
        }

        private static decimal Rate(string currency)
        {
            if (!RateExists(currency))
                throw new ArgumentException("No exchange rate for " + currency, "currency");
            return currency == ReferenceCurrency ? 1 : Rates[currency];
        }
    }
}
