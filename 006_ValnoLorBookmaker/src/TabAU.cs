/*
 * Describes one bookmaker to BookmakerBase with identity, addresses, a UTC time zone and ten
 * supported sports including Boxing. Game length is read only from the info text, not the sport or
 * odds type. Interruption rules are fixed per sport: tennis and baseball each get one rule, every
 * other sport gets null.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;
namespace ValnoLor.Bookmaker
{
    public class TabAU : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.TabAU; } }
        public override string DisplayName { get { return BookmakerEnum.TabAU.ToString(); } }
		public override string AffiliateURL { get { return "https://www.affiliates.example/tabau"; } }
		public override string LoginURL { get { return @"http://tab.mobi/tabmobi/nsw/home/login";} }
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() { new DomainInformation() { Domain = "www.tab.com.au" } };
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromOlsonName("UTC"); } }
        public override List<SportEnum> SupportedSports { get { return new List<SportEnum> { SportEnum.FootballAmerican, SportEnum.Baseball, SportEnum.Basketball, SportEnum.Soccer, SportEnum.Cricket, SportEnum.Tennis, SportEnum.Rugby, SportEnum.Hockey, SportEnum.RugbyLeague, SportEnum.Boxing }; } }

        /// <summary>
        /// sport and oddsType are not used; the decision rests only on info.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // The test is null-safe and ignores case, so info "Total Points (Includes Overtime)"
            // gives OvertimeIncluded, while null or text without the phrase falls through to
            // regular time.
            if (info != null && info.ToLower().Contains("includes overtime"))
                return GameLengthRuleEnum.OvertimeIncluded.ToString();
            return GameLengthRuleEnum.RegularTime.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.SuspendNextPeriodIfPossible.ToString();
                case SportEnum.Baseball:
                    // Baseball always uses the completed-ends rule here, with no check of the
                    // league named in info.
                    return BaseballRuleEnum.DetermineBasedOnResultOfCompletedEnds.ToString();
            }
            // Every other sport has no interruption rule, shown by null.
            return null;
        }
    }
}
