/*
 * Describes one bookmaker to the shared BookmakerBase code: its enum value, the single domain it
 * is known by, its cookie string and the Sydney time zone it reports.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    /// <summary>
    /// Australian site whose odds SportingbetAU clones; its links have the form
    /// http://centrebet.com/Sports/{league}.
    /// </summary>
    public class Centrebet : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "centrebet.com"},
        };

        public override BookmakerEnum NameEnum => BookmakerEnum.Centrebet;
        /// <summary>
        /// The affiliate link is whatever DefaultDomainComplete gives; no separate affiliate
        /// address is set here.
        /// </summary>
        public override string AffiliateURL => DefaultDomainComplete;
        public override List<DomainInformation> KnownDomains => _knownDomains;
        public override string Cookies => ValnoLor.Common.Cookies.Centrebet;
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromOlsonName("Australia/Sydney");
    }
}
