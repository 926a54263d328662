/*
 * Describes one bookmaker that charges commission, giving a default of 2, a lowest of 0, a
 * rounding of 0.01 and a special value for soccer Asian-handicap markets. It also sets its domain,
 * Dublin time and supported sports, and marks itself as not limiting and as sharp. The game-length
 * rule checks the odds type before the sport, so three-outcome markets of any sport get
 * RegularTime.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class BetDaq : BookmakerBase
    {
        /// <summary>
        /// Holds a participant id and a match id as 64-bit values with public setters and no
        /// behaviour.
        /// </summary>
        public class BetDaqAutoSurfData
        {
            public long ParticipantId { get; set; }

            public long MatchId { get; set; }
        }

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation {Domain = "www.betdaq.com"}
            };

        public override Common.Constants.BookmakerEnum NameEnum
        {
            get {
                return Common.Constants.BookmakerEnum.Betdaq;
            }
        }

        public override string AffiliateURL
        {
            get
            {
                return "https://www.valnolor.com/betdaq";
            }
        }

        public override List<DomainInformation> KnownDomains
        {
            get
            {
                return _knownDomains;
            }
        }

        #region Commission
        public override bool HasCommission
        {
            get { return true; }
        }

        public override decimal LowestCommission
        {
            get { return 0m; }
        }

        public override decimal DefaultCommission
        {
            get { return 2m; }
        }

        public override decimal DefaultRounding
        {
            get { return 0.01m; }
        }

        /// <summary>
        /// Sport is compared as a string against the enum member's name, so it must be exactly
        /// "Soccer". Only soccer with AsianHandicap yields 2; every other pair yields
        /// CommissionState.NotSet.
        /// </summary>
        public override decimal GetSpecialCommission(string sport, string oddsType)
        {
            if (sport == Common.Constants.SportEnum.Soccer.ToString() &&
                oddsType == Common.Constants.OddsType.AsianHandicap)
            {
                return 2;
            }
            return Common.Constants.CommissionState.NotSet;
        }
        #endregion

        public override bool IsLimiting
        {
            get
            {
                return false;
            }
        }

        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromOlsonName("Europe/Dublin");
            }
        }

        public override List<Common.Constants.SportEnum> SupportedSports
        {
            get
            {
                return new List<Common.Constants.SportEnum>
                {
                    Common.Constants.SportEnum.AmericanFootball,
                    Common.Constants.SportEnum.Baseball,
                    Common.Constants.SportEnum.Basketball,
                    Common.Constants.SportEnum.Hockey,
                    Common.Constants.SportEnum.Cricket,
                    Common.Constants.SportEnum.Boxing,
                    Common.Constants.SportEnum.Volleyball,
                    Common.Constants.SportEnum.Soccer,
                    Common.Constants.SportEnum.Tennis
                };
            }
        }

        public override string GetGameLengthRule(Common.Constants.SportEnum sport, string oddsType, string info)
        {
            // Tested before the switch: any three-outcome odds type returns RegularTime whatever
            // the sport, so a three-outcome hockey market never reaches the overtime case.
            if (ValnoLor.Common.Constants.OddsType.HasThreeOutcomes(oddsType))
                return Common.Constants.BasketballRuleEnum.RegularTime.ToString();
            switch (sport)
            {
                case Common.Constants.SportEnum.Hockey:
                case Common.Constants.SportEnum.AmericanFootball:
                case Common.Constants.SportEnum.Basketball:
                    return Common.Constants.BasketballRuleEnum.OvertimeIncluded.ToString();
                case Common.Constants.SportEnum.Tennis:
                case Common.Constants.SportEnum.Soccer:
                case Common.Constants.SportEnum.Volleyball:
                case Common.Constants.SportEnum.Boxing:
                case Common.Constants.SportEnum.Baseball:
                    return Common.Constants.BasketballRuleEnum.RegularTime.ToString();
                default:
                    // Cricket is listed as supported but reaches this case and gets Rule.Unknown,
                    // unless its odds type has three outcomes.
                    return Common.Constants.Rule.Unknown;
            }
        }

        /// <summary>
        /// Tennis gets TennisRuleEnum.Unknown. Baseball gets OtherLeagues for a null or empty info
        /// and MajorLeague for any other text. Other sports return null.
        /// </summary>
        public override string GetGameInterruptionRule(Common.Constants.SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case Common.Constants.SportEnum.Tennis:
                    return Common.Constants.TennisRuleEnum.Unknown.ToString();
                case Common.Constants.SportEnum.Baseball:
                    if (string.IsNullOrEmpty(info)) return Common.Constants.BaseballRuleEnum.OtherLeagues.ToString();
                    return Common.Constants.BaseballRuleEnum.MajorLeague.ToString();
                default:
                    return null;
            }
        }

        public override bool IsSharp
        {
            get
            {
                return true;
            }
        }
    }
}
