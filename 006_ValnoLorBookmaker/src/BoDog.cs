/*
 * Defines a bookmaker cloned from Bovada that covers every sport SportUtil lists, uses a
 * three-decimal odds format, and moves copied links from the Bovada host to its own.
 */
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class BoDog : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.bodog.eu"},
        };

        public override BookmakerEnum NameEnum => BookmakerEnum.BoDog;
        public override BookmakerEnum CloneOf => BookmakerEnum.Bovada;
        public override string AffiliateURL => "https://www.valnolor.com/bodog";
        public override List<DomainInformation> KnownDomains => _knownDomains;
        public override string OddsFormat => Format.ODDSFORMAT_3DECIMALS;
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromOlsonName("CET");
        /// <summary>
        /// Rebuilt from SportUtil.GetValues on every read, so it always matches whatever that
        /// method returns.
        /// </summary>
        public override List<SportEnum> SupportedSports => SportUtil.GetValues().ToList();

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            var oddCandidate = base.CloneOdds(odd, match);
            // Takes the Url held by the clone that base.CloneOdds returns, not the source odd's
            // Url, and swaps its host.
            oddCandidate.Url = CloneUrlFromDeepLink(oddCandidate.Url);

            return oddCandidate;
        }

        public override string CloneUrlFromDeepLink(string url) => url.Replace("www.bovada.lv", "www.bodog.eu");
    }
}
