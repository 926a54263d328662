/*
 * Describes one bookmaker to the shared base class: its single domain, affiliate link, time zone
 * and four supported sports. It also provides two stateless lookups that map a sport to a
 * game-length rule and an interruption rule.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class BetJamaica : BookmakerBase
    {
        /// <summary>
        /// One list per instance; KnownDomains hands out this same object on every read.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                                                            {
                                                                new DomainInformation { Domain = "www.betjm.com" }
                                                            };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.BetJamaica; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.example/betjamaica"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }

        }

        public override TZ4Net.OlsonTimeZone TimeZone
        {
            get { return TZ4Net.OlsonTimeZone.GetInstanceFromOlsonName("America/New_York"); }
        }

        public override List<SportEnum> SupportedSports
        {
            // Rebuilt on each call, so a caller can change the returned list without side effects.
            get { return new List<SportEnum> { SportEnum.Volleyball, SportEnum.Baseball, SportEnum.Basketball, SportEnum.Hockey }; }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Only the sport is used; the odds type and info are ignored. Tennis and Football map
            // to RegularTime here even though they are not in SupportedSports, and any other
            // unlisted sport gets Unknown.
            switch (sport)
            {
                case SportEnum.Basketball:
                case SportEnum.Volleyball:
                case SportEnum.Hockey:
                    return GameLengthRuleEnum.OvertimeIncluded;
                case SportEnum.Tennis:
                case SportEnum.Football:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime;
            }

            return GameLengthRuleEnum.Unknown;
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.CompletedMatchRule.ToString();

                case SportEnum.Baseball:
                    // Null-safe: null or empty info gives the starting-pitchers rule, and any
                    // non-empty text gives the interruption rule.
                    if (String.IsNullOrEmpty(info))
                        return BaseballRuleEnum.StartPitchersRule.ToString();
                    return BaseballRuleEnum.InterruptionRule.ToString();
            }

            return null;
        }
    }
}
