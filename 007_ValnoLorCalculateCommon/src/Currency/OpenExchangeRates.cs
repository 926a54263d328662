/*
 * Fetches the latest rates from openexchangerates.org and returns them as one dated entry against
 * the response's base currency, for UpdateRates to rebase.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using Newtonsoft.Json.Linq;

namespace ValnoLor.Calculate.Common.Currency
{
    /// <summary>
    /// Latest rates of openexchangerates.org; the app id is the appSettings key
    /// OpenExchangeRatesAppId.
    /// </summary>
    internal class OpenExchangeRates : CurrencyProvider
    {
        private const string Url = "https://openexchangerates.org/api/latest.json?app_id=";

        public OpenExchangeRates(string referenceCurrency) : base(referenceCurrency)
        {
        }

        protected override IEnumerable<KeyValuePair<DateTime, Dictionary<string, decimal>>> Download(WebHelper web)
        {
            // The empty-string fallback keeps Uri.EscapeDataString from throwing when the setting
            // is missing.
            var json = JObject.Parse(web.DownloadString(Url + Uri.EscapeDataString(ConfigurationManager.AppSettings["OpenExchangeRatesAppId"] ?? "")));
            // The timestamp is seconds since the Unix epoch, turned into local time.
            var date = DateTimeOffset.FromUnixTimeSeconds((long)json["timestamp"]).LocalDateTime;
            var rates = json["rates"].ToObject<Dictionary<string, decimal>>();
            // Setting the base to 1 makes sure it is present, so UpdateRates can rebase when the
            // reference is the base.
            rates[(string)json["base"]] = 1;
            yield return new KeyValuePair<DateTime, Dictionary<string, decimal>>(date, rates);
        }
    }
}
