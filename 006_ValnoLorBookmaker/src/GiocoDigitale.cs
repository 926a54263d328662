/*
 * Defines a BWin clone that copies odds through the base class and moves each link onto its own
 * Italian site, changing the host, the language segment and the betting path.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class GiocoDigitale : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.giocodigitale.com"},
        };

        public override BookmakerEnum NameEnum => BookmakerEnum.GiocoDigitale;
        public override BookmakerEnum CloneOf => BookmakerEnum.BWin;
        public override string AffiliateURL => "https://www.valnolor.com/giocodigitale";
        public override List<DomainInformation> KnownDomains => _knownDomains;
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromOlsonName("Europe/London");

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            var oddCandidate = base.CloneOdds(odd, match);
            oddCandidate.Url = CloneUrlFromDeepLink(oddCandidate.Url);

            return oddCandidate;
        }

        public override string CloneUrlFromDeepLink(string url) => url.Replace("bwin.com/en", "giocodigitale.it/it").Replace("/betting/", "/scommesse/");
    }
}
