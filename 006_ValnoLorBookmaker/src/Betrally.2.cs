/*
 * Describes a bookmaker marked as a clone of another, so besides its own settings and rule lookups
 * it can copy odds rows under its own name. CloneOdds takes an odds row and its match, skips
 * snooker matches, and returns a new row whose Bookmaker field is this bookmaker's name. The rule
 * lookups first look for fixed phrases in the info text and otherwise use a per-sport table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.Bookmaker
{
    public class Betrally : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                                                                     {
                                                                         new DomainInformation
                                                                             {Domain = "www.betrally.com"}
                                                                     };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Betrally; }
        }

        public override BookmakerEnum CloneOf
        {
            get { return BookmakerEnum.BetOnline; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.example/betrally"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override TZ4Net.OlsonTimeZone TimeZone
        {
            get { return TZ4Net.OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get { return new List<SportEnum> { SportEnum.Tennis, SportEnum.Football, SportEnum.Basketball, SportEnum.Volleyball, SportEnum.Hockey, SportEnum.Baseball, SportEnum.TableTennis, SportEnum.Handball }; }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // These phrase tests are case-sensitive on the raw info, unlike the hockey and
            // baseball tests below, so "Regular Time" does not match. Info must be non-null.
            if (info.Contains("regular time")) return GameLengthRuleEnum.RegularTime;
            // Checked after the regular-time phrase, so a text containing both phrases yields
            // RegularTime.
            if (info.Contains("overtime included")) return GameLengthRuleEnum.OvertimeIncluded;

            switch (sport)
            {
                case SportEnum.Tennis:
                    return GameLengthRuleEnum.RegularTime;

                case SportEnum.Football:
                    return GameLengthRuleEnum.RegularTime;

                case SportEnum.Volleyball:
                    return GameLengthRuleEnum.OvertimeIncluded;

                case SportEnum.TableTennis:
                    return GameLengthRuleEnum.RegularTime;

                // Golf is mapped here even though it is not in SupportedSports.
                case SportEnum.Golf:
                    return GameLengthRuleEnum.OvertimeIncluded;

                case SportEnum.Hockey:
                    // The info is lowercased, so "NHL" in any case gives OvertimeIncluded; all
                    // other hockey is RegularTime.
                    if (info.ToLower().Contains("nhl"))
                    {
                        return GameLengthRuleEnum.OvertimeIncluded;
                    }
                    return GameLengthRuleEnum.RegularTime;

                case SportEnum.Baseball:
                    return GameLengthRuleEnum.OvertimeIncluded;

                case SportEnum.Basketball:
                    return GameLengthRuleEnum.OvertimeIncluded;

                case SportEnum.Handball:
                    return GameLengthRuleEnum.RegularTime;
            }

            return GameLengthRuleEnum.Unknown;
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.InterruptionRule.ToString();
                case SportEnum.Baseball:
                    // Baseball needs non-null info. "mlb" in any case selects the interruption
                    // rule; everything else gets the starting-pitchers rule.
                    if (info.ToLower().Contains("mlb")) // mlb
                        return BaseballRuleEnum.InterruptionRule.ToString();
                    return BaseballRuleEnum.StartPitchersRule.ToString();
            }

            return null;
        }

        public override OddsEntityLight CloneOdds(OddsEntityLight odd, MatchEntityLight match)
        {
            // The sport is matched exactly against the enum name, and snooker matches get null
            // instead of a new row.
            if (match.Sport == SportEnum.Snooker.ToString()) return null;  
 
            // Builds a new row from the given one through its constructor, then sets Bookmaker to
            // this bookmaker's name.
            return new OddsEntityLight(odd)
                       {
                           Bookmaker = NameEnum.ToString()
                       };
        }
    }
}
