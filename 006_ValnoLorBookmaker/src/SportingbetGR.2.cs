/*
 * Sets up one bookmaker on BookmakerBase with one domain, an empty cookie string, the London zone
 * and eight sports. The game-length rule checks two phrases in the market text before falling back
 * to per-sport defaults. For basketball the fallback depends on whether the odds type is Win. Only
 * Tennis and Baseball receive an interruption rule.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class SportingbetGR : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
               new DomainInformation(){ Domain = "www.sportingbet.gr"}
    
        };

        public override BookmakerEnum NameEnum
        {
            get { return Constants.BookmakerEnum.SportingbetGR; }
        }


        public override string AffiliateURL
        {
            get { return "http://valnolor.com/sportingbetgr"; }
        }


        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        /// <summary>
        /// This is an empty string, so no cookie value is supplied for this bookmaker.
        /// </summary>
        public override string Cookies
        {
            get
            {
                return "";
            }
        }

        public override OlsonTimeZone TimeZone
        {
            // Because this is an Olson zone name, its daylight-saving rules apply when times are
            // converted.
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get { return new List<SportEnum> { SportEnum.Tennis, SportEnum.Football, SportEnum.IceHockey, SportEnum.AmericanFootball, SportEnum.Basketball, SportEnum.Baseball, SportEnum.RugbyLeague, SportEnum.RugbyUnion }; }
        }

        /// <summary>
        /// The phrase checks are case-sensitive ordinal matches tried in order, so "regular time"
        /// wins when both phrases appear. A null info throws before any sport is considered.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            if (info.Contains("regular time"))
                return GameLengthRuleEnum.RegularTime.ToString();

            if (info.Contains("overtime included"))
                return GameLengthRuleEnum.OvertimeIncluded.ToString();

            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Football:
                case SportEnum.RugbyUnion:
                case SportEnum.RugbyLeague:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.IceHockey:
                case SportEnum.AmericanFootball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                // Basketball counts overtime only for Win. For example, a totals or handicap odds
                // type returns RegularTime, while Win returns OvertimeIncluded.
                case SportEnum.Basketball:
                    if (oddsType != OddsType.Win)
                    {
                        return GameLengthRuleEnum.RegularTime.ToString();
                    }

                    return GameLengthRuleEnum.OvertimeIncluded.ToString();

                // Any sport without a case, such as AussieRules or Netball, returns Unknown.
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        /// <summary>
        /// The rule depends on the sport alone, and null is returned for sports other than Tennis
        /// and Baseball.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.KeepOddsOpen.ToString();
                case SportEnum.Baseball:
                    return BaseballRuleEnum.FullGame.ToString();
                default:
                    return null;
            }
        }
    }
}
