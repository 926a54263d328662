using System.Collections.Generic;
using ValnoLor.Bookmaker.OddsProvider;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    /// <summary>
    /// Odds come through TxOddsBase rather than from a cloned site. The affiliate link goes
    /// straight to the site's sports page, not through valnolor.com.
    /// </summary>
    public class UBet : TxOddsBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "ubet.com"},
        };

        public override BookmakerEnum NameEnum => BookmakerEnum.UBet;
        public override string AffiliateURL => "https://ubet.com/sports";
        public override List<DomainInformation> KnownDomains => _knownDomains;
        public override string OddsFormat => Format.ODDSFORMAT_3DECIMALS;
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromOlsonName("CET");

        public override List<SportEnum> SupportedSports => new List<SportEnum>
        {
            SportEnum.MMA,
            SportEnum.Handball,
            SportEnum.Basketball,
            SportEnum.Hockey,
            SportEnum.Soccer,
            SportEnum.Tennis,
        };
    }
}
