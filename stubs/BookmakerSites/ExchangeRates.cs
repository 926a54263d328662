// Stand-in for the exchange-rate site the client reads its currencies from (openexchangerates.org,
// 007 OpenExchangeRates): api/latest.json with the rates of the rates file ("CODE;units per USD" lines).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BookmakerSites
{
    public class ExchangeRates : Site
    {
        private readonly Func<string> ratesFile;

        public ExchangeRates(Func<string> ratesFile) : base(null) { this.ratesFile = ratesFile; }

        public override string Host { get { return "openexchangerates.org"; } }
        protected override string SessionCookie { get { return "session"; } }

        public override Response Handle(Request r, List<OddsLine> odds)
        {
            var file = ratesFile();
            if (r.Path != "/api/latest.json" || file == null) return Response.Page(404, "Not found", "<p>No such page.</p>");
            var rates = File.ReadAllLines(file).Select(l => l.Split(';')).Where(f => f.Length == 2).Select(f => "\"" + f[0].Trim() + "\":" + f[1].Trim());
            return new Response { Body = "{\"timestamp\":" + DateTimeOffset.UtcNow.ToUnixTimeSeconds() + ",\"base\":\"USD\",\"rates\":{" + string.Join(",", rates) + "}}" };
        }
    }
}
