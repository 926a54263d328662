/*
 * Describes a bookmaker on BookmakerBase with one domain, Oslo time and nine supported sports. Its
 * game length rule depends on the sport alone, except for ice hockey, where the odds type decides.
 * Its interruption rule covers tennis and baseball and returns null for every other sport.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Getwin : BookmakerBase
    {
        public override BookmakerEnum NameEnum => BookmakerEnum.GETWIN;
        public override string AffiliateURL => "https://www.valnolor.com/getwin";

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.getwin.co" },
        };

        public override List<DomainInformation> KnownDomains => _knownDomains;

        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromOlsonName("Europe/Oslo");

        public override List<SportEnum> SupportedSports => new List<SportEnum>
        {
            SportEnum.American_Football,
            SportEnum.Aussie_Rules,
            SportEnum.Baseball,
            SportEnum.Basketball,
            SportEnum.Ice_Hockey,
            SportEnum.Rugby_League,
            SportEnum.Rugby_Union,
            SportEnum.Soccer,
            SportEnum.Tennis,
        };

        /// <summary>
        /// info is not read here; only sport and oddsType decide the result. Sports outside the
        /// switch, such as horse racing, get Unknown.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.American_Football:
                case SportEnum.Basketball:
                case SportEnum.Baseball:
                    return GameLength.OvertimeIncluded;
                case SportEnum.Soccer:
                case SportEnum.Rugby_Union:
                case SportEnum.Rugby_League:
                case SportEnum.Tennis:
                case SportEnum.Aussie_Rules:
                    return GameLength.RegularTime;
                case SportEnum.Ice_Hockey:
                    // For ice hockey only Win markets include overtime; any other odds type, for
                    // example a handicap, is settled on regular time.
                    if (oddsType == OddsType.Win) return GameLength.OvertimeIncluded;
                    return GameLength.RegularTime;
                default:
                    return GameLength.Unknown;
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    // A tennis Win market needs at least one completed set, and every other tennis
                    // odds type needs the match completed. Baseball always uses nine innings.
                    if (oddsType == OddsType.Win)
                    {
                        return TennisRuleEnum.Minimum_1_Sets.ToString();
                    }
                    return TennisRuleEnum.Completion.ToString();
                case SportEnum.Baseball:
                    return BaseballRuleEnum.Innings_9.ToString();
            }

            return null;
        }
    }
}
