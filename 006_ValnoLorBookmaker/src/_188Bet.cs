/*
 * Describes a sharp bookmaker on Barbados time with two domains and eight supported sports.
 * GetGameLengthRule resolves overtime from the sport, then from phrases in the lowercased
 * description, then from a per-sport default. GetGameInterruptionRule picks the baseball rule from
 * the odds type string.
 */
using System.Collections.Generic;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class _188Bet : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() {
            new DomainInformation() { Domain = "www.188bet.com"},
            new DomainInformation() { Domain = "www.188betkr.com"}
        };
        public override string DisplayName { get { return "188Bet"; } }
        public override BookmakerEnum NameEnum { get { return BookmakerEnum._188Bet; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/188bet"; } }
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromOlsonName("America/Barbados"); } }
        public override List<SportEnum> SupportedSports { get { return new List<SportEnum>() { SportEnum.IceHockey, SportEnum.Baseball, SportEnum.Basketball, SportEnum.AmericanFootball, SportEnum.Cricket, SportEnum.HandBall, SportEnum.Soccer, SportEnum.Tennis }; } }
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            description = description.ToLowerInvariant();
            // Basketball is settled here before any text is read, so even a description saying
            // 'regular time only' yields OvertimeIncluded.
            if (sport == SportEnum.Basketball) return GameLengthRuleEnum.OvertimeIncluded.ToString();
            // Overtime phrases are tested before regular-time phrases, so 'Full Time incl. OT'
            // gives OvertimeIncluded. description must not be null because it is lowercased first.
            if(description.Contains("including ot") || description.Contains("including overtime") || description.Contains("incl. ot")
                ) return GameLengthRuleEnum.OvertimeIncluded.ToString();
            if (description.Contains("regular time only") || description.Contains("full time")) return GameLengthRuleEnum.RegularTime.ToString(); 
            // Reached only when no phrase matched. Cricket and handball, though supported, fall to
            // the default and give Unknown.
            switch (sport)
            {
                case SportEnum.IceHockey:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.AmericanFootball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Tennis:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Soccer:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }            
        }
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.CountRetiredPlayerAsWinner.ToString();
                case SportEnum.Baseball:
                    // The odds type comparison is exact and case-sensitive. 'Win' voids on any
                    // reason, and 'AsianHandicap' or 'OverUnder' void only if a minimum duration
                    // is not met. Any other baseball type returns Unknown rather than null.
                    if(oddsType == "Win") { return BaseballRuleEnum.VoidBetOnAnyReason.ToString(); }
                    if(oddsType == "AsianHandicap" || oddsType == "OverUnder") { return BaseballRuleEnum.VoidBetIfMinimumDurationNotMet.ToString(); }
                    return BaseballRuleEnum.Unknown.ToString();
                default:
                    return null;
            }            
        }
        public override bool IsSharp { get { return true; } }
    }
}
