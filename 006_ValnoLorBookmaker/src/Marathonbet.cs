/*
 * Describes a bookmaker on BookmakerBase with four domains, three-decimal odds, CET time and nine
 * supported sports; two of the domains are limited to the odds-only autosurf step. Besides the
 * length and interruption rules, it offers static lookups between SportEnum values and the site's
 * own sport names and numeric codes, and Panbet uses these to build its links. The nested OddsInfo
 * holds the market and odds ids for one price.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Marathonbet : BookmakerBase
    {
        public override BookmakerEnum NameEnum => BookmakerEnum.MARATHONBET;
        public override string AffiliateURL => "https://www.valnolor.com/" + NameEnum.ToString().ToLower();

        /// <summary>
        /// Only the .es and .it entries set SupportedToStep to OddsOnly; the others keep the
        /// default that DomainInformation gives.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.marathonbet.com" },
            new DomainInformation { Domain = "www.marathonsportsbook.com" },
            new DomainInformation { Domain = "www.marathonbet.es", SupportedToStep = AutoSurfType.OddsOnly },
            new DomainInformation { Domain = "www.marathonbet.it", SupportedToStep = AutoSurfType.OddsOnly },
        };
        public override List<DomainInformation> KnownDomains => _knownDomains;

        public override string OddsFormat => Format.ODDSFORMAT_3DECIMALS;
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromAbbreviation("CET");

        public override List<SportEnum> SupportedSports => new List<SportEnum>
        {
            SportEnum.American_Football,
            SportEnum.Baseball,
            SportEnum.Basketball,
            SportEnum.Ice_Hockey,
            SportEnum.Soccer,
            SportEnum.Tennis,
            SportEnum.Rugby_League,
            SportEnum.Rugby_Union,
            SportEnum.HORSE_RACING,
        };

        /// <summary>
        /// Aussie rules includes overtime here even though it is not in SupportedSports. Sports
        /// outside the switch get Unknown.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.American_Football:
                case SportEnum.Basketball:
                    // A three-way market on American football or basketball is settled on regular
                    // time; any other odds type includes overtime.
                    if (oddsType == OddsType.Threeway) return GameLength.RegularTime;
                    return GameLength.OvertimeIncluded;
                case SportEnum.Ice_Hockey:
                    if (oddsType == OddsType.Win) return GameLength.OvertimeIncluded;
                    return GameLength.RegularTime;
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Baseball:
                    return GameLength.RegularTime;
                case SportEnum.Rugby_League:
                case SportEnum.Rugby_Union:
                    return GameLength.RegularTime;
                case SportEnum.Aussie_Rules:
                    return GameLength.OvertimeIncluded;
                default:
                    return GameLength.Unknown;
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (info != null)
                info = info.ToLowerInvariant();

            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Minimum_1_Sets.ToString();
            else if (sport == SportEnum.Baseball)
            {
                // Only an empty string gives Innings_9. A null info is not equal to "", so it
                // gives Innings_5, as does any text.
                return info != "" ? BaseballRuleEnum.Innings_5.ToString() : BaseballRuleEnum.Innings_9.ToString();
            }

            return null;
        }

        /// <summary>
        /// Maps the site's sport names to SportEnum members, and GetSportName reads the map
        /// backwards. Each value appears once, so a reverse lookup finds at most one key. The field
        /// is public and static, so every caller shares the same instance.
        /// </summary>
        public static Dictionary<string, SportEnum> _sportMapping = new Dictionary<string, SportEnum>
        {
            { "American Football", SportEnum.AMFootball },
            { "Basketball", SportEnum.Basketball },
            { "Baseball", SportEnum.Baseball },
            { "Ice Hockey", SportEnum.Hockey },
            { "HorseRacing", SportEnum.HorseRacing },
            { "Rugby League", SportEnum.RugbyLeague },
            { "Rugby Union", SportEnum.RugbyUnion },
            { "Football", SportEnum.Soccer },
            { "Tennis", SportEnum.Tennis },
        };

        /// <summary>
        /// Returns the site's numeric code for a sport, or -1 for any sport not listed. Example:
        /// Soccer gives 11, so Panbet's link carries menu=11.
        /// </summary>
        public static int GetSportCode(SportEnum sport)
        {
            switch (sport)
            {
                case SportEnum.Baseball:
                    return 5;
                case SportEnum.AMFootball:
                    return 4;
                case SportEnum.Basketball:
                    return 6;
                case SportEnum.Hockey:
                    return 537;
                case SportEnum.Soccer:
                    return 11;
                case SportEnum.Tennis:
                    return 2398;
                case SportEnum.RugbyLeague:
                    return 947;
                case SportEnum.RugbyUnion:
                    return 1580;
                case SportEnum.AussieRules:
                    return 237218;
                case SportEnum.HorseRacing:
                    return 13;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Reverse lookup of the site's sport name. A sport missing from the mapping falls back to
        /// soccer's key, "Football". This includes AussieRules, even though it has a code.
        /// </summary>
        public static string GetSportName(SportEnum sport)
        {
            // ContainsValue and FirstOrDefault each scan the dictionary, so a sport that is found
            // costs two linear passes over the nine entries.
            if (_sportMapping.ContainsValue(sport))
                return _sportMapping.FirstOrDefault(sm => sm.Value == sport).Key;
            
            return _sportMapping.FirstOrDefault(sm => sm.Value == SportEnum.Soccer).Key;
        }

        public class OddsInfo
        {
            // Use this info to expand a game/bookmaker (marathon only obviously)
            public bool NeedsExpandedMarket { get; set; }
            /// <summary>
            /// Ids of the market and of the price within it, held as text.
            /// </summary>
            public string MarketId { get; set; }
            public string OddsId { get; set; }
        }
    }
}
