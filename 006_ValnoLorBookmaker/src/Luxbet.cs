/*
 * Describes a bookmaker to BookmakerBase with identity, login and affiliate addresses and a UTC
 * time zone, but with no supported sports and no settlement rules. Both rule methods return null
 * for every input, so callers get no rule for any sport or odds type.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;
using ValnoLor.Logging;
namespace ValnoLor.Bookmaker
{
    public class Luxbet : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Luxbet; } }
        public override string DisplayName { get { return BookmakerEnum.Luxbet.ToString(); } }
        public override string AffiliateURL { get { return "https://www.affiliates.example/luxbet"; } }
        public override string LoginURL { get { return @"https://www.luxbet.mobi/login"; } }
        /// <summary>
        /// Unlike a bare domain entry, this one also carries a login URL, the same address LoginURL
        /// returns.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() { new DomainInformation() { Domain = "www.luxbet.com", LoginUrl = @"https://www.luxbet.mobi/login" } };
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromOlsonName("UTC"); } }
        /// <summary>
        /// An empty list is returned on each read, so no sport is offered.
        /// </summary>
        public override List<SportEnum> SupportedSports { get { return new List<SportEnum>(); } }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            return null;
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            return null;
        }
    }
}
