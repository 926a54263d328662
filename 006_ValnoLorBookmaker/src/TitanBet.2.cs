/*
 * Sets up one bookmaker on BookmakerBase with one domain, a login page, UTC times and nine listed
 * sports. The game-length rule lowercases the market text first. For basketball the odds type is
 * checked before that text, so Threeway and DoubleChance are settled by type alone. Interruption
 * rules depend on the sport only.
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
    public class TitanBet : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
               new DomainInformation(){ Domain = "www.titanbet.com"}
    
        };

        public override BookmakerEnum NameEnum
        {
            get { return Constants.BookmakerEnum.TitanBet; }
        }


        public override string AffiliateURL
        {
            get { return "http://valnolor.com/titanbet"; }
        }

        public override string LoginURL
        {
            get { return "http://sports.titanbet.com/en/"; }
        }


        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get { return new List<SportEnum> { SportEnum.AmericanFootball, SportEnum.Baseball, SportEnum.IceHockey, SportEnum.Basketball, SportEnum.Football, SportEnum.Tennis, SportEnum.AussieRules, SportEnum.RugbyLeague, SportEnum.RugbyUnion }; }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // info is lowercased once so the phrase checks below ignore case, and because this
            // runs first, info must not be null for any sport.
            info = info.ToLowerInvariant();

            switch (sport)
            {
                case SportEnum.AmericanFootball:
                case SportEnum.IceHockey:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Basketball:
                    // The odds type wins over the text here. A Threeway or DoubleChance basketball
                    // market returns RegularTime even if its text mentions overtime.
                    if (oddsType == OddsType.Threeway || oddsType == OddsType.DoubleChance)
                    {
                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
                    // The three phrases are written in lowercase so they can match the already
                    // lowered info.
                    if (info.ContainsAny("ot included","inc. overtime","incl. ot and penalties"))
                    {
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    }

                    // When no phrase is found, basketball defaults to RegularTime.
                    return GameLengthRuleEnum.RegularTime.ToString();

                case SportEnum.Tennis:
                case SportEnum.Football:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                // Any sport without a case returns Unknown; among SupportedSports that covers
                // AussieRules, RugbyLeague and RugbyUnion.
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        /// <summary>
        /// The result depends only on the sport, but the lowercasing still needs a non-null info.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            info = info.ToLowerInvariant();

            if (sport == SportEnum.Tennis)
            {
                return TennisRuleEnum.ConditionalPlacement.ToString();
            }
            else if (sport == SportEnum.Baseball)
            {
                return BaseballRuleEnum.LastsOnly.ToString();
            }

            return null;
        }
    }

}
