/*
 * Describes a bookmaker that sets only its identity, display name, one known domain and Los
 * Angeles time, and leaves its rules and sports to BookmakerBase.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class DiamondSportsbook : BookmakerBase
    {
        public override string DisplayName => "DiamondSB";
        public override BookmakerEnum NameEnum => BookmakerEnum.DIAMONDSPORTSBOOK;
        /// <summary>
        /// Built from the enum name in lower case, so the link ends in "diamondsportsbook".
        /// </summary>
        public override string AffiliateURL => "https://www.valnolor.com/" + NameEnum.ToString().ToLower();

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.betdsi.eu" },
        };

        public override List<DomainInformation> KnownDomains => _knownDomains;

        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromOlsonName("America/Los_Angeles");
    }
}
