/*
 * Describes one bookmaker that covers four sports, runs on New York time and has one domain. Its
 * rule methods decide mainly by sport: overtime for basketball, American football and hockey, and
 * regular time for tennis, soccer and baseball. The baseball league rule depends only on whether
 * info is empty.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class BetJamaica : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation {Domain = "www.betjm.com"}
            };

        public override Common.Constants.BookmakerEnum NameEnum
        {
            get {
                return Common.Constants.BookmakerEnum.BetJamaica;
            }
        }

        public override string AffiliateURL
        {
            get
            {
                return "https://www.valnolor.com/betjamaica";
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
                return OlsonTimeZone.GetInstanceFromOlsonName("America/New_York");
            }
        }

        /// <summary>
        /// A new four-sport list is built on every read. Tennis and soccer are not in it, although
        /// GetGameLengthRule maps them.
        /// </summary>
        public override List<Common.Constants.SportEnum> SupportedSports
        {
            get
            {
                return new List<Common.Constants.SportEnum>
                    {
                        Common.Constants.SportEnum.AmericanFootball,
                        Common.Constants.SportEnum.Baseball,
                        Common.Constants.SportEnum.Basketball,
                        Common.Constants.SportEnum.Hockey
                    };
            }
        }
 
        /// <summary>
        /// oddsType and info are ignored, so a Win hockey market and a three-outcome hockey market
        /// both get HockeyRuleEnum.OvertimeIncluded.
        /// </summary>
        public override string GetGameLengthRule(Common.Constants.SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case Common.Constants.SportEnum.Basketball:
                case Common.Constants.SportEnum.AmericanFootball:
                case Common.Constants.SportEnum.Hockey:
                    return Common.Constants.HockeyRuleEnum.OvertimeIncluded.ToString();
                case Common.Constants.SportEnum.Tennis:
                case Common.Constants.SportEnum.Soccer:
                case Common.Constants.SportEnum.Baseball:
                    return Common.Constants.BaseballRuleEnum.RegularTime.ToString();
                default:
                    return Common.Constants.Rule.Unknown;
            }
        }

        /// <summary>
        /// Tennis maps to MatchCompleted. Baseball uses only whether info is null or empty, so any
        /// non-empty text, whatever it says, selects MajorLeague.
        /// </summary>
        public override string GetGameInterruptionRule(Common.Constants.SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case Common.Constants.SportEnum.Tennis:
                    return Common.Constants.TennisRuleEnum.MatchCompleted.ToString();
                case Common.Constants.SportEnum.Baseball:
                    if (string.IsNullOrEmpty(info)) return Common.Constants.BaseballRuleEnum.OtherLeagues.ToString();
                    return Common.Constants.BaseballRuleEnum.MajorLeague.ToString();
                default:
                    return null;
            }
        }
    }
}
