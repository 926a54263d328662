/*
 * Supplies fixed settings for one bookmaker: a single host, affiliate link, Sydney time zone and
 * sport list. It maps each sport to a game-length and interruption rule name without looking at
 * the odds type or info text.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class SportsAlive : BookmakerBase
    {
        /// <summary>
        /// Every KnownDomains call returns this same list instance, so changes to its contents are
        /// seen by all callers.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation> {
            new DomainInformation{ Domain = "www.sportsalive.com" }
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.SportsAlive; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/sportsalive"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Australia/Sydney"); }
        }

        public override List<SportEnum> SupportedSports
        {
            // Built anew on each read. AmericanFootball is listed here but has no case in
            // GetGameLengthRule, so it reaches the default and yields Unknown.
            get { return new List<SportEnum> { SportEnum.Handball, SportEnum.Volleyball, SportEnum.Hockey, SportEnum.Soccer, SportEnum.Tennis, SportEnum.Baseball, SportEnum.AmericanFootball, SportEnum.Football, SportEnum.Basketball }; }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // The choice rests on the sport alone; oddsType and info are never read, so null
            // values for them are accepted.
            switch (sport)
            {
                case SportEnum.Volleyball:
                case SportEnum.Handball:
                case SportEnum.Hockey:
                case SportEnum.Basketball:
                case SportEnum.Football:
                    return GameLengthEnum.OvertimeIncluded.ToString();
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Baseball:
                    return GameLengthEnum.RegularTime.ToString();
                default:
                    return GameLengthEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Tennis and baseball are the only sports given a rule; every other sport yields null.
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.AllBetsOnTheMatch.ToString();
            else if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.AllBetsOnStartingPitcher.ToString();
            else
                return null;
        }
    }
}
