/*
 * Defines a bookmaker that copies Sportingbet's odds but sends every copied odd to one fixed
 * address instead of a link for each event.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Betstar : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.betstar.com.au"},
        };

        public override BookmakerEnum NameEnum => BookmakerEnum.Betstar;
        public override BookmakerEnum CloneOf => BookmakerEnum.Sportingbet;
        public override string AffiliateURL => "https://valnolor.com/betstar";
        public override List<DomainInformation> KnownDomains => _knownDomains;
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromOlsonName("Europe/London");

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            var oddCandidate = base.CloneOdds(odd, match);
            // The source odd's Url is passed in, but the override below ignores its argument.
            oddCandidate.Url = CloneUrlFromDeepLink(odd.Url);

            return oddCandidate;
        }

        public override string CloneUrlFromDeepLink(string url)
        {
            // Returns the inherited DefaultDomainComplete for any input, so every deep link maps
            // to the same address whatever the event.
            return DefaultDomainComplete;
        }
    }
}
