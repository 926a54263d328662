/*
 * Converts decimal amounts between currency codes using dated rate tables cached in a static
 * OrderedDictionary, where each key is a date and each value maps a code to its rate. A static
 * provider, created lazily as OpenExchangeRates unless SetCurrencyProvider picks another, fetches
 * fresh tables. Rates() decides under ratesLock whether to refetch, based on the time since the
 * last update, and Convert chooses a table for its date through GetRatesAtDate. ForceNewestRate
 * and SetRates inject rates directly, PreventLiveUpdate stops fetching, and RatesUpdated fires
 * after a successful fetch.
 */
using ValnoLor.Bookmaker;
using ValnoLor.Calculate.Common.Currency;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using LinqExtensions;
using System.Diagnostics;

namespace ValnoLor.Calculate.Common.Currency
{
    public class CurrencyConverter
    {
        public enum CurrencyProviderEnum
        {
            ECB,
            CurrencyLayer,
            OpenExchangeRates
        }

        private static ICurrencyProvider _currencyProvider;

        /// <summary>
        /// Only swaps the provider and leaves m_Rates alone, so tables from the previous provider
        /// stay in use until the next fetch.
        /// </summary>
        public static void SetCurrencyProvider(CurrencyProviderEnum provider)
        {
            switch (provider)
            {
                case CurrencyProviderEnum.CurrencyLayer:
                    CurrencyProvider = new CurrencyLayer(CurrencyCode.ReferenceCurrency);
                    break;
                case CurrencyProviderEnum.ECB:
                    CurrencyProvider = new ECB(CurrencyCode.ReferenceCurrency);
                    break;
                case CurrencyProviderEnum.OpenExchangeRates:
                    CurrencyProvider = new OpenExchangeRates(CurrencyCode.ReferenceCurrency);
                    break;
                default:
                    throw new NotImplementedException(provider.ToString());
            }
        }

        /// <summary>
        /// Convert an amount of one currency into another. Note that this may perform internet lookups etc, so if currency updates havent
        /// been synchronized properly, the performance may not be optimal for the UI.
        /// </summary>
        /// <param name="amount"></param>
        /// <param name="fromCurrency"></param>
        /// <param name="toCurrency"></param>
        /// <returns></returns>
        public static decimal Convert(decimal amount, string fromCurrency, string toCurrency)
        {
            // This check is case-sensitive, so "eur" and "EUR" fall through to the dated overload,
            // which uppercases both before comparing.
            if (fromCurrency == toCurrency) return amount;
            return Convert(amount, fromCurrency, toCurrency, null);
        }

        /// <summary>
        /// Converts an amount of one currency into another at a spesificied date. Note that this may perform internet lookups etc, so if currency updates havent
        /// been synchronized properly, the performance may not be optimal for the UI.
        /// </summary>
        public static decimal Convert(decimal amount, string fromCurrency, string toCurrency, DateTime? date)
        {
            // A null code throws NullReferenceException here.
            fromCurrency = fromCurrency.ToUpper();
            toCurrency = toCurrency.ToUpper();

            if (fromCurrency == toCurrency)
                return amount;

            // With no date, GetRatesAtDate sees an age under one day and takes the first, newest
            // table.
            if (!date.HasValue)
                date = DateTime.Now;

            var rates = GetRatesAtDate(date.Value);
            // Only the source code is checked, so a target missing from the table throws
            // KeyNotFoundException from the dictionary. Example: with EUR 0.9 and GBP 0.8, the
            // rate is 0.8 / 0.9 ≈ 0.889, so 100 EUR gives about 88.89 GBP.
            if (rates != null && rates.ContainsKey(fromCurrency))
            {
                var fromRateToReferenceCurrency = rates[fromCurrency];
                var toRateToReferenceCurrency = rates[toCurrency];
                var conversionRate = toRateToReferenceCurrency / fromRateToReferenceCurrency;
                return conversionRate * amount;
            }

            throw new ArgumentException("No such currency code: " + fromCurrency);
        }

