/*
 * Holds fixed settings for one bookmaker: its single host, affiliate link, CET time zone and sport
 * list. It also decides which game-length and interruption rule applies to a market. Most sports
 * map straight to a rule. Hockey alone is settled by phrases in the lowered event name and by the
 * odds type.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class TheGreek : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation> { 
            new DomainInformation{ Domain = "thegreek.com" }
         };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.TheGreek; }
        }

        public override string AffiliateURL
        {
            get { return "http://www.thegreek.com/dw/sportsbook.asp?ap=YOUR_AFFILIATE_ID"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            // Looked up by time-zone abbreviation rather than by Olson region name.
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("CET"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get { return new List<SportEnum> { SportEnum.Tennis, SportEnum.Soccer, SportEnum.Hockey, SportEnum.Volleyball, SportEnum.Baseball, SportEnum.Handball, SportEnum.Football, SportEnum.Basketball }; }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
        {
            // Lowered so the hockey phrase checks ignore case; a null eventName throws here even
            // for sports that never read it.
            eventName = eventName.ToLower();

            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Basketball:
                case SportEnum.Football:
                // AmericanFootball has a case here although SupportedSports does not list it.
                case SportEnum.AmericanFootball:
                case SportEnum.Baseball:
                    return GameLengthEnum.RegularTime.ToString();
                case SportEnum.Handball:
                    return GameLengthEnum.OvertimeIncluded.ToString();
                case SportEnum.Hockey:
                    // Checks run in order, so "includes overtime" wins over "regulation time" when
                    // both appear. A market whose oddsType equals OddsType.Threeway, with neither
                    // phrase, gives RegularTime; the comparison is exact, since oddsType is not
                    // lowered. Every other hockey market ends as OvertimeIncluded.
                    if (eventName.Contains("includes overtime"))
                        return GameLengthEnum.OvertimeIncluded.ToString();
                    else if (eventName.Contains("regulation time"))
                        return GameLengthEnum.RegularTime.ToString();
                    else if (oddsType == OddsType.Threeway)
                        return GameLengthEnum.RegularTime.ToString();
                    else if (eventName.Contains("nhl") || eventName.Contains("ahl"))
                        return GameLengthEnum.OvertimeIncluded.ToString();
                    else
                        return GameLengthEnum.OvertimeIncluded.ToString();
                case SportEnum.Volleyball:
                    return GameLengthEnum.OvertimeIncluded.ToString();
                default:
                    return GameLengthEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Last15Mins.ToString();
            else if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.AllBetsOnStartingPitcher.ToString();
            else
                return null;
        }
    }
}
