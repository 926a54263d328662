/*
 * Supplies one bookmaker's fixed settings to the framework through BookmakerBase overrides:
 * identity, a display name from the enum, URLs, one known domain, a Brisbane time zone and nine
 * supported sports. The rule methods map a sport, an odds type and info text to rule names: game
 * length looks at oddsType for the overtime sports and hockey, and the interruption rule reads
 * info only for Baseball. Tennis here gets a player-retirement rule rather than the one-hour
 * suspension rule.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    /// <summary>
    /// Bookmaker class for SportsbetAU
    /// </summary>
    public class SportsbetAU : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.SportsbetAU; }
        }

        public override string DisplayName
        {
            get { return NameEnum.ToString(); }
        }
        public override string AffiliateURL
        {
            get { return "http://valnolor.com/sportsbetau"; }
        }

        public override string LoginURL
        {
            get{ return "http://www.sportsbet.com.au"; }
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
                // Looked up by Olson name on every read.
                return OlsonTimeZone.GetInstanceFromOlsonName("Australia/Brisbane");
            }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // A new list on each call, so callers may change it freely.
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

        /// <summary>
        /// info is never read in this method.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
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
                // These three sports include overtime unless OddsType.HasThreeOutcomes reports
                // three outcomes for oddsType.
                case SportEnum.AmericanFootball:
                    {
                        //Three outcomes option does not count overtime
                        if (OddsType.HasThreeOutcomes(oddsType))
                            return "RegularTime";
                        else
                            return "OvertimeIncluded";
                    }
                case SportEnum.Hockey:
                    // Hockey instead compares oddsType exactly and case-sensitively with
                    // "Threeway", so any other string gives OvertimeIncluded even if
                    // HasThreeOutcomes would accept it.
                    return oddsType == "Threeway" ? "RegularTime" : "OvertimeIncluded";

                default:
                    return "Unknown";
            }

        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    // Tennis uses MatchPlayerRetires here regardless of oddsType and info.
                    return TennisRuleEnum.MatchPlayerRetires.ToString();
                case SportEnum.Baseball:
                    {
                        // Case-sensitive test on raw info, which must not be null: "NCAA College
                        // World Series Final" yields MatchVoidIfNotStarted, while text with none
                        // of the four phrases keeps the listed-pitcher rule.
                        if (info.Contains("Japanese") || info.Contains("Korean") || info.Contains("Australian") || info.Contains("NCAA College World Series"))

                            return BaseballRuleEnum.MatchVoidIfNotStarted.ToString();

                        //Otherwise, match continue when no listed pitchers
                        return BaseballRuleEnum.MatchStandsListedPitcher.ToString();
                    }
            }
            // Every other sport gets null.
            return null;
        }
                    
      

        /// <summary>
        /// KnownDomains returns this list itself, so edits by a caller stay in this object.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
           new DomainInformation{Domain = "www.sportsbet.com.au"}
        };

    }
}
