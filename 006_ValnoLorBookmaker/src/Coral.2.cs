/*
 * Describes one bookmaker to the shared BookmakerBase logic: the domains it is known on, its
 * affiliate link, its time zone, the sports it covers and how its markets settle. Callers ask
 * GetGameLengthRule whether a market counts overtime and GetGameInterruptionRule what happens when
 * a tennis or baseball game is cut short. Both answer with enum names as strings, not enum values.
 * No member keeps state between calls, so they can be read in any order.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Coral : BookmakerBase
    {
        /// <summary>
        /// A single list per instance that KnownDomains hands out as is; readonly stops
        /// reassignment but not changes a caller makes through that reference.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>{
            new DomainInformation {Domain = "sports.coral.co.uk"}
        };

        /// <summary>
        /// Plain holder that pairs a string odds code with an integer odds type code and has no
        /// behaviour of its own.
        /// </summary>
        public class CoralAutosurfData
        {
            public string OddsCode { get; set; }
            public int OddsTypeCode { get; set; }
        }

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Coral; }
        }

        public override string AffiliateURL
        {
            get { return "http://affiliate.coral.co.uk/processing/clickthrgh.asp?btag=AFFILIATE_TAG"; }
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
                // A new list is built on every read, so a caller changing it does not affect later
                // reads.
                return new List<SportEnum>{
                    SportEnum.Tennis,
                    SportEnum.Football,
                    SportEnum.Basketball,
                    SportEnum.AmericanFootball,
                    SportEnum.HockeyIce,
                    SportEnum.Baseball,
                    SportEnum.Handball,
                    SportEnum.Volleyball,
                    SportEnum.BeachVolleyball};
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
        {
            // Three-way markets settle on regular time for every sport, and this check runs before
            // the sport is looked at.
            if (oddsType == "Threeway")
                return GameLengthRuleEnum.RegularTime.ToString();


            switch (sport)
            {
                case SportEnum.AmericanFootball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Basketball:
                    // For event names matched against "nba" or "ncaa", overtime counts in every
                    // market. For other events only "Win" includes it, so a "Handicap" market on
                    // an event such as "euroleague" returns RegularTime.
                    if (eventName.ContainsAnyCaseInsensitive("nba", "ncaa"))
                    {
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    }
                    else
                    {
                        if (oddsType == "Win")
                            return GameLengthRuleEnum.OvertimeIncluded.ToString();
                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
                case SportEnum.HockeyIce:
                    if (eventName.ContainsAnyCaseInsensitive("nhl", "ahl", "ncaa"))
                    {
                        // For matching ice hockey leagues, handicap markets get Unknown and every
                        // other market type includes overtime.
                        if (oddsType == "AsianHandicap")
                            return GameLengthRuleEnum.Unknown.ToString();
                        else
                            return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    }
                    else
                    {
                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
                case SportEnum.Tennis:
                case SportEnum.Football:
                case SportEnum.Volleyball:
                case SportEnum.Handball:
                case SportEnum.BeachVolleyball:
                case SportEnum.Baseball:
                // AustralianRulesFootball has a case here although it is not listed in
                // SupportedSports.
                case SportEnum.AustralianRulesFootball:
                    return GameLengthRuleEnum.RegularTime.ToString();
            }
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Only tennis and baseball have an interruption rule; any other sport returns null,
            // meaning no rule applies.
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.ForfeitOnRetirement.ToString();
            if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.Void.ToString();

            return null;
        }
    }
}
