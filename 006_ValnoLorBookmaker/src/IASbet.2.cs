/*
 * Supplies one bookmaker's fixed settings to the framework by overriding BookmakerBase: enum
 * identity, a display name taken from the enum, URLs, one known domain, a Brisbane time zone and
 * nine supported sports. GetGameLengthRule maps a sport to a rule name from the sport alone,
 * except hockey, which also looks at oddsType. GetGameInterruptionRule returns a rule only for
 * Tennis and Baseball, reading info for Baseball.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    /// <summary>
    /// Bookmaker class for IASbet
    /// </summary>
    public class IASbet : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.IASbet; }
        }

        public override string DisplayName
        {
            // Uses the enum member's name as display text, so renaming that enum member changes
            // the shown name.
            get { return NameEnum.ToString(); }
        }
        public override string AffiliateURL
        {
            get { return "http://valnolor.com/iasbet"; }
        }

        public override string LoginURL
        {
            get{ return "http://www.iasbet.com"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get
            {
                return _knownDomains;
            }
        }

        public override OlsonTimeZone TimeZone
        {
            get
            {
                // Resolved by Olson name on each read, not cached.
                return OlsonTimeZone.GetInstanceFromOlsonName("Australia/Brisbane");
            }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // A new list on each read; it includes AustralianRules and Rugby, which
                // GetGameLengthRule also maps.
                return new List<SportEnum> { 
                    SportEnum.AmericanFootball, 
                    SportEnum.Football, 
                    SportEnum.Baseball, 
                    SportEnum.Basketball, 
                    SportEnum.Hockey,
                    SportEnum.AustralianRules,
                    SportEnum.Rugby,
                    SportEnum.VolleyBall,
                    SportEnum.Tennis
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // info is not read in this method, so a null info is harmless here.
            switch (sport)
            {
                case SportEnum.Football:
                case SportEnum.Tennis:
                case SportEnum.VolleyBall:
                case SportEnum.Rugby:
                case SportEnum.Baseball:                
                    return "RegularTime";
                    
                case SportEnum.AustralianRules:
                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
                    return "OvertimeIncluded";

                case SportEnum.Hockey:
                    // Exact, case-sensitive comparison: oddsType "Threeway" gives RegularTime,
                    // while "threeway" or any other value, including null, gives OvertimeIncluded.
                    return oddsType == "Threeway" ? "RegularTime" : "OvertimeIncluded";

                default:
                    // Sports without a case get the string "Unknown".
                    return "Unknown";
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.MatchAbandonedIfCantContinue1HourSuspension.ToString();
                case SportEnum.Baseball:
                    {
                        // Matching is case-sensitive on the raw info, which must not be null here;
                        // for example "Korean League" yields MatchVoidIfNotStarted, while "korean
                        // league" falls through to the listed-pitcher rule.
                        if (info.Contains("Japanese") || info.Contains("Korean") || info.Contains("Australian") || info.Contains("NCAA College World Series"))

                            return BaseballRuleEnum.MatchVoidIfNotStarted.ToString();

                        //Otherwise, match continue when no listed pitchers
                        return BaseballRuleEnum.MatchStandsListedPitcher.ToString();
                    }
            }
            // Sports other than Tennis and Baseball have no interruption rule and get null.
            return null;
        }
                    
      

        /// <summary>
        /// Returned as-is by KnownDomains, so all callers share this one list.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
           new DomainInformation{Domain = "www.iasbet.com"}
        };

    }
}
