/*
 * Describes one bookmaker to BookmakerBase and maps a sport and odds type to named settlement
 * rules. Both rule methods return enum member names as strings, so callers compare text rather
 * than enum values. Game length depends on the sport alone, except soccer, where the odds type
 * decides. Interruption rules exist only for tennis and baseball, and for baseball the league
 * named in the info text chooses the rule.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;
using ValnoLor.Logging;
namespace ValnoLor.Bookmaker
{
    public class IASbet : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.IASbet; } }
        public override string DisplayName { get { return BookmakerEnum.IASbet.ToString(); } }
        public override string AffiliateURL { get { return "https://www.affiliates.example/iasbet"; } }
        public override string LoginURL { get { return @"http://www.iasbet.com"; } }
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() { new DomainInformation() { Domain = "www.iasbet.com" } };
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromOlsonName("Australia/Brisbane"); } }
        /// <summary>
        /// A new list is built on each read, so changes a caller makes to it are not kept.
        /// </summary>
        public override List<SportEnum> SupportedSports { get { return new List<SportEnum> { SportEnum.FootballAmerican, SportEnum.Rugby, SportEnum.Baseball, SportEnum.Basketball, SportEnum.Soccer, SportEnum.Hockey, SportEnum.RugbyLeague, SportEnum.Cricket, SportEnum.Tennis }; } }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Sports outside these cases, such as Boxing, fall to the default and get the literal
            // "Unknown".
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
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Soccer:
                    // Only the exact, case-sensitive string "Threeway" gives regular time; any
                    // other odds type, including null, counts overtime.
                    return oddsType == "Threeway" ? GameLengthRuleEnum.RegularTime.ToString() : GameLengthRuleEnum.OvertimeIncluded.ToString();
                default:
                    return "Unknown";
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.SuspendNextPeriodIfPossible.ToString();
                case SportEnum.Baseball:
                    // info must not be null here, since Contains is called on it directly; for
                    // example, an info text holding "Korean" selects the completed-ends rule.
                    return (info.Contains("Japanese") || info.Contains("Korean") || info.Contains("Australian") || info.Contains("NCAA College World Series")) ? BaseballRuleEnum.DetermineBasedOnResultOfCompletedEnds.ToString() : BaseballRuleEnum.ProcessRegularTimeAfterSomeEnds.ToString();
            }
            // Every sport other than tennis and baseball has no interruption rule, shown by null.
            return null;
        }
    }
}
