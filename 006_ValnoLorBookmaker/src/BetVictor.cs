/*
 * Sets this bookmaker's fixed details on BookmakerBase: its enum value, one known domain, an
 * affiliate link from DefaultDomainComplete and London time; it overrides no Cookies property.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class BetVictor : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.betvictor.com"},
        };

        public override BookmakerEnum NameEnum => BookmakerEnum.BetVictor;
        public override string AffiliateURL => DefaultDomainComplete;
        public override List<DomainInformation> KnownDomains => _knownDomains;
        /// <summary>
        /// Looks the zone up by its Olson name on every read.
        /// </summary>
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromOlsonName("Europe/London");
    }
}
