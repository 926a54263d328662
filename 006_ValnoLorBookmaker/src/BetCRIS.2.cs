/*
 * Describes one bookmaker to the shared bookmaker framework by overriding BookmakerBase members
 * with fixed values: its enum identity, the bookmaker it is marked as a clone of, URLs, known
 * domains, time zone and supported sports. The three rule methods turn a sport, an odds type
 * string and free-text info into a rule name, or null where no rule is set. CloneOdds copies an
 * odds entry under this bookmaker's name.
 */
using System;
using ValnoLor.Common;
using System.Collections.Generic;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.LightWeightEntityClasses.Collections;
using ValnoLor.LightWeightModel.LightWeightEntityClasses.HelperClasses;
using ValnoLor.Logging;
using TZ4Net;


namespace ValnoLor.Bookmaker
{
    /// <summary>
    /// Bookmaker class for BetCRIS
    /// </summary>
    public class BetCRIS : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.BetCRIS; }
        }

        /// <summary>
        /// Reports Sportsbook as the bookmaker this one is a clone of; the other classes here do
        /// not override this member.
        /// </summary>
        public override BookmakerEnum CloneOf
        {
            get { return BookmakerEnum.Sportsbook; }
        }

        public override string DisplayName
        {
            get { return "BetCRIS"; }
        }

        public override string LoginURL
        {
            get { return "http://www.betcris.com/?lang=en"; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/betcris"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            // Returns the same list instance on every call, so changes a caller makes to it
            // persist in this object.
            get
            {
                return _knownDomains;
            }
        }

        public override OlsonTimeZone TimeZone
        {
            get
            {
                // A new time zone object is looked up from the Olson name on each read; nothing is
                // cached.
                return OlsonTimeZone.GetInstanceFromOlsonName("America/Los_Angeles");
            }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // Builds a fresh list per call, so a caller that edits the result changes nothing
                // here.
                return new List<SportEnum> { 
                    SportEnum.AmericanFootball, 
                    SportEnum.Baseball, 
                    SportEnum.Basketball, 
                    SportEnum.Hockey, 
                    SportEnum.VolleyBall, 
                    SportEnum.Tennis 
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // info must not be null, because it is lowercased before any test; lowering lets the
            // hockey check find its marker whatever the case of the source text.
            info = info.ToLowerInvariant();

            switch (sport)
            {
                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
                    return "OvertimeIncluded";
                case SportEnum.Hockey:
                    {
                        //Three outcomes option does not count overtime
                        if (OddsType.HasThreeOutcomes(oddsType))
                            return "RegularTime";

                        // For two-outcome hockey odds the info text decides: for example "NHL
                        // Playoffs" becomes "nhl playoffs", contains "nhl" and yields
                        // OvertimeIncluded, while any other text falls through to RegularTime.
                        if (info.Contains("nhl"))
                            return "OvertimeIncluded";

                          return "RegularTime";
                    }
                case SportEnum.Tennis:                    
                case SportEnum.Baseball:
                case SportEnum.VolleyBall:
                    return "RegularTime";
                // Sports outside the listed cases, such as Football, get the string "Unknown"
                // rather than null.
                default:
                    return "Unknown";
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            info = info.ToLowerInvariant();

            // Only Tennis and Baseball get an interruption rule, each fixed regardless of oddsType
            // and info; every other sport returns null.
            if (sport == SportEnum.Tennis)                
                return TennisRuleEnum.MatchAbandonedIfCantContinue1HourSuspension.ToString();
            else if (sport == SportEnum.Baseball)
            {
                    return BaseballRuleEnum.MatchStandsListedPitcher.ToString();
            }

            return null;
        }

        /// <summary>
        /// No count rule is set for any sport, so callers always receive null.
        /// </summary>
        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            //Sets/Innings
            return null;
        }

        /// <summary>
        /// Returns a new OddsEntityLight built from odd, with Bookmaker set to this class's enum
        /// name through NameEnum.ToString(); match is not read.
        /// </summary>
        public override OddsEntityLight CloneOdds(OddsEntityLight odd, MatchEntityLight match)
        {
            //We need a new odds object, as we will be using it with another bookmaker
            return new OddsEntityLight(odd) { Bookmaker = NameEnum.ToString() };
        }

        /// <summary>
        /// A single known domain with only Domain set; KnownDomains hands out this list itself.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
           new DomainInformation{Domain = "www.betcris.com"}
        };

    }
}
