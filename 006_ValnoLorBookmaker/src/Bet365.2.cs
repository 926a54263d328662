/*
 * Describes one bookmaker to the framework through fixed BookmakerBase overrides, including ten
 * known domains, a three-decimal odds format and a VeryHigh importance. GetGameLengthRule checks
 * the odds type before the sport, so EuropeanHandicap and Threeway markets are settled before any
 * sport rule is consulted. GetGameInterruptionRule gives Tennis one fixed rule and picks a
 * Baseball rule from the exact info text. Both methods return enum member names as strings, or
 * null or the literal "Unknown" when no rule fits.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Odds;
using ValnoLor.Common.Sports;
using ValnoLor.Logging;

using TZ4Net;
using ValnoLor.Bookmaker.Base;

namespace ValnoLor.Bookmaker
{
    public class Bet365 : BookmakerBase
    {
        /// <summary>
        /// Every entry sets only Domain; the list instance is shared by all KnownDomains reads.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() {
            new DomainInformation(){ Domain = "www.bet365.com"},
            new DomainInformation(){ Domain = "www.bet365.com.au"},
            new DomainInformation(){ Domain = "www.bet365.gr"},
            new DomainInformation(){ Domain = "www.bet365-ita.com"},
            new DomainInformation(){ Domain = "www.italianbet365.com"},
            new DomainInformation(){ Domain = "www.sportgiochi365.com"},
            new DomainInformation(){ Domain = "www.bet365.it"},
            new DomainInformation(){ Domain = "www.bet365.es"},
            new DomainInformation(){ Domain = "www.365sport365.com"},
            new DomainInformation(){ Domain = "www.28365365.com"},
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Bet365; }
        }

        public override string AffiliateURL
        {
            get { return "http://www.bet365.com/home/?affiliate=AFFILIATE_ID"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override string OddsFormat
        {
            // Replaces the base odds format with the three-decimal format constant.
            get { return ValnoLor.Common.Constants.Format.ODDSFORMAT_3DECIMALS; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>() { SportEnum.Boxing, SportEnum.Baseball, SportEnum.Cricket, SportEnum.Football, SportEnum.Handball, SportEnum.Golf, SportEnum.Tennis };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Exceptions: Threeways and EuropeanHandicaps are always regular time
            if (oddsType == OddsTypeEnum.EuropeanHandicap || oddsType == OddsTypeEnum.Threeway)
            {
                return GameLengthRuleEnum.RegularTime.ToString();
            }
            else
            {
                // Any other odds type is decided per sport; Handball is supported but absent from
                // this switch, so it returns the literal "Unknown".
                switch (sport)
                {
                    case SportEnum.Boxing:
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    case SportEnum.Cricket:
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    case SportEnum.Football:
                        {
                            // Three-outcome markets and friendlies stay regular time; the friendly
                            // test lowercases description, so "Club Friendlies" matches "friend",
                            // and a null description throws here.
                            if (OddsType.HasThreeOutcomes(oddsType)) return GameLengthRuleEnum.RegularTime.ToString();
                            if (description.ToLower().Contains("friend")) return GameLengthRuleEnum.RegularTime.ToString();
                            if (oddsType == OddsTypeEnum.Threeway || oddsType == OddsTypeEnum.EuropeanHandicap)
                            {
                                return GameLengthRuleEnum.RegularTime.ToString();
                            }
                            else
                            {
                                // A football market that HasThreeOutcomes rejects and whose
                                // description lacks "friend" includes overtime.
                                return GameLengthRuleEnum.OvertimeIncluded.ToString();
                            }
                        }
                    case SportEnum.Golf:
                        return GameLengthRuleEnum.RegularTime.ToString();
                    case SportEnum.Tennis:
                        return GameLengthRuleEnum.RegularTime.ToString();
                    case SportEnum.Baseball:
                        return GameLengthRuleEnum.RegularTime.ToString();
                }

                return "Unknown";
            }
        }

        /// <summary>
        /// Returns the game interruption rule for a sport
        /// </summary>
        /// <param name="oddsType">Odds type</param>
        /// <param name="info">
        /// Original display name on Bookmaker's website
        /// </param>
        /// <returns></returns>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis) return TennisRuleEnum.TeamWithMostSetsWin.ToString();
            else if (sport == SportEnum.Baseball)
            {
                // The comparison is exact and case-sensitive: only info equal to "MLB" gives
                // FiveInnings, while "mlb", any other text or null gives NineInnings.
                if (info == "MLB") return BaseballRuleEnum.FiveInnings.ToString();
                else return BaseballRuleEnum.NineInnings.ToString();
            }
            else return null;
        }


        /// <summary>
        /// Overrides the base importance with VeryHigh.
        /// </summary>
        public override BookmakerImportanceEnum Importance
        {
            get { return BookmakerImportanceEnum.VeryHigh; }
        }
    }
}
