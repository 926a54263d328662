/*
 * Fetches one set of live quotes from currencylayer and returns them as a single dated entry of
 * rates against the response's source currency, which CurrencyProvider.UpdateRates then rebases
 * onto the reference currency.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ValnoLor.Calculate.Common.Currency
{
    /// <summary>
    /// Live quotes of currencylayer; the access key is the appSettings key CurrencyLayerAccessKey.
    /// Quotes are named source + currency, e.g. USDEUR.
    /// </summary>
    internal class CurrencyLayer : CurrencyProvider
    {
        private const string Url = "http://apilayer.net/api/live?access_key=";

        public CurrencyLayer(string referenceCurrency) : base(referenceCurrency)
        {
        }

        protected override IEnumerable<KeyValuePair<DateTime, Dictionary<string, decimal>>> Download(WebHelper web)
        {
            // A missing key becomes an empty string because Uri.EscapeDataString throws on null.
            var json = JObject.Parse(web.DownloadString(Url + Uri.EscapeDataString(ConfigurationManager.AppSettings["CurrencyLayerAccessKey"] ?? "")));
            // A response with success false becomes an exception carrying its error object, so
            // UpdateRates logs it and returns null.
            if (!(bool)json["success"]) throw new InvalidOperationException(json["error"]?.ToString());
            var source = (string)json["source"];
            // Each quote name starts with the source code, so cutting source.Length characters
            // leaves the target: with source USD, USDEUR becomes EUR.
            var rates = ((JObject)json["quotes"]).Properties().ToDictionary(p => p.Name.Substring(source.Length), p => (decimal)p.Value);
            // The source is added at 1 so the reference lookup in UpdateRates finds it when the
            // reference is the source itself.
            rates[source] = 1;
            var date = DateTimeOffset.FromUnixTimeSeconds((long)json["timestamp"]).LocalDateTime;
            yield return new KeyValuePair<DateTime, Dictionary<string, decimal>>(date, rates);
        }
    }
}
