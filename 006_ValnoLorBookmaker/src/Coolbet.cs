/*
 * Bookmaker settings with a CET time zone, an empty cookie string and nine supported sports, plus
 * rule methods. Game length is decided by sport and odds type alone, and the tennis game-count
 * rule compares info with fixed identifier strings. AutoSurfData is a plain nested holder of five
 * ids; nothing in this class reads or writes it.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Coolbet : BookmakerBase
    {
        #region Implementation of IBookmakerEntity

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Coolbet; } }

        public override string AffiliateURL { get { return "https://www.valnolor.com/coolbet"; } }

        readonly List<DomainInformation> _knownDomains = new List<DomainInformation> { new DomainInformation { Domain = "www.coolbet.com" } };

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override string Cookies { get { return ""; } }

        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromAbbreviation("CET"); } }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                {
                    SportEnum.Football, SportEnum.Baseball, SportEnum.Hockey, SportEnum.Basketball, SportEnum.MMA,
                    SportEnum.Soccer, SportEnum.Boxing, SportEnum.Ping_Pong, SportEnum.Tennis
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return GameLengthEnum.RegularTime.ToString();
                case SportEnum.Soccer:
                    return GameLengthEnum.RegularTime.ToString();
                case SportEnum.Hockey:
                case SportEnum.Football:
                    // For Hockey and Football, a three-outcome odds type is settled on regular
                    // time, and any other odds type includes overtime.
                    if (OddsType.HasThreeOutcomes(oddsType))
                        return GameLengthEnum.RegularTime.ToString();
                    return GameLengthEnum.OvertimeIncluded.ToString();
                case SportEnum.Basketball:
                    // Only the exact odds type "Win" counts overtime for basketball; every other
                    // odds type is RegularTime.
                    if (oddsType == "Win")
                        return GameLengthEnum.OvertimeIncluded.ToString();
                    return GameLengthEnum.RegularTime.ToString();
                case SportEnum.Ping_Pong:
                    return GameLengthEnum.RegularTime.ToString();
                case SportEnum.Baseball:
                    return GameLengthEnum.RegularTime.ToString();
                case SportEnum.MMA:
                    return GameLengthEnum.RegularTime.ToString();
                case SportEnum.Boxing:
                    return GameLengthEnum.RegularTime.ToString();
                default:
                    // Unlike the other rule methods here, a sport outside the handled cases throws
                    // instead of returning Unknown, so callers may pass only sports this switch
                    // covers. All nine sports in SupportedSports are handled.
                    throw new ArgumentOutOfRangeException("sport", sport, null);
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Complete.ToString();

            if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.Nine.ToString();

            return null;
        }

        public override bool IsSharp { get { return false; } }
        #endregion

        /// <summary>
        /// Gives null for non-tennis markets and for info "237". "1068" and "786" give Games, and
        /// any other tennis info, null included, gives "Unknown". Comparison is exact string
        /// equality.
        /// </summary>
        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            if (sport != SportEnum.Tennis)
                return null;

            if (info == "237")
                return null;

            if (info == "1068" || info == "786")
                return "Games";

            return "Unknown";
        }

        #region AutoSurf
        /// <summary>
        /// Carries the outcome, odds, market, match and category identifiers of one selection. It
        /// has no behaviour of its own.
        /// </summary>
        public class AutoSurfData
        {
            public Int64 OutcomeId { get; set; }

            public Guid OddsId { get; set; }

            public Int64 MarketId { get; set; }

            public Int64 MatchId { get; set; }

            public Int64 CategoryId { get; set; }

        }

        #endregion

    }
}
