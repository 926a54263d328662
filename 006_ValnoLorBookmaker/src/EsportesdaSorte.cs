/*
 * Describes a bookmaker whose affiliate link is its default domain, whose times are read in the
 * Europe/London zone and which offers three sports. Game length is overtime only when the
 * description carries the site's overtime phrase. Tennis interruption is Final, and other sports
 * have no rule.
 */
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using System.Collections.Generic;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class EsportesdaSorte : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Esportesdasorte; } }
        /// <summary>
        /// Uses DefaultDomainComplete from the base type rather than a separate affiliate address.
        /// </summary>
        public override string AffiliateURL { get { return DefaultDomainComplete; } }
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation
                {
                    Domain = "www.esportesdasorte.net",
                }
            };
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); } }
        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                {
                    SportEnum.Basketball,
                    SportEnum.Soccer,
                    SportEnum.Tennis,
                };
            }
        }
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // This is a case-sensitive substring test on a non-null description. Every other text,
            // half markets included, gives RegularTime.
            if (description.Contains("incluindo prolongamento"))
                return GameLengthRule.OvertimeIncluded;

            return GameLengthRule.RegularTime;
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Final.ToString();
            return null;
        }
    }
}
