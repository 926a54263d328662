/*
 * Gives the framework one bookmaker's fixed settings through BookmakerBase overrides: identity,
 * URLs, two known domains, a UTC time zone and nine supported sports. GetGameLengthRule first
 * reads phrases in the lowercased info text and falls back to a per-sport default only when none
 * match. GetGameInterruptionRule returns a rule for Tennis and Baseball only, choosing the
 * baseball rule from info. The second known domain carries its own login page and is marked
 * NotSupported for SupportedToStep.
 */
using System.Collections.Generic;
using System.Diagnostics;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    /// <summary>
    /// Bookmaker class for Luxbet
    /// </summary>
    public class Luxbet : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Luxbet; }
        }

        public override string DisplayName
        {
            get { return NameEnum.ToString(); }
        }
        public override string AffiliateURL
        {
            get { return "http://valnolor.com/luxbet"; }
        }

        public override string LoginURL
        {
            // Same address as the LoginUrl on the first entry in _knownDomains.
            get { return "https://www.luxbet.mobi/login"; }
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
                // Uses UTC rather than a regional zone, resolved by name on each read.
                return OlsonTimeZone.GetInstanceFromOlsonName("UTC");
            }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum> { 
                    SportEnum.AmericanFootball, 
                    SportEnum.Football, 
                    SportEnum.Baseball, 
                    SportEnum.Basketball, 
                    SportEnum.AustralianRules,
                    SportEnum.Rugby,
                    SportEnum.VolleyBall,
                    SportEnum.Tennis,
                    SportEnum.TableTennis
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // info must not be null; ToLower uses the current culture, unlike ToLowerInvariant.
            info = info.ToLower();

            // Debug.WriteLine calls are compiled only into builds that define the DEBUG symbol.
            Debug.WriteLine(info);

            // Regular-time phrases are tested before overtime phrases, so info such as "regular
            // time only, overtime included in totals" yields RegularTime.
            if (info.Contains("overtime excluded") || info.Contains("regular time"))
                return "RegularTime";

            else if (info.Contains("overtime included")
                || info.Contains("includes extra time")
                || info.Contains("overtime and shootout included")
                || info.Contains("including overtime"))
                return "OvertimeIncluded";

            else
                switch (sport)
                {
                    // Reached only when no phrase matched; for example Tennis with info "match
                    // winner" yields RegularTime.
                    case SportEnum.Tennis:                        
                    case SportEnum.Football:
                    case SportEnum.VolleyBall:
                    case SportEnum.AustralianRules:
                    case SportEnum.Rugby:
                    case SportEnum.Baseball:
                        return "RegularTime";
                    // Hockey is mapped here though it is not in SupportedSports; three-outcome
                    // odds exclude overtime and all others include it.
                    case SportEnum.Hockey:
                        //Three outcomes option does not count overtime
                        if (OddsType.HasThreeOutcomes(oddsType))
                            return "RegularTime";
                        else
                            return "OvertimeIncluded";
                        
                    case SportEnum.AmericanFootball:
                    case SportEnum.Basketball:
                        return "OvertimeIncluded";
                    // Sports without a case, TableTennis among them, give "Unknown".
                    default:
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
                        // Tests the caller's info as passed, not a lowercased copy, so the match
                        // is case-sensitive: "listed pitchers" gives MatchStandsListedPitcher,
                        // while "Listed pitchers" or text without the word gives
                        // MatchVoidIfNotStarted.
                        if (info.Contains("listed"))
                            return BaseballRuleEnum.MatchStandsListedPitcher.ToString();

                        return BaseballRuleEnum.MatchVoidIfNotStarted.ToString();
                    }
            }
            // Every other sport returns null.
            return null;
        }
                    
      

        /// <summary>
        /// The second entry has its own LoginUrl and SupportedToStep set to NotSupported; the first
        /// sets only Domain and LoginUrl, leaving SupportedToStep at the DomainInformation default.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
           new DomainInformation{Domain = "www.luxbet.com", LoginUrl = "https://www.luxbet.mobi/login"},
           new DomainInformation{Domain = "www.luxbet.co.uk", LoginUrl="https://www.luxbet.co.uk/login", SupportedToStep = AutoSurfType.NotSupported }
        };

    }
}
