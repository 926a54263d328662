/*
 * Registers a bookmaker whose fetching and behaviour come entirely from BetConstructBase; the
 * class only supplies its identity, affiliate link and one known domain.
 */
using System.Collections.Generic;
using ValnoLor.Bookmaker.OddsProvider.BetConstruct;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class Betonaces : BetConstructBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.betonaces.com"},
        };

        public override BookmakerEnum NameEnum => BookmakerEnum.Betonaces;
        public override string AffiliateURL => "https://www.valnolor.com/betonaces";
        public override List<DomainInformation> KnownDomains => _knownDomains;
    }
}