        /// <summary>
        /// Tests to see if a spesific currency exists
        /// </summary>
        /// <param name="currency"></param>
        /// <returns></returns>
        public static bool RateExists(string currency)
        {
            // A null code breaks into an attached debugger and then reports false. The lookup
            // below does not uppercase, unlike Convert.
            if (currency == null)
            {
                if (Debugger.IsAttached) Debugger.Break();
                return false;
            }
            
            var rates = GetLatestRates();
            if (rates == null) return false;
            return rates.ContainsKey(currency);
        }

        /// <summary>
        /// Gets the latest known set of rates for currency conversion
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, decimal> GetLatestRates()
        {
            // Exceptions are logged and turned into null, which RateExists checks for.
            try
            {
                return GetRatesAtDate(DateTime.Now);
            }
            catch (Exception ex)
            {
                LogEngine.Log(string.Format("Failed to get latest rates. {0}", ex), LogLevel.Error);
            }
            return null;
        }

        /// <summary>
        /// returns the closest set of rates to the date specified.
        /// </summary>
        private static Dictionary<string, decimal> GetRatesAtDate(DateTime date)
        {
            // This call may start a live fetch, depending on Rates() and TimeToUpdate.
            OrderedDictionary rates = Rates();

            // Dates less than a day ago, and any future date, take the first entry. An empty cache
            // gives an empty table, so Convert then throws ArgumentException.
            if (DateTime.Now.Subtract(date).TotalDays < 1)
            {
                // first item should be today's date
                if (rates != null && rates.Count > 0)
                    return (Dictionary<string, decimal>)rates[0];
                
                return new Dictionary<string, decimal>();
            }

            // Older dates take the first table, in insertion order, whose key parses to within 24
            // hours on either side. Otherwise the last entry is used, which requires at least one
            // entry.
            foreach (DictionaryEntry item in rates)
            {
                var from = DateTime.Parse(item.Key.ToString());
                if (Math.Abs((date - from).TotalHours) <= 24)
                {
                    return (Dictionary<string, decimal>)item.Value;
                }
            }
            return (Dictionary<string, decimal>)rates[rates.Count - 1];
        }

        public static Dictionary<string, string> KnownCurrencies
        {
            get { return CurrencyProvider.KnownCurrencies; }
        }

        /// <summary>
        /// Lazily creates the default provider on first use.
        /// </summary>
        private static ICurrencyProvider CurrencyProvider
        {
            get
            {
                if (_currencyProvider == null) _currencyProvider = new OpenExchangeRates(CurrencyCode.ReferenceCurrency);
                return _currencyProvider;
            }
            set { _currencyProvider = value; }
        }

        /// <summary>
        /// Holds the time of the last successful fetch or forced rate. On failure it is pushed
        /// forward, delaying the next TimeToUpdate.
        /// </summary>
        private static DateTime updated = DateTime.MinValue;
        private static readonly object ratesLock = new object();

        static bool UpdateLiveRates()
        {
            LogEngine.Log("Trying to update exchange rates from currency provider");

            // A null result counts as a failed fetch.
            var rates = CurrencyProvider.UpdateRates();
            if (rates == null)
            {
                // we failed to get the newest information. use old and try again later.
                // if we have no old rates, try again pretty soon
                if (m_Rates.IsNullOrEmpty())
                {
                    LogEngine.Log("Failed to get exchange rates, and we have no old rates as backup. Serious problem.", LogLevel.Fatal);
                    // This adds 30 seconds to the stored time rather than setting it to now. An
                    // empty cache makes Rates() retry anyway.
                    updated = updated.AddSeconds(30);
                }
                else
                {
                    LogEngine.Log("Failed to get exchange rates, will use old ones and retry later", LogLevel.Error);
                    // Example: if updated was 25 hours ago, it becomes 24 h 40 min ago, so
                    // TimeToUpdate still returns true on the next call.
                    updated = updated.AddMinutes(20);
                }
                return false;
            }
            else
            {
                // When reached from Rates(), this re-enters ratesLock on the same thread, which
                // Monitor allows.
                SetRates(rates);


                updated = DateTime.Now;
                LogEngine.Log("Exchange rates succesfully updated", LogLevel.Success);

                return true;
            }
        }

