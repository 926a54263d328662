/*
 * Describes a bookmaker on UTC with two domains, an affiliate deal, a bookmaker warning flag and
 * three-decimal odds formatting. Game length comes first from an overtime phrase in info, then per
 * sport from the odds type's outcome count and an 'OT' tag. Interruption depends on sport alone,
 * and the count rule applies only to tennis markets with a limit.
 */
using System;
using System.Collections.Generic;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class _1xBet : BookmakerBase
    {
        /// <summary>
        /// Holds four string identifiers as plain settable properties, with no logic.
        /// </summary>
        public class AutosurfData
        {
            public string SportId { get; set; }
            public string EventId { get; set; }
            public string MatchId { get; set; }
            public string OddsId { get; set; }
        }

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
        {
            new DomainInformation() {Domain = "1xbet.com"},
            new DomainInformation() {Domain = "1xbet.ng"}
        };
        public override BookmakerEnum NameEnum { get { return BookmakerEnum._1xBet; } }
        public override string DisplayName { get { return "1xBet"; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/1xBet"; } }
        public override bool AffiliateDeal { get { return true; } }
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override bool HasBookmakerWarning { get { return true; } }
        public override string OddsFormat { get { return Format.ODDSFORMAT_3DECIMALS; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); } }
        public override List<SportEnum> SupportedSports { get { return new List<SportEnum>() { SportEnum.IceHockey, SportEnum.Basketball, SportEnum.AmericanFootball, SportEnum.Soccer, SportEnum.Tennis, SportEnum.FloorBall, SportEnum.Baseball, SportEnum.Volleyball }; } }
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // A null info becomes empty here, so the phrase check below tolerates null. The switch
            // still reads the raw info, which is why it has its own null test.
            var extraInfo = info == null ? string.Empty : info.ToLowerInvariant();

            // Checked before the sport switch, so 'Including Overtime' yields OvertimeIncluded for
            // any sport, including soccer and three-way markets.
            if (extraInfo.Contains("including overtime"))
                return GameLengthRuleEnum.OvertimeIncluded.ToString();

            switch (sport)
            {
                case SportEnum.Basketball:
                case SportEnum.IceHockey:
                case SportEnum.AmericanFootball:
                    if (OddsType.HasThreeOutcomes(oddsType)) return GameLengthRuleEnum.RegularTime.ToString();
                    // Case-sensitive on the raw info: 'Total OT' matches, but 'Total points' does
                    // not, because its 'ot' is lowercase.
                    if (info != null && info.Contains("OT")) return GameLengthRuleEnum.OvertimeIncluded.ToString();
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
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.CountRetiredPlayerAsLoser.ToString();
            if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.VoidBetOnAnyReason.ToString();
            return null;
        }
        /// <summary>
        /// Returns null outside tennis, and also for tennis odds types that OddsType.HasLimit
        /// rejects. 'OverUnder' is settled in games; any other limited type gives Unknown.
        /// </summary>
        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            if (sport != SportEnum.Tennis) { return null; }
            if (!OddsType.HasLimit(oddsType)) { return null; }
            if (oddsType == "OverUnder") return HandicapRuleEnum.Games.ToString();
            return HandicapRuleEnum.Unknown.ToString();
        }
    }
}
