/*
 * Describes one bookmaker to the framework by overriding BookmakerBase members with fixed values:
 * its identity, link, one known domain, cookie string, time zone and supported sports. The two
 * rule methods map a sport to the name of a GameLengthRuleEnum, TennisRuleEnum or BaseballRuleEnum
 * member and return it as a string.
 */
using System;
using System.Collections.Generic;

using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Odds;
using ValnoLor.Common.Sports;
using ValnoLor.Logging;

using TZ4Net;
using ValnoLor.Bookmaker.Base;

namespace ValnoLor.Bookmaker
{
    public class Bet24 : BookmakerBase
    {
        /// <summary>
        /// The same list instance is returned by every KnownDomains read, so a caller that changes
        /// it changes it for all later readers of this object.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() {
            new DomainInformation(){ Domain = "www.bet24.com"},
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Bet24; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/bet24"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override string Cookies
        {
            get { return "lang=en;"; }
        }

        public override OlsonTimeZone TimeZone
        {
            // Resolved by Olson name on each read rather than held in a field.
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/Malta"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // A new list is built on every read, so a caller can change it without affecting
                // later reads.
                return new List<SportEnum>() { SportEnum.Golf, SportEnum.Tennis, SportEnum.Boxing, SportEnum.Cricket, SportEnum.Football, SportEnum.Darts, SportEnum.MartialArts, SportEnum.Volleyball, SportEnum.Baseball };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Only Boxing and Cricket count overtime; oddsType and description are never read
            // here.
            switch (sport)
            {
                case SportEnum.Boxing:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Cricket:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Football:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Tennis:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Golf:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
            }

            // Reached for Darts, MartialArts, Volleyball and any other sport outside the switch.
            return GameLengthRuleEnum.RegularTime.ToString();
        }
       
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.TeamWithMostSetsWin.ToString();
                case SportEnum.Baseball:
                    // A null info gives NineInnings; any non-null info gives FiveInnings.
                    if (info == null) return BaseballRuleEnum.NineInnings.ToString();
                    return BaseballRuleEnum.FiveInnings.ToString();
            }
            // Sports other than Tennis and Baseball get no interruption rule.
            return null;
        }
    }
}
