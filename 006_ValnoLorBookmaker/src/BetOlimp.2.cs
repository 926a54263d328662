/*
 * Supplies one bookmaker's settings to the shared base class and decides game-length and
 * interruption rules mostly from free-text descriptions. The length rule first searches the
 * lowercased description for explicit overtime or regular-time phrases. Only when none is found
 * does it fall back to per-sport defaults, with hockey refined further by odds type and league
 * markers. Neither lookup keeps state.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class BetOlimp : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                                                                     {
                                                                         new DomainInformation
                                                                             {Domain = "www.betolimp.com"}
                                                                     };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.betolimp; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.example/betolimp"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override TZ4Net.OlsonTimeZone TimeZone
        {
            // Resolved on each access from the abbreviation "CET" rather than from an Olson name.
            get { return TZ4Net.OlsonTimeZone.GetInstanceFromAbbreviation("CET"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get { return new List<SportEnum> {SportEnum.Football}; }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Requires a non-null description. Lowercasing lets the phrase tests below match any
            // capitalisation; for example, "Total Inc OT" becomes "total inc ot" and matches "inc
            // ot".
            description = description.ToLower();
            // The phrase tests run before the sport switch, so an explicit phrase wins for every
            // sport. Overtime phrases are checked first, so a text containing both kinds gives
            // OvertimeIncluded.
            if (description.Contains("inc ot") || description.Contains("inc o/t") || description.Contains("incl. ot"))
                return GameLengthRuleEnum.OvertimeIncluded;
            else if (description.Contains("80 mins") || description.Contains("regular time"))
                return GameLengthRuleEnum.RegularTime;
            else
            {
                switch (sport)
                {
                    case SportEnum.Golf:
                        return GameLengthRuleEnum.RegularTime;

                    case SportEnum.Tennis:
                        return GameLengthRuleEnum.RegularTime;

                    case SportEnum.Football:
                        return GameLengthRuleEnum.RegularTime;

                    case SportEnum.Baseball:
                        return GameLengthRuleEnum.RegularTime;

                    case SportEnum.Basketball:
                    case SportEnum.Volleyball:
                    case SportEnum.Handball:
                    case SportEnum.TableTennis:
                        return GameLengthRuleEnum.OvertimeIncluded;

                    case SportEnum.Hockey:
                        // Three-outcome markets and texts containing "draw no bet" settle on
                        // regular time. Only after that do the league markers switch a hockey line
                        // to OvertimeIncluded; with neither, it stays RegularTime.
                        if (OddsType.HasThreeOutcomes(oddsType) || description.Contains("draw no bet"))
                        {
                            return GameLengthRuleEnum.RegularTime;
                        }
                        if (description.Contains("nhl") || description.Contains("ice hockey-us") || description.Contains("ice hockey usa"))
                        {
                            return GameLengthRuleEnum.OvertimeIncluded;
                        }
                        return GameLengthRuleEnum.RegularTime;
                }

                return GameLengthRuleEnum.Unknown;    
            }

        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
            {
                return TennisRuleEnum.InterruptionRule.ToString();
            }
            else if (sport == SportEnum.Baseball)
            {
                // Baseball requires non-null info because it is lowercased here. A "-us" substring
                // selects the interruption rule; any other text selects the starting-pitchers
                // rule.
                if (info.ToLower().Contains("-us")) // mlb
                    return BaseballRuleEnum.InterruptionRule.ToString();
                return BaseballRuleEnum.StartPitchersRule.ToString();
            }

            return null;
        }
    }
}
