/*
 * Defines a bookmaker with no CloneOf override, a three-decimal odds format, the CET time zone and
 * a fixed list of six supported sports.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Skybet : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "m.skybet.com"},
        };

        public override BookmakerEnum NameEnum => BookmakerEnum.SkyBet;
        public override string AffiliateURL => "https://www.valnolor.com/" + NameEnum.ToString().ToLower();
        public override List<DomainInformation> KnownDomains => _knownDomains;
        public override string OddsFormat => Format.ODDSFORMAT_3DECIMALS;
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromOlsonName("CET");

        /// <summary>
        /// A new list is built on every read, and horse racing is not among the six sports.
        /// </summary>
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
