/*
 * Describes one bookmaker to BookmakerBase: a single domain, a referral link, a language cookie,
 * Malta time and nine supported sports. The two rule methods turn a sport into the name of a rule
 * enum member. oddsType and description are never read, and info is read only for baseball
 * interruption, where only whether it is null matters.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using TZ4Net;


namespace ValnoLor.Bookmaker
{
    public class Bet24 : BookmakerBase
    {
        /// <summary>
        /// Built once per instance and handed out by KnownDomains as this same instance, so a
        /// caller that edits it changes what later reads of this object see.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation {Domain = "www.bet24.com"}
            };

        public override Common.Constants.BookmakerEnum NameEnum
        {
            get {
                return Common.Constants.BookmakerEnum.Bet24;
            }
        }

        public override string AffiliateURL
        {
            get
            {
                return "https://www.valnolor.com/bet24";
            }
        }

        public override List<DomainInformation> KnownDomains
        {
            get
            {
                return _knownDomains;
            }
        }

        /// <summary>
        /// Fixed cookie text holding one name=value pair that ends in a semicolon.
        /// </summary>
        public override string Cookies
        {
            get
            {
                return "lang=en;";
            }
        }

        /// <summary>
        /// Looked up by Olson name on every read rather than kept in a field.
        /// </summary>
        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromOlsonName("Europe/Malta");
            }
        }

        /// <summary>
        /// A new list is built on each read, so changes a caller makes to it do not carry over to
        /// the next read.
        /// </summary>
        public override List<Common.Constants.SportEnum> SupportedSports
        {
            get
            {
                return new List<Common.Constants.SportEnum>
                {
                    Common.Constants.SportEnum.Soccer,
                    Common.Constants.SportEnum.Tennis,
                    Common.Constants.SportEnum.AmericanFootball,
                    Common.Constants.SportEnum.Basketball,
                    Common.Constants.SportEnum.Hockey,
                    Common.Constants.SportEnum.Boxing,
                    Common.Constants.SportEnum.Volleyball,
                    Common.Constants.SportEnum.Handball,
                    Common.Constants.SportEnum.Baseball
                };
            }
        }

        /// <summary>
        /// Chooses by sport alone and mixes members of several rule enums: American football gets
        /// HockeyRuleEnum.OvertimeIncluded, while hockey and every unlisted sport get
        /// BasketballRuleEnum.RegularTime. Only the member name from ToString reaches the caller,
        /// so Basketball yields "OvertimeIncluded".
        /// </summary>
        public override string GetGameLengthRule(Common.Constants.SportEnum sport, string oddsType, string description)
        {
            switch (sport)
            {
                case Common.Constants.SportEnum.Tennis:
                    return Common.Constants.TennisRuleEnum.RegularTime.ToString();
                case Common.Constants.SportEnum.Soccer:
                    return Common.Constants.SoccerRuleEnum.RegularTime.ToString();
                case Common.Constants.SportEnum.Basketball:
                    return Common.Constants.BasketballRuleEnum.OvertimeIncluded.ToString();
                case Common.Constants.SportEnum.AmericanFootball:
                    return Common.Constants.HockeyRuleEnum.OvertimeIncluded.ToString();
                case Common.Constants.SportEnum.Baseball:
                    return Common.Constants.BaseballRuleEnum.RegularTime.ToString();
                case Common.Constants.SportEnum.Hockey:
                    return Common.Constants.BasketballRuleEnum.RegularTime.ToString();
                default:
                    return Common.Constants.BasketballRuleEnum.RegularTime.ToString();
            }
        }

        /// <summary>
        /// Tennis always yields OneSetCompleted. Baseball yields OtherLeagues only for a null info,
        /// and MajorLeague for any other value, including an empty string. Every other sport
        /// returns null.
        /// </summary>
        public override string GetGameInterruptionRule(Common.Constants.SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case Common.Constants.SportEnum.Tennis:
                    return Common.Constants.TennisRuleEnum.OneSetCompleted.ToString();
                case Common.Constants.SportEnum.Baseball:
                    if (info == null) return Common.Constants.BaseballRuleEnum.OtherLeagues.ToString();
                    return Common.Constants.BaseballRuleEnum.MajorLeague.ToString();
                default:
                    return null;
            }
        }
    }
}
