/*
 * Describes one bookmaker with five host names, UTC time, nine supported sports and the rule names
 * its markets map to. The game-length rule works from the sport, the odds type and, for soccer,
 * the lower-cased description. The interruption rule depends on the sport and, for baseball, on a
 * case-sensitive search of info.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class BetClic : BookmakerBase
    {
        /// <summary>
        /// No login URLs are set; KnownDomains returns this same instance on each read.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.betclic.com"},
            new DomainInformation {Domain = "www.betclic.it"},
            new DomainInformation {Domain = "pt.betclic.biz"},
            new DomainInformation {Domain = "hu.betclic.org"},
            new DomainInformation {Domain = "www.betclic.fr"}
        };


        public override Common.Constants.BookmakerEnum NameEnum
        {
            get { return Common.Constants.BookmakerEnum.BetClic; }
        }

        public override string AffiliateURL
        {
            get
            {
                return "https://www.valnolor.com/betclic";
            }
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
                return OlsonTimeZone.GetInstanceFromAbbreviation("UTC");
            }
        }

        public override List<Common.Constants.SportEnum> SupportedSports
        {
            get
            {
                return new List<Common.Constants.SportEnum>
                {
                    Common.Constants.SportEnum.AmericanFootball,
                    Common.Constants.SportEnum.Handball,
                    Common.Constants.SportEnum.Baseball,
                    Common.Constants.SportEnum.Basketball,
                    Common.Constants.SportEnum.Hockey,
                    Common.Constants.SportEnum.Boxing,
                    Common.Constants.SportEnum.Volleyball,
                    Common.Constants.SportEnum.Soccer,
                    Common.Constants.SportEnum.Tennis
                };
            }
        }

        public override string GetGameLengthRule(Common.Constants.SportEnum sport, string oddsType, string description)
        {
            // Lower-cased with the current culture before any branch, so a null description throws
            // even for sports that never read it.
            description = description.ToLower();
            switch (sport)
            {
                case Common.Constants.SportEnum.Tennis:
                    return Common.Constants.TennisRuleEnum.RegularTime.ToString();
                // Volleyball, handball, boxing and baseball share tennis's RegularTime name and
                // ignore the odds type.
                case Common.Constants.SportEnum.Volleyball:
                case Common.Constants.SportEnum.Handball:
                case Common.Constants.SportEnum.Boxing:
                case Common.Constants.SportEnum.Baseball:
                    return Common.Constants.TennisRuleEnum.RegularTime.ToString();
                case Common.Constants.SportEnum.Soccer:
                    // Either spelling of half time switches to the first-half rule; "Half-Time
                    // Result" lower-cases to a match.
                    if (description.Contains("half-time") || description.Contains("half time"))
                        return Common.Constants.HockeyRuleEnum.Half1.ToString();
                    return Common.Constants.HockeyRuleEnum.RegularTime.ToString();
                case Common.Constants.SportEnum.AmericanFootball:
                    if (ValnoLor.Common.Constants.OddsType.HasThreeOutcomes(oddsType))
                        return Common.Constants.SoccerRuleEnum.RegularTime.ToString();
                    return Common.Constants.SoccerRuleEnum.OvertimeIncluded.ToString();
                case Common.Constants.SportEnum.Basketball:
                    // Three-outcome types are tested first and return RegularTime. Otherwise Win,
                    // AsianHandicap and OverUnder include overtime, and every other type gets
                    // RegularTime.
                    if (ValnoLor.Common.Constants.OddsType.HasThreeOutcomes(oddsType))
                        return Common.Constants.BasketballRuleEnum.RegularTime.ToString();
                    if (oddsType == ValnoLor.Common.Constants.OddsType.Win || oddsType == ValnoLor.Common.Constants.OddsType.AsianHandicap || oddsType == ValnoLor.Common.Constants.OddsType.OverUnder)
                        return Common.Constants.BasketballRuleEnum.OvertimeIncluded.ToString();
                    return Common.Constants.BasketballRuleEnum.RegularTime.ToString();
                case Common.Constants.SportEnum.Hockey:
                    // Only the Win odds type includes overtime; the strings are compared by value.
                    return oddsType == ValnoLor.Common.Constants.OddsType.Win
                               ? Common.Constants.BasketballRuleEnum.OvertimeIncluded.ToString()
                               : Common.Constants.BasketballRuleEnum.RegularTime.ToString();
                default:
                    // Sports with no case, such as cricket, get Rule.Unknown.
                    return Common.Constants.Rule.Unknown;
            }
        }

        /// <summary>
        /// info is read only for baseball, and that test is case-sensitive: "Major League" must
        /// appear with exactly this capitalisation to give MajorLeague, or the result is
        /// OtherLeagues. A null info throws there.
        /// </summary>
        public override string GetGameInterruptionRule(Common.Constants.SportEnum sport, string oddsType, string info)
        {
            if (sport == Common.Constants.SportEnum.Tennis)
                return Common.Constants.TennisRuleEnum.OneSetCompleted.ToString();
            if (sport == Common.Constants.SportEnum.Baseball)
            {
                if (info.Contains("Major League"))
                    return Common.Constants.BaseballRuleEnum.MajorLeague.ToString();
                return Common.Constants.BaseballRuleEnum.OtherLeagues.ToString();
            }
            return null;
        }
    }
}
