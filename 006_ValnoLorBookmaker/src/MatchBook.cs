/*
 * Describes one bookmaker to the shared BookmakerBase machinery through fixed overrides. These
 * cover its domains, affiliate link, commission settings, odds format, UTC time zone, supported
 * sports and the rules for game length and interruptions. Most members return constants, and the
 * class itself changes no state, so callers can read them in any order. GetSpecialCommission
 * lowers the commission for one sport and odds-type pair and otherwise returns
 * CommissionState.NotSet. SummerBonusActive compares a given instant against two fixed UTC fields,
 * and the nested OddsInfo only carries event, market and runner ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ValnoLor.Bookmaker
{
    public class MatchBook : BookmakerBase
    {
        /// <summary>
        /// Built once per instance, and KnownDomains returns this same list each time, so a caller
        /// that adds to it changes what later reads see.
        /// </summary>
        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                                                             {
                                                                 new DomainInformation
                                                                     {
                                                                         Domain = "www.matchbook.com"
                                                                     }
                                                             };
        /// <summary>
        /// Inclusive start of the window that SummerBonusActive tests. Both bounds are UTC, so
        /// comparisons with a UTC now line up.
        /// </summary>
        private readonly DateTime _bonusStartTime = new DateTime(2016, 06, 10, 12, 00, 00, DateTimeKind.Utc);
        private readonly DateTime _bonusEndTime = new DateTime(2016, 06, 23, 00, 00, 00, DateTimeKind.Utc);
        #region Overrides of Bookmaker

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Matchbook; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/matchbook"; }
        }

        public override bool AffiliateDeal
        {
            get { return true; }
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
            get { return decimal.Zero; }
        }

        public override decimal DefaultCommission
        {
            get { return 2m; }
        }

        public override decimal DefaultRounding
        {
            get { return 0.01m; }
        }

        /// <summary>
        /// Returns 0.5 only when sport is exactly the Soccer enum name and oddsType equals
        /// OddsType.AsianHandicap. String == is case-sensitive, so a sport string such as soccer in
        /// lower case falls through to CommissionState.NotSet.
        /// </summary>
        public override decimal GetSpecialCommission(string sport, string oddsType)
        {
            if (sport == SportEnum.Soccer.ToString() && oddsType == OddsType.AsianHandicap)
            {
                return 0.5m;
            }

            return CommissionState.NotSet;
        }

        /// <summary>
        /// Half-open window: true from the start instant up to, but not including, the end instant.
        /// The fields are UTC, so now should be UTC too.
        /// </summary>
        public bool SummerBonusActive(DateTime now)
        {
            // Example: now equal to the start field gives true, and now equal to the end field
            // gives false. DateTime comparison ignores Kind and uses ticks alone, so passing a
            // local time shifts the window by the local offset.
            return _bonusStartTime <= now && now < _bonusEndTime;
        }

        public override bool IsLimiting
        {
            get { return false; }
        }

        public override string OddsFormat
        {
            get { return Format.ODDSFORMAT_3DECIMALS; }
        }
        public override OlsonTimeZone TimeZone
        {
            // Looked up on every read rather than cached. The zone is UTC, which matches the bonus
            // window fields.
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // A fresh list is built on each read, so callers may change it without affecting
                // later reads.
                return new List<SportEnum>()
                           {
                               SportEnum.FootballUSA,
                               SportEnum.Baseball,
                               SportEnum.Basketball,
                               SportEnum.IceHockey,
                               SportEnum.RugbyLeague,
                               SportEnum.RugbyU,
                               SportEnum.Soccer,
                               SportEnum.Tennis
                           };
            }
        }

        /// <summary>
        /// info must not be null, because it is lower-cased first. A three-outcome odds type is
        /// decided before the sport switch and always gives RegularTime. For example, a three-way
        /// ice hockey market is RegularTime even when info mentions nhl.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            info= info.ToLower();
            if (OddsType.HasThreeOutcomes(oddsType))
                return GameLengthRuleEnum.RegularTime.ToString();
            switch (sport)
            {
                case SportEnum.FootballUSA:
                case SportEnum.Basketball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                // The match on nhl is effectively case-insensitive because of the earlier ToLower.
                // Ice hockey without it is RegularTime.
                case SportEnum.IceHockey:
                    if (info.Contains("nhl"))
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.RugbyU:
                case SportEnum.RugbyLeague:
                // FootballAus has a case here although it is not in SupportedSports.
                case SportEnum.FootballAus:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                // Sports outside these cases, such as Racing, give Unknown rather than throwing.
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        /// <summary>
        /// Only Tennis and Baseball get an interruption rule. Every other sport gets null, which
        /// means no rule is set here.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.GameResult.ToString();
                case SportEnum.Baseball:
                    return BaseballRuleEnum.PlacedBeforeGameStart.ToString();
                default:
                    return null;
            }
        }

        public override bool IsSharp
        {
            get
            {
                return true;
            }
        }
        #endregion

        /// <summary>
        /// A plain holder for three ids, with no serialization helpers of its own.
        /// </summary>
        public class OddsInfo
        {
            public string EventId { get; set; }
            public string MarketId { get; set; }
            public string RunnerId { get; set; }

        }

    }
}
