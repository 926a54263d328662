/*
 * Defines a Betfred clone that keeps the inherited odds copying and overrides only deep-link
 * translation, sending every link to a single page.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class JenningsBet : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.jenningsbet.com"},
        };

        public override BookmakerEnum NameEnum => BookmakerEnum.JenningsBet;
        public override BookmakerEnum CloneOf => BookmakerEnum.Betfred;
        public override string AffiliateURL => "https://www.valnolor.com/jenningsbet";
        public override List<DomainInformation> KnownDomains => _knownDomains;
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromOlsonName("Europe/London");

        public override string CloneUrlFromDeepLink(string url)
        {
            // The incoming url is ignored, so every deep link maps to this same sportsbook page.
            return "https://www.jenningsbet.com/sportsbook";
        }
    }
}
