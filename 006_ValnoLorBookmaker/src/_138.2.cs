/*
 * Presents the 138 bookmaker as a variant of _10Bet, replacing only its identity, display name,
 * links and known domain list, so sports, time zone and rule lookups are whatever _10Bet provides.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class _138 : _10Bet
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum._138; } }
        public override string DisplayName { get { return "138"; } }

        public override string AffiliateURL { get { return "http://valnolor.com/138"; } }
        public override string LoginURL { get { return "https://global.138.com/en-gb/mobile/"; } }

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
        {
            new DomainInformation() {Domain = "138.com"}, 
        };
    }
}
