/*
 * Describes a bookmaker with commission, one domain, UTC time and eight supported sports, marked
 * sharp and not limiting. Besides the length and interruption rules, it overrides
 * GetGameCountRule, which tells whether a tennis limit market counts games.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Smarkets : BookmakerBase
    {
        public override BookmakerEnum NameEnum => BookmakerEnum.SMARKETS;
        public override string AffiliateURL => "https://www.valnolor.com/smarkets";

        public override bool AffiliateDeal => true;

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.smarkets.com" },
        };

        public override List<DomainInformation> KnownDomains => _knownDomains;

        public override bool HasCommission => true;

        public override decimal LowestCommission => 2;
        public override decimal DefaultCommission => 2;
        public override decimal DefaultRounding => 0.01m;
        public override bool IsLimiting => false;
        public override bool IsSharp => true;

        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromAbbreviation("UTC");

        public override List<SportEnum> SupportedSports => new List<SportEnum>
        {
            SportEnum.American_Football,
            SportEnum.Soccer,
            SportEnum.Tennis,
            SportEnum.Ice_Hockey,
            SportEnum.Rugby_League,
            SportEnum.Rugby_Union,
            SportEnum.Baseball,
            SportEnum.HORSE_RACING,
        };

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.American_Football:
                case SportEnum.Rugby_Union:
                case SportEnum.Rugby_League:
                case SportEnum.Baseball:
                    return GameLength.OvertimeIncluded;
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.HORSE_RACING:
                    return GameLength.RegularTime;
                case SportEnum.Ice_Hockey:
                    // A three-way ice hockey market is settled on regular time before info is
                    // read. For other odds types info must not be null, because it is lowercased.
                    // Example: "Match Odds (Regular-Time)" gives RegularTime, while a name without
                    // either spelling includes overtime.
                    if (oddsType == OddsType.Threeway) return GameLength.RegularTime;
                    if (info.ToLower().Contains("regular-time") || info.ToLower().Contains("regular_time")) return GameLength.RegularTime;
                    return GameLength.OvertimeIncluded;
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
                    // Null or empty info means nine innings; any text at all switches the result
                    // to Innings_5.
                    if (string.IsNullOrEmpty(info))
                        return BaseballRuleEnum.Innings_9.ToString();
                    return BaseballRuleEnum.Innings_5.ToString();
            }
            return null;
        }

        /// <summary>
        /// Returns null for every sport except tennis and for odds types that OddsType.HasLimit
        /// rejects, so only tennis limit markets get a game-count rule.
        /// </summary>
        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            if (sport != SportEnum.Tennis) return null;
            if (!OddsType.HasLimit(oddsType)) return null;
            // The match is case-sensitive and needs a leading space: "Over 22.5 games" gives
            // Games, while "Total Games" or "22.5games" gives Unknown. info must not be null here.
            if (info.Contains(" games")) return GameCount.Games;
            return GameCount.Unknown;
        }

    }
}
