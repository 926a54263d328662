/*
 * Defines a BWin clone that copies odds through the base class and moves each link onto its own
 * domain.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class PartyPoker : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.partypoker.com"},
        };

        public override BookmakerEnum NameEnum => BookmakerEnum.PartyPoker;
        public override BookmakerEnum CloneOf => BookmakerEnum.BWin;
        public override string AffiliateURL => "https://www.valnolor.com/partypoker";
        public override List<DomainInformation> KnownDomains => _knownDomains;
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromOlsonName("Europe/London");

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            var oddCandidate = base.CloneOdds(odd, match);
            // Works on the Url held by the clone returned from base.CloneOdds, not on the source
            // odd's Url.
            oddCandidate.Url = CloneUrlFromDeepLink(oddCandidate.Url);

            return oddCandidate;
        }

        public override string CloneUrlFromDeepLink(string url) => url.Replace("bwin.com", "partypoker.com");
    }
}
