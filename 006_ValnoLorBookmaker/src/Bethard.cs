/*
 * Defines a bookmaker that copies odds from the Betfred entry named in CloneOf and points each
 * copied odd at its own site, building the link from OddsInfo.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Bethard : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "bethard.com"},
            new DomainInformation {Domain = "bethard.es"},
        };

        public override BookmakerEnum NameEnum => BookmakerEnum.Bethard;
        public override BookmakerEnum CloneOf => BookmakerEnum.Betfred;
        public override string AffiliateURL => "https://www.valnolor.com/bethard";
        public override List<DomainInformation> KnownDomains => _knownDomains;
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromAbbreviation("UTC");

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            var oddCandidate = base.CloneOdds(odd, match);
            // The link is built from the source odd's OddsInfo, not its Url; for example, OddsInfo
            // "123" gives ...mobilegoto.aspx?LineID=123.
            oddCandidate.Url = "http://bethard.com/sports/mobilegoto.aspx?LineID=" + odd.OddsInfo;
            return oddCandidate;
        }

        public override string CloneUrlFromDeepLink(string url)
        {
            // This is a plain substring swap: every "10bet.com" is replaced, and a URL that does
            // not contain it comes back unchanged.
            return url.Replace("10bet.com", "bethard.com/sports");
        }
    }
}
