/*
 * Describes a bookmaker on GMT with a fixed sport list and settlement rules derived from sport,
 * odds type and a market info string. GetGameLengthRule lowercases info, turning null into empty,
 * and decides overtime from the odds type's outcome count and, for American football, from numeric
 * tokens in info. GetGameInterruptionRule depends on sport alone.
 */
using System.Collections.Generic;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class PlanetWin365 : BookmakerBase
    {
        /// <summary>
        /// Carries three string identifiers for one odd as plain settable properties, with no
        /// logic.
        /// </summary>
        public class PlanetWint365AutoSurfData
        {
            public string OddsId { get; set; }
            public string MarketCode { get; set; }
            public string EventId { get; set; }
        }
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() {
            new DomainInformation() { Domain = "PlanetWin365.com"}
        };

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.PlanetWin365; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/PlanetWin365"; } }
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromAbbreviation("GMT"); } }
        public override List<SportEnum> SupportedSports { get { return new List<SportEnum>() { SportEnum.Soccer, SportEnum.Tennis, SportEnum.Basketball, SportEnum.IceHockey, SportEnum.Basketball, SportEnum.AmericanFootball }; } }
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            info = info == null ? string.Empty : info.ToLowerInvariant();
            switch (sport)
            {
                case SportEnum.Basketball:
                case SportEnum.IceHockey:
                    // Markets that OddsType.HasThreeOutcomes reports as three-way map to
                    // RegularTime; every other basketball or ice hockey market maps to
                    // OvertimeIncluded.
                    if (OddsType.HasThreeOutcomes(oddsType)) return GameLengthRuleEnum.RegularTime.ToString();
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.AmericanFootball:
                    if (OddsType.HasThreeOutcomes(oddsType)) return GameLengthRuleEnum.RegularTime.ToString();
                    // Only non-three-way markets whose info contains 3347 or 3348 count overtime.
                    // For example, info 'x3348' gives OvertimeIncluded and 'x3349' gives
                    // RegularTime. The lowercasing above leaves these digits unchanged.
                    if (info.Contains("3347") || info.Contains("3348")) return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.HandBall:
                case SportEnum.Cricket:
                case SportEnum.Rugby:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            info = info.ToLowerInvariant();
            // Tennis retirement counts the retired player as the loser, baseball bets void on any
            // reason, and every other sport returns null.
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.CountRetiredPlayerAsLoser.ToString();
            if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.VoidBetOnAnyReason.ToString();
            return null;
        }
    }
}
