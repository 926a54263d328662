/*
 * Defines a bookmaker with its own display name, login page and Panama time zone, whose deep links
 * all resolve to that login page.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class SportsbettingAG : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.sportsbetting.ag"},
        };

        public override BookmakerEnum NameEnum => BookmakerEnum.SportsbettingAG;
        public override string DisplayName => "Sportsbetting";
        public override string AffiliateURL => "https://www.valnolor.com/sportsbettingag";
        public override string LoginURL => "https://www.sportsbetting.ag/sportsbook/";
        public override List<DomainInformation> KnownDomains => _knownDomains;
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromOlsonName("America/Panama");
        /// <summary>
        /// Ignores the url argument and returns LoginURL, so changing LoginURL changes every deep
        /// link as well.
        /// </summary>
        public override string CloneUrlFromDeepLink(string url) => LoginURL;
    }
}
