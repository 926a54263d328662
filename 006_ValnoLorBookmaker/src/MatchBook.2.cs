/*
 * Gives the shared bookmaker framework this bookmaker's fixed settings by overriding
 * BookmakerBase: commission defaults, three-decimal odds format, UTC time zone, supported sports
 * and settlement rules. GetSpecialCommission picks a commission for a sport and odds type,
 * checking the summer bonus before the Asian handicap rate. The two rule methods map a sport, odds
 * type and info string to rule enum names, returned as strings.
 */
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel;
using System;
using System.Collections.Generic;
using System.Linq;
using TZ4Net;
using Newtonsoft.Json;

namespace ValnoLor.Bookmaker
{
    public class MatchBook : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.MatchBook; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/matchbook"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override bool HasCommission
        {
            get { return true; }
        }

        public override decimal LowestCommission
        {
            get { return 0M; }
        }

        public override decimal DefaultCommission
        {
            get { return 1.5M; }
        }

        public override decimal DefaultRounding
        {
            get { return 0.01M; }
        }

        /// <summary>
        /// Order matters: the summer bonus test runs first, so while SummerBonusActive is true for
        /// the current UTC time, soccer Asian handicap also gets 0 instead of 0.5. Outside the
        /// bonus, sport "Soccer" with oddsType "AsianHandicap" gives 0.5, and every other case
        /// gives CommissionState.NotSet. Sport is compared with the enum name as a string, so the
        /// case must match exactly.
        /// </summary>
        public override decimal GetSpecialCommission(string sport, string oddsType)
        {
            if (sport == SportEnum.Soccer.ToString() && SummerBonusActive(DateTime.UtcNow))
                return 0M;
            else if (sport == SportEnum.Soccer.ToString() && oddsType == "AsianHandicap")
                return 0.5M;
            else
                return CommissionState.NotSet;
        }

        public override bool IsLimiting
        {
            get { return false; }
        }

        public override string OddsFormat
        {
            get
            {
                return Format.ODDSFORMAT_3DECIMALS;
            }
        }

        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromAbbreviation("UTC");
            }
        }

        /// <summary>
        /// Builds a new list on each read, so a caller that changes it does not alter later
        /// results.
        /// </summary>
        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum> { SportEnum.AmericanFootball, SportEnum.BaseballSoftball, SportEnum.Basketball, SportEnum.Hockey, SportEnum.Volleyball, SportEnum.Handball, SportEnum.Soccer, SportEnum.Tennis };
            }
        }

        /// <summary>
        /// Lowercases info first, so a null info throws. Three-outcome odds types return
        /// RegularTime before the sport is checked, so a three-way basketball market gets
        /// RegularTime, not OvertimeIncluded. Hockey depends on a substring: info "NHL game"
        /// lowercases to contain "nhl" and gives OvertimeIncluded, while any other info gives
        /// RegularTime. Sports not listed map to Unknown.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            info = info.ToLower();
            if (OddsType.HasThreeOutcomes(oddsType))
                return GameLengthRuleEnum.RegularTime.ToString();
            switch (sport)
            {
                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:    
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Hockey:
                    if (info.Contains("nhl"))
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    else
                        return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Handball:
                case SportEnum.Volleyball:
                case SportEnum.MMABoxing:
                case SportEnum.BaseballSoftball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        /// <summary>
        /// Only tennis and baseball/softball get a rule name; every other sport returns null, so
        /// callers must handle null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.TENNIS_FULL_REFUND.ToString();
                case SportEnum.BaseballSoftball:
                    return BaseballRuleEnum.CANCELLED_ABANDONED.ToString();
                default:
                    return null;
            }
        }

        /// <summary>
        /// KnownDomains returns this same list instance on every read.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.matchbook.com"}
        };

        public class OddsInfo
        {
            public string EventId { get; set; }
            public string MarketId { get; set; }
            public string RunnerId { get; set; }
        }
    }
}
