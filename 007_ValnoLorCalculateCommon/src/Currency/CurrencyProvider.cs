using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using ValnoLor.Logging;

namespace ValnoLor.Calculate.Common.Currency
{
    /// <summary>
    /// Shared part of the rate sources: rebases what a source gives onto the reference currency,
    /// newest date first, and names the currencies it knows (code to English name, from the
    /// region data, so it needs no rates). A failed update returns null.
    /// </summary>
    internal abstract class CurrencyProvider : ICurrencyProvider
    {
        protected CurrencyProvider(string referenceCurrency)
        {
            ReferenceCurrency = referenceCurrency;
        }

        public string ReferenceCurrency { get; private set; }

        /// <summary>
        /// The source's rates per date: code to units per one unit of the source's own base.
        /// </summary>
        protected abstract IEnumerable<KeyValuePair<DateTime, Dictionary<string, decimal>>> Download(WebHelper web);

        public OrderedDictionary UpdateRates()
        {
            try
            {
                var result = new OrderedDictionary();
                using (var web = new WebHelper())
                    foreach (var day in Download(web).OrderByDescending(d => d.Key))
                    {
                        var reference = day.Value[ReferenceCurrency];
                        result[day.Key] = day.Value.ToDictionary(r => r.Key, r => r.Value / reference);
                    }
                return result;
            }
            catch (Exception ex)
            {
                LogEngine.Log(string.Format("{0}: failed to get exchange rates. {1}", GetType().Name, ex), LogLevel.Error);
                return null;
            }
        }

        public Dictionary<string, string> KnownCurrencies
        {
            get
            {
                return CultureInfo.GetCultures(CultureTypes.SpecificCultures).Select(c => new RegionInfo(c.Name))
                    .GroupBy(r => r.ISOCurrencySymbol).ToDictionary(g => g.Key, g => g.First().CurrencyEnglishName);
            }
        }
    }
}
