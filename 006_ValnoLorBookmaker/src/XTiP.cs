/*
 * Defines a bookmaker that copies odds through the base class and points each copy at its own
 * domain.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class XTiP : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.xtip.com"},
        };

        public override BookmakerEnum NameEnum => BookmakerEnum.XTiP;
        public override string AffiliateURL => "https://www.valnolor.com/xtip";
        public override string LoginURL => "https://www.xtip.com/en/site/index.html";
        public override List<DomainInformation> KnownDomains => _knownDomains;
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromAbbreviation("CET");

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            var oddCandidate = base.CloneOdds(odd, match);
            // Reads the source odd's Url, not the clone's, and swaps every "cashpoint.com" for
            // "xtip.com"; links on other hosts pass through unchanged. Deep links keep the
            // inherited handling, since this class has no CloneUrlFromDeepLink.
            oddCandidate.Url = odd.Url.Replace("cashpoint.com", "xtip.com");
            return oddCandidate;
        }
    }
}
