/*
 * Describes one bookmaker to BookmakerBase and maps a sport and odds type to named settlement
 * rules, returned as enum member names. Game length follows the sport, but for basketball,
 * American football and hockey a three-outcome odds type means regular time, and for soccer only
 * the exact "Threeway" type does. Interruption rules exist only for tennis and baseball; baseball
 * picks its rule from league words in the info text.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;
using ValnoLor.Logging;
namespace ValnoLor.Bookmaker
{
    public class SportsbetAU : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.SportsbetAU; } }
        public override string DisplayName { get { return BookmakerEnum.SportsbetAU.ToString(); } }
        public override string AffiliateURL { get { return "https://www.affiliates.example/sportsbetau"; } }
        public override string LoginURL { get { return @"http://www.sportsbet.com.au"; } }
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() { new DomainInformation() { Domain = "www.sportsbet.com.au" } };
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromOlsonName("Australia/Brisbane"); } }
        /// <summary>
        /// A new list is built on each read, so changes made to it by a caller are lost.
        /// </summary>
        public override List<SportEnum> SupportedSports { get { return new List<SportEnum> { SportEnum.FootballAmerican, SportEnum.Rugby, SportEnum.Baseball, SportEnum.Basketball, SportEnum.Soccer, SportEnum.Hockey, SportEnum.RugbyLeague, SportEnum.Cricket, SportEnum.Tennis }; } }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Cricket:
                case SportEnum.RugbyLeague:
                case SportEnum.Rugby:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Basketball:
                case SportEnum.FootballAmerican:
                case SportEnum.Hockey:
                    // OddsType.HasThreeOutcomes decides here: when it reports three outcomes,
                    // overtime is excluded; otherwise it is counted.
                    return OddsType.HasThreeOutcomes(oddsType) ? GameLengthRuleEnum.RegularTime.ToString() : GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Soccer:
                    // The comparison is exact and case-sensitive, so "threeway" would count
                    // overtime.
                    return oddsType == "Threeway" ? GameLengthRuleEnum.RegularTime.ToString() : GameLengthRuleEnum.OvertimeIncluded.ToString();
                default:
                    // Sports not listed, such as Boxing, get the literal "Unknown" rather than a
                    // rule name.
                    return "Unknown";
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    // The tennis rule name differs from the one some other bookmakers return, so
                    // tennis settlement is not shared between them.
                    return TennisRuleEnum.InterruptedPeriodToStartAnnouncer060Least60.ToString();
                case SportEnum.Baseball:
                    // info must be non-null for baseball, since Contains is called on it without a
                    // check.
                    return (info.Contains("Japanese") || info.Contains("Korean") || info.Contains("Australian") || info.Contains("NCAA College World Series")) ? BaseballRuleEnum.DetermineBasedOnResultOfCompletedEnds.ToString() : BaseballRuleEnum.ProcessRegularTimeAfterSomeEnds.ToString();
            }
            return null;
        }
    }
}
