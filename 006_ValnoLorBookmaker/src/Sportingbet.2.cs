/*
 * Sets up one bookmaker on BookmakerBase: a single domain, a fixed cookie string, the London time
 * zone and eight supported sports. Game length comes first from phrases in the market text and
 * only then from a per-sport default. For basketball the default also depends on whether the odds
 * type is Win. Interruption rules depend on the sport alone.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Sportingbet : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
               new DomainInformation(){ Domain = "www.sportingbet.com"}
    
        };

        public override BookmakerEnum NameEnum
        {
            get { return Constants.BookmakerEnum.Sportingbet; }
        }


        public override string AffiliateURL
        {
            get { return "http://valnolor.com/sportingbet"; }
        }


        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        /// <summary>
        /// This is a constant string returned unchanged, and nothing here obtains or refreshes a
        /// session value.
        /// </summary>
        public override string Cookies
        {
            get
            {
                return "NET_SessionId=SESSION_ID_PLACEHOLDER";
            }
        }

        public override OlsonTimeZone TimeZone
        {
            // Because this is an Olson name, daylight-saving changes follow the zone's rules
            // instead of a fixed offset.
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get { return new List<SportEnum> { SportEnum.Tennis, SportEnum.Football, SportEnum.IceHockey, SportEnum.AmericanFootball, SportEnum.Basketball, SportEnum.Baseball, SportEnum.RugbyLeague, SportEnum.RugbyUnion }; }
        }

        /// <summary>
        /// Both phrase checks are case-sensitive ordinal matches and run in order, so text
        /// containing both phrases returns RegularTime. info must not be null. Only when neither
        /// phrase appears does the sport decide.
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
                // Only the Win odds type counts overtime. A basketball Win market returns
                // OvertimeIncluded, and any other odds type returns RegularTime, unless the info
                // text has already decided above.
                case SportEnum.Basketball:
                    if (oddsType != OddsType.Win)
                    {
                        return GameLengthRuleEnum.RegularTime.ToString();
                    }

                    return GameLengthRuleEnum.OvertimeIncluded.ToString();

                // A sport with no case, such as AussieRules, returns Unknown.
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        /// <summary>
        /// Tennis and Baseball get fixed rules, and null is returned for every other sport.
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
