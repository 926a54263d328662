/*
 * Describes a bookmaker on UTC with two domains, six supported sports and the affiliate deal flag
 * set. Game length is fixed per sport except American football, which reads the info text. The
 * interruption rule depends on sport only.
 */
using System.Collections.Generic;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class _18bet : BookmakerBase
    {
        /// <summary>
        /// Two hosts for the same bookmaker, created once per instance and returned directly by
        /// KnownDomains.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() {
            new DomainInformation() { Domain = "www.18bet.com"},
            new DomainInformation() { Domain = "www.18betasia.com"}
        };

        public override BookmakerEnum NameEnum { get { return BookmakerEnum._18bet; } }
        public override string DisplayName { get { return "18bet"; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/18bet"; } }
        public override bool AffiliateDeal { get { return true; } }
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); } }
        public override List<SportEnum> SupportedSports { get { return new List<SportEnum>() { SportEnum.IceHockey, SportEnum.Baseball, SportEnum.Basketball, SportEnum.AmericanFootball, SportEnum.Soccer, SportEnum.Tennis }; } }
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Ice hockey, basketball and baseball are always OvertimeIncluded, whatever the info
            // says. Info is read only in the American football branch, so a null info matters only
            // there.
            switch (sport)
            {
                case SportEnum.IceHockey:
                case SportEnum.Basketball:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.AmericanFootball:
                    // The match is case-insensitive: 'Winner Including OT' gives OvertimeIncluded,
                    // while 'Winner' alone gives RegularTime.
                    if (info.ToLower().Contains("including ot"))
                    {
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    }
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Soccer:
                case SportEnum.Tennis:
                    return GameLengthRuleEnum.RegularTime.ToString();
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }            
        }
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Tennis counts a retired player as the winner, baseball voids on any reason, and
            // other sports have no rule (null).
            if (sport == SportEnum.Tennis)
            {
                return TennisRuleEnum.CountRetiredPlayerAsWinner.ToString();
            }
            if (sport == SportEnum.Baseball)
            {
                return BaseballRuleEnum.VoidBetOnAnyReason.ToString();
            }
            return null;
        }        
    }
}
