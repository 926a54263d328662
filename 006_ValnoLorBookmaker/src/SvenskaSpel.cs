/*
 * Describes a bookmaker whose affiliate link ends in its lowercased enum name. It supplies only
 * interruption rules itself. GetGameLengthRule and GetGameCountRule throw NotSupportedException on
 * every call, so callers must not ask this class for them.
 */
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using System;
using System.Collections.Generic;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class SvenskaSpel : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Svenskaspel; } }
        /// <summary>
        /// The enum member Svenskaspel becomes 'svenskaspel' appended to the fixed base path.
        /// </summary>
        public override string AffiliateURL { get { return "https://www.valnolor.com/" + NameEnum.ToString().ToLower(); } }
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation
                {
                    Domain = "www.svenskaspel.se", 
                }
            };
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); } }
        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                {
                    SportEnum.AmericanFootball,
                    SportEnum.Baseball,
                    SportEnum.Basketball,
                    SportEnum.Hockey,
                    SportEnum.Soccer,
                    SportEnum.Tennis,
                    SportEnum.Futsal,
                };
            }
        }
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Throws for any arguments, so no length rule is ever returned.
            throw new NotSupportedException("Hanteras i SbTech klass");
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Tennis is Retirement and baseball is PStarter, both regardless of odds type and
            // info. Other sports have no rule.
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Retirement.ToString();
            
            if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.PStarter.ToString();
            return null;
        }
        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            // Like GetGameLengthRule, this always throws NotSupportedException.
            throw new NotSupportedException("Hanteras i SbTech klass");
        }
    }
}
