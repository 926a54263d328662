/*
 * Sets up one bookmaker on BookmakerBase with two hosts, an empty cookie string, the GMT zone and
 * six sports. Game length depends on the sport alone, with basketball split by how many outcomes
 * the odds type has. Tennis and Baseball get interruption rules, and all other sports get null.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Stoiximan : BookmakerBase
    {
        /// <summary>
        /// The same site is reachable under two host names, and both are kept so either one can be
        /// recognised.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
               new DomainInformation(){ Domain = "www.stoiximan.gr"},
               new DomainInformation(){ Domain = "en.stoiximan.gr"},

        };

        public override BookmakerEnum NameEnum
        {
            get { return Constants.BookmakerEnum.Stoiximan; }
        }


        public override string AffiliateURL
        {
            get { return "http://valnolor.com/stoiximan"; }
        }


        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override string Cookies
        {
            get
            {
                return "";
            }
        }

        public override OlsonTimeZone TimeZone
        {
            // "GMT" is resolved as an Olson name, so no daylight-saving offset applies.
            get { return OlsonTimeZone.GetInstanceFromOlsonName("GMT"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get { return new List<SportEnum> { SportEnum.Tennis, SportEnum.Football, SportEnum.IceHockey, SportEnum.Baseball, SportEnum.Basketball, SportEnum.AmericanFootball}; }
        }

        /// <summary>
        /// info is never read, so market text cannot change the per-sport result.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Football:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.IceHockey:
                case SportEnum.AmericanFootball:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                // If OddsType.HasThreeOutcomes is false for the odds type, the result is
                // OvertimeIncluded; if it is true, the result is RegularTime.
                case SportEnum.Basketball:
                    if (!OddsType.HasThreeOutcomes(oddsType))
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();

                    return GameLengthRuleEnum.RegularTime.ToString();
                // Sports without a case, including the rugby codes and AussieRules, return
                // Unknown.
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        /// <summary>
        /// Tennis maps to ConditionalPlacement here, Baseball to FullGame, and all other sports to
        /// null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.ConditionalPlacement.ToString();
                case SportEnum.Baseball:
                    return BaseballRuleEnum.FullGame.ToString();
                default:
                    return null;
            }
        }       
    }
}
