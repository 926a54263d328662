/*
 * Describes one bookmaker through fixed BookmakerBase overrides: identity, link, four known
 * domains, time zone and nine supported sports. GetGameLengthRule lowercases the description and
 * chooses a rule per sport from the description text, the number of outcomes or the odds type.
 * GetGameInterruptionRule reads info without lowercasing it, so its Baseball check is
 * case-sensitive.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Odds;
using ValnoLor.Common.Sports;
using ValnoLor.Logging;

using TZ4Net;
using ValnoLor.Bookmaker.Base;

namespace ValnoLor.Bookmaker
{
    public class BetClic : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() {
            new DomainInformation(){ Domain = "www.betclic.com"},
            new DomainInformation(){ Domain = "www.betclic.it"},
            new DomainInformation(){ Domain = "pt.betclic.biz"},
            new DomainInformation(){ Domain = "hu.betclic.org"},
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.BetClic; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/betclic"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>() { SportEnum.Boxing, SportEnum.Volleyball, SportEnum.Baseball, SportEnum.Cricket, SportEnum.Football, SportEnum.Darts, SportEnum.MartialArts, SportEnum.Golf, SportEnum.Tennis };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // The text checks below depend on this lowercasing; a null description throws here for
            // every sport.
            description = description.ToLower();

            switch (sport)
            {
                case SportEnum.Golf:
                    // Either spelling selects Half1; for example "Half-Time Result" becomes
                    // "half-time result" and matches.
                    if (description.Contains("half-time") || description.Contains("half time")) return GameLengthRuleEnum.Half1.ToString();
                    return GameLengthRuleEnum.RegularTime.ToString();
                // These five sports share one branch and ignore both oddsType and description.
                case SportEnum.Tennis:
                case SportEnum.MartialArts:
                case SportEnum.Darts:
                case SportEnum.Volleyball:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Boxing:
                    if (OddsType.HasThreeOutcomes(oddsType)) return GameLengthRuleEnum.RegularTime.ToString();
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Cricket:
                    if (OddsType.HasThreeOutcomes(oddsType)) return GameLengthRuleEnum.RegularTime.ToString();
                    // After three-outcome markets are excluded, Win, AsianHandicap and OverUnder
                    // include overtime and any other odds type is regular time.
                    if (oddsType == OddsTypeEnum.Win || oddsType == OddsTypeEnum.AsianHandicap || oddsType == OddsTypeEnum.OverUnder)
                    {
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    }
                    else
                    {
                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
                case SportEnum.Football:
                    // Football ignores the description: only Win includes overtime.
                    if (oddsType == OddsTypeEnum.Win) return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    return GameLengthRuleEnum.RegularTime.ToString();
            }

            // Every sport in SupportedSports has a case, so only unsupported sports reach
            // "Unknown".
            return "Unknown";
        }


        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis) return TennisRuleEnum.TeamWithMostSetsWin.ToString();
            else if (sport == SportEnum.Baseball)
            {
                // Unlike the length rule, this match is case-sensitive and needs the exact
                // capitalisation "Major League"; a null info throws for Baseball.
                if (info.Contains("Major League")) return BaseballRuleEnum.FiveInnings.ToString();
                else return BaseballRuleEnum.NineInnings.ToString();
            }
            else return null;
        }
    }
}
