/*
 * Downloads the last 90 days of euro rates as XML and yields one dictionary per day, which
 * UpdateRates sorts newest first and rebases.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace ValnoLor.Calculate.Common.Currency
{
    /// <summary>
    /// Euro reference rates of the European Central Bank, the last 90 days.
    /// </summary>
    internal class ECB : CurrencyProvider
    {
        private const string Url = "https://www.ecb.europa.eu/stats/eurofxref/eurofxref-hist-90d.xml";

        public ECB(string referenceCurrency) : base(referenceCurrency)
        {
        }

        protected override IEnumerable<KeyValuePair<DateTime, Dictionary<string, decimal>>> Download(WebHelper web)
        {
            var xml = XDocument.Parse(web.DownloadString(Url));
            // Only the day-level Cube elements carry a time attribute; their child Cubes hold one
            // currency and rate each.
            foreach (var day in xml.Descendants().Where(e => e.Name.LocalName == "Cube" && e.Attribute("time") != null))
            {
                // Rates are written with a dot decimal point, so the invariant culture is needed
                // whatever the machine's locale is.
                var rates = day.Elements().ToDictionary(e => (string)e.Attribute("currency"), e => decimal.Parse((string)e.Attribute("rate"), CultureInfo.InvariantCulture));
                // EUR is the base and not listed, so it is added at 1; a day without the reference
                // currency makes the whole update fail.
                rates["EUR"] = 1;
                yield return new KeyValuePair<DateTime, Dictionary<string, decimal>>(DateTime.Parse((string)day.Attribute("time"), CultureInfo.InvariantCulture), rates);
            }
        }
    }
}
