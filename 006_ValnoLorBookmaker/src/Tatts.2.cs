/*
 * Sets up one bookmaker on BookmakerBase with one domain, a login page, UTC times and nine listed
 * sports. Game length comes from the sport, and for a group of sports the Threeway odds type
 * selects regular time. The baseball interruption rule is the only result read from the market
 * text.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.TypedListClasses;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Tatts : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
               new DomainInformation(){ Domain = "tatts.com"}
        };

        public override BookmakerEnum NameEnum
        {
            get { return Constants.BookmakerEnum.Tatts; }
        }

        public override String DisplayName
        {
            get { return "Tatts"; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/tatts"; }
        }

        public override string LoginURL
        {
            get { return "https://tatts.com/sports/"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            // Because this is UTC, event times need no daylight-saving adjustment.
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get { return new List<SportEnum> { SportEnum.AmericanFootball, SportEnum.AussieRules, SportEnum.Baseball, SportEnum.IceHockey, SportEnum.RugbyLeague, SportEnum.RugbyUnion, SportEnum.Football, SportEnum.Tennis, SportEnum.Netball}; }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // info is not read when working out game length.
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Football:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.AmericanFootball:
                case SportEnum.IceHockey:
                case SportEnum.Basketball:
                case SportEnum.AussieRules:
                case SportEnum.RugbyLeague:
                case SportEnum.RugbyUnion:
                    // In this group only Threeway is regular time. For example, IceHockey with
                    // Threeway returns RegularTime, and IceHockey with any other odds type returns
                    // OvertimeIncluded.
                    return oddsType == OddsType.Threeway ? 
                        GameLengthRuleEnum.RegularTime.ToString() :
                        GameLengthRuleEnum.OvertimeIncluded.ToString();
                // Any sport without a case returns Unknown, and Netball is one of them.
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        /// <summary>
        /// The switch has no default, so sports other than Tennis and Baseball fall through to the
        /// final null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.ConditionalPlacement.ToString();
                case SportEnum.Baseball:
                    // This is a case-sensitive search for "listed" anywhere in info: any info
                    // containing it returns LastsOnly, and anything else returns FullGame. info
                    // must be non-null here but is not touched for other sports.
                    return info.Contains("listed") ? BaseballRuleEnum.LastsOnly.ToString() : BaseballRuleEnum.FullGame.ToString();
            }

            return null;
        }
    }
}