        public static void ForceNewestRate(decimal rate, string currency)
        {
            ForceNewestRate(rate, currency, DateTime.Now);
        }
        
        /// <summary>
        /// When the cache already has entries, the rate goes into the first table whatever the
        /// date. The date is only used as the key of a new table in an empty cache.
        /// </summary>
        public static void ForceNewestRate(decimal rate, string currency, DateTime date)
        {
            if (m_Rates == null)
                m_Rates = new OrderedDictionary();

            if (m_Rates.Count == 0)
            {
                m_Rates.Add(date, new Dictionary<string, decimal>());                
            }

            var latest = (Dictionary<string, decimal>)m_Rates[0];
            if (!latest.ContainsKey(currency))
                latest.Add(currency, rate);
            else
                latest[currency] = rate;

            // Setting this to now postpones the next scheduled fetch by at least 20 hours.
            updated = DateTime.Now;
        }

        public static DateTime Updated
        {
            get
            {
                return updated;
            }
        }

        /// <summary>
        /// Used for testing to avoid webservice calls when exchange rates are updated
        /// </summary>
        public static bool PreventLiveUpdate { get; set; }
        /// <summary>
        /// Raised with a null sender and null args.
        /// </summary>
        public static event EventHandler RatesUpdated;

        static OrderedDictionary m_Rates = new OrderedDictionary();
        public static OrderedDictionary Rates(bool dontUpdate = false, bool forceRefresh = false)
        {
            lock (ratesLock)
            {
                // With PreventLiveUpdate set, the cache is returned even when empty. dontUpdate
                // skips fetching only if the cache has entries.
                if (PreventLiveUpdate || (dontUpdate && !m_Rates.IsNullOrEmpty()))
                    return m_Rates;

                var valueUpdated = false;
                // A fetch happens when it is forced, when one is due and none is running, or
                // whenever the cache is empty.
                if ((forceRefresh || (!gettingRates && TimeToUpdate())) || m_Rates.IsNullOrEmpty())
                {
                    gettingRates = true;

                    try
                    {
                        // The provider call and any RatesUpdated handlers run while ratesLock is
                        // held. The finally block clears gettingRates even if they throw.
                        valueUpdated = UpdateLiveRates();

                        if (valueUpdated && RatesUpdated != null)
                            RatesUpdated(null, null);
                    }
                    finally
                    {
                        gettingRates = false;
                    }
                }

                return m_Rates;
            }
        }

        private static bool gettingRates;

        public static void SetRates(OrderedDictionary value)
        {
            lock (ratesLock)
            {
                m_Rates = value;
            }
        }

        static bool TimeToUpdate()
        {
            // A fetch is due after more than 24 hours, or after more than 20 hours once the local
            // hour is 16 or later. Example: with the last update at 18:00, a call at 15:00 the
            // next day (21 h) returns false, and one at 16:00 (22 h) returns true.
            var hours = (DateTime.Now - updated).TotalHours;
            return hours > 24 || (hours > 20 && DateTime.Now.Hour > 15);
        }

        public static bool UpdateRates()
        {
            // Fetches without taking ratesLock and without consulting PreventLiveUpdate or
            // gettingRates.
            var result = UpdateLiveRates();

            if (result && RatesUpdated != null)
                RatesUpdated(null, null);

            return result;
        }


        /// <summary>
        /// Pairs a code with its display name; ToString gives "EUR: Euro" style text.
        /// </summary>
        public class CurrencyItem
        {
            public string Code { get; set; }
            public string Name { get; set; }

            public override string ToString()
            {
                return Code + ": " + Name;
            }
        }
    }
}
