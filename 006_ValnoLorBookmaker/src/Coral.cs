/*
 * Describes one bookmaker by overriding BookmakerBase members: its identity, affiliate link, one
 * known domain, UTC time and the sports it lists. GetGameLengthRule turns a sport, odds type and
 * event name into a GameLength value. GetGameInterruptionRule picks a tennis or baseball
 * settlement rule and returns the enum member's name. The nested CoralAutosurfData holds an odds
 * code pair.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Coral : BookmakerBase
    {
        public override BookmakerEnum NameEnum => BookmakerEnum.Coral;
        public override string AffiliateURL => "https://www.valnolor.com/coral";

        /// <summary>
        /// Held in a readonly field, so KnownDomains returns the same list instance on every read,
        /// while SupportedSports builds a new list each time.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "sports.coral.co.uk" },
        };

        public override List<DomainInformation> KnownDomains => _knownDomains;

        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromAbbreviation("UTC");

        public override List<SportEnum> SupportedSports => new List<SportEnum>
        {
            SportEnum.Soccer,
            SportEnum.Tennis,
            SportEnum.HORSE_RACING,
        };

        /// <summary>
        /// Checks run in order and the first match wins: half-game wording in the event name, then
        /// three-outcome odds types, then the sport. eventName must not be null, because Contains
        /// is called on it first.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
        {
            // The match is case-sensitive, so "Chelsea v Arsenal First Half" gives Half1 for any
            // sport, while "first half" falls through to the later checks.
            if (eventName.Contains("First-Half") || eventName.Contains("First Half") || eventName.Contains("Half-Time"))
                return GameLength.Half1;

            // This comes before the sport switch, so a three-outcome basketball market gets
            // RegularTime even for an NBA event.
            if (OddsType.HasThreeOutcomes(oddsType))
                return GameLength.RegularTime;

            switch (sport)
            {
                case SportEnum.American_Football:
                    return GameLength.OvertimeIncluded;
                case SportEnum.Basketball:
                    // Example: "NBA Lakers v Celtics" matches "nba" in any case and includes
                    // overtime for every odds type; in other leagues only Win markets include
                    // overtime.
                    if (eventName.ContainsAnyCaseInsensitive(new[] {"nba", "ncaa"}))
                    {
                        return GameLength.OvertimeIncluded;
                    }
                    else
                    {
                        if (oddsType == OddsType.Win) return GameLength.OvertimeIncluded;
                        return GameLength.RegularTime;
                    }
                case SportEnum.Ice_Hockey:
                    if (eventName.ContainsAnyCaseInsensitive(new string[] {"nhl", "ahl", "ncaa"}))
                    {
                        // Within these leagues Asian handicap stays Unknown, and every other odds
                        // type includes overtime.
                        if (oddsType == OddsType.AsianHandicap)
                            return GameLength.Unknown;
                        else
                            return GameLength.OvertimeIncluded;
                    }
                    else
                    {
                        return GameLength.RegularTime;
                    }
                case SportEnum.Soccer:
                case SportEnum.Tennis:
                case SportEnum.Rugby_League:
                case SportEnum.Rugby_Union:
                case SportEnum.Baseball:
                case SportEnum.Aussie_Rules:
                case SportEnum.HORSE_RACING:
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
                    return TennisRuleEnum.Minimum_1_Sets.ToString();
                case SportEnum.Baseball:
                    return BaseballRuleEnum.Innings_5.ToString();
            }

            return null;
        }

        public class CoralAutosurfData
        {
            public string OddsCode { get; set; }
            public int OddsTypeCode { get; set; }
        }
    }
}
