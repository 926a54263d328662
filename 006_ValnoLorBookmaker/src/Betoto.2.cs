/*
 * Supplies one bookmaker's settings, including UTF-8 page encoding, and decides game-length and
 * interruption rules. The length lookup first scans the lowercased description for explicit
 * regular-time or overtime phrases. It then falls back to a per-sport table in which hockey
 * depends on the odds type. The interruption lookup ignores its text argument.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ValnoLor.Common.Constants;
using ValnoLor.Common;

namespace ValnoLor.Bookmaker
{
    public class Betoto : BookmakerBase
    {
        /// <summary>
        /// Built once per instance; KnownDomains returns this same list object on every read.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation> 
                                                            { 
                                                                new DomainInformation {Domain="www.betoto.com"}
                                                            };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Betoto; }
        }

        public override string AffiliateURL
        {
            get { return "http://adserver.itsfogo.com/click.aspx?zoneid=YOUR_ZONE_ID"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }

        }

        public override Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }


        public override TZ4Net.OlsonTimeZone TimeZone
        {
            get { return TZ4Net.OlsonTimeZone.GetInstanceFromOlsonName("Europe/Athens"); }
        }

        /// <summary>
        /// Returns a new list on each call. Every sport listed here has a case in the length
        /// switch.
        /// </summary>
        public override List<SportEnum> SupportedSports
        {
            get { return new List<SportEnum> { SportEnum.Tennis, SportEnum.Football, SportEnum.Basketball, SportEnum.Volleyball, SportEnum.Hockey, SportEnum.Handball, SportEnum.TableTennis, SportEnum.Golf, SportEnum.Baseball }; }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Requires a non-null description; the lowercased copy lets the phrases match in any
            // case.
            var desc = description.ToLower();

            // Regular time is tested first, so a text containing both "regular time" and
            // "including overtime" yields RegularTime for any sport.
            if (desc.Contains("regular time")) 
                return GameLengthRuleEnum.RegularTime;
            
            if (desc.Contains("including overtime") || desc.Contains("incl. overtime") || desc.Contains("incl.overtime")) 
                return GameLengthRuleEnum.OvertimeIncluded;
            
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Football:
                    return GameLengthRuleEnum.RegularTime;

                case SportEnum.Basketball:
                case SportEnum.Volleyball:
                    return GameLengthRuleEnum.OvertimeIncluded;

                // Only five odds types are mapped: Win and AsianHandicap give OvertimeIncluded,
                // while Threeway, OverUnder and DoubleChance give RegularTime. Any other hockey
                // odds type breaks out to Unknown.
                case SportEnum.Hockey:
                    if (oddsType == OddsType.Threeway) return GameLengthRuleEnum.RegularTime;
                    if (oddsType == OddsType.Win) return GameLengthRuleEnum.OvertimeIncluded;
                    if (oddsType == OddsType.OverUnder) return GameLengthRuleEnum.RegularTime;
                    if (oddsType == OddsType.AsianHandicap) return GameLengthRuleEnum.OvertimeIncluded;
                    if (oddsType == OddsType.DoubleChance) return GameLengthRuleEnum.RegularTime;
                    break;

                case SportEnum.Handball:
                    return GameLengthRuleEnum.OvertimeIncluded;

                case SportEnum.TableTennis:
                    return GameLengthRuleEnum.OvertimeIncluded;
                case SportEnum.Golf:
                    return GameLengthRuleEnum.OvertimeIncluded;
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime;
            }

            return GameLengthRuleEnum.Unknown;
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Tennis always gives AlwaysSettled and baseball always gives StartPitchersRule,
            // whatever the info.
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.AlwaysSettled.ToString();

            if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.StartPitchersRule.ToString();

            return null;
        }
    }
}
