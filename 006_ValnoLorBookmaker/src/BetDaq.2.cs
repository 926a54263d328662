/*
 * Configures one bookmaker for the shared base class: its domain list, affiliate link, commission
 * figures, time zone and supported sports. It also supplies two lookups that map a sport, odds
 * type and info text to a game-length rule and an interruption rule. The lookups keep no state.
 * The only field is the domain list, built once per instance.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class BetDaq : BookmakerBase
    {
        /// <summary>
        /// Built once and returned by KnownDomains as the same object each time, so a change a
        /// caller makes to it is seen by every later reader.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                                                            {
                                                                new DomainInformation { Domain = "www.betdaq.com" }
                                                            };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.BetDaq; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.example/betdaq"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override bool HasCommission
        {
            get
            {
                return true;
            }
        }

        public override decimal LowestCommission
        {
            get
            {
                return 0m;
            }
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
        /// The sport string is compared exactly and case-sensitively with
        /// SportEnum.Football.ToString(). Only that spelling paired with the AsianHandicap odds
        /// type yields 2; every other pair returns CommissionState.NotSet.
        /// </summary>
        public override decimal GetSpecialCommission(string sport, string oddsType)
        {
            if (sport == SportEnum.Football.ToString() && oddsType == OddsType.AsianHandicap)
            {
                return 2m;
            }

            return CommissionState.NotSet;
        }

        public override bool IsLimiting
        {
            get { return false; }
        }

        public override TZ4Net.OlsonTimeZone TimeZone
        {
            // The zone is looked up by its Olson name on every access rather than kept in a field.
            get { return TZ4Net.OlsonTimeZone.GetInstanceFromOlsonName("Europe/Dublin"); }
        }

        public override List<SportEnum> SupportedSports
        {
            // A new list is built on each call, so a caller can change the result without
            // affecting later calls.
            get { return new List<SportEnum> { SportEnum.Volleyball, SportEnum.Baseball, SportEnum.Basketball, SportEnum.Hockey, SportEnum.Snooker, SportEnum.TableTennis, SportEnum.Handball, SportEnum.Football, SportEnum.Tennis }; }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Checked before the sport, so every three-outcome market is regular time. For
            // example, a hockey three-way line gives RegularTime, not OvertimeIncluded.
            if (OddsType.HasThreeOutcomes(oddsType)) return GameLengthRuleEnum.RegularTime;

            switch (sport)
            {
                case SportEnum.Basketball:
                case SportEnum.Volleyball:
                case SportEnum.Hockey:
                    return GameLengthRuleEnum.OvertimeIncluded;
                case SportEnum.Tennis:
                case SportEnum.Football:
                case SportEnum.Handball:
                case SportEnum.TableTennis:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime;
            }

            // Snooker is listed as supported but has no case, so it reaches this line for any
            // market without three outcomes.
            return GameLengthRuleEnum.Unknown;
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.OneSetRule.ToString();

                case SportEnum.Baseball:
                    // Null or empty info gives the starting-pitchers rule. Any other text,
                    // whatever it says, gives the interruption rule.
                    if (String.IsNullOrEmpty(info))
                        return BaseballRuleEnum.StartPitchersRule.ToString();
                    return BaseballRuleEnum.InterruptionRule.ToString();
            }

            // Sports other than tennis and baseball get no interruption rule.
            return null;
        }

        public class BetDaqAutoSurfData
        {
            public long ParticipantId { get; set; }
            public long MatchId { get; set; }
        }
    }
}
