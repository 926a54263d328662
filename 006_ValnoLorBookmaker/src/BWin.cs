/*
 * Sets this bookmaker's fixed details on top of BookmakerBase: its enum value, a single known
 * domain, cookies from the shared Cookies class and a London time zone.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    /// <summary>
    /// Source of the odds that Sportingbet, Gamebookers, PartyPoker and GiocoDigitale clone.
    /// </summary>
    public class BWin : BookmakerBase
    {
        /// <summary>
        /// KnownDomains returns this list itself, not a copy, so edits made through it persist for
        /// the instance.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "sports.bwin.com"},
        };

        public override BookmakerEnum NameEnum => BookmakerEnum.BWin;
        public override string AffiliateURL => DefaultDomainComplete;
        public override List<DomainInformation> KnownDomains => _knownDomains;
        public override string Cookies => ValnoLor.Common.Cookies.BWin;
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromOlsonName("Europe/London");
    }
}
