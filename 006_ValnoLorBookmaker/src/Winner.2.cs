/*
 * Describes a bookmaker whose odds are copied from the bookmaker named in CloneOf. CloneOdds
 * relabels each odd and swaps the source site's host text in its URL. Game length is decided by
 * sport, and for basketball also by lowercased market text and the odds type. Interruption rules
 * depend on the sport only.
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
    public class Winner : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
               new DomainInformation(){ Domain = "www.winner.co.uk"}
    
        };

        public override BookmakerEnum NameEnum
        {
            get { return Constants.BookmakerEnum.Winner; }
        }

        public override BookmakerEnum CloneOf
        {
            get
            {
                return BookmakerEnum.TitanBet;
            }
        }


        public override string AffiliateURL
        {
            get { return "http://valnolor.com/winner"; }
        }

        public override string LoginURL
        {
            get { return "https://www.winner.co.uk/"; }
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
            get { return new List<SportEnum> { SportEnum.AmericanFootball, SportEnum.Baseball, SportEnum.IceHockey, SportEnum.Basketball, SportEnum.Football, SportEnum.Tennis }; }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // info is lowercased so the "usa" and "nhl" checks ignore case, and a null info
            // throws.
            info = info.ToLowerInvariant();

            switch (sport)
            {
                case SportEnum.AmericanFootball:
                case SportEnum.IceHockey:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Basketball:
                    // The Threeway test applies to the whole OR. For example, Win returns
                    // OvertimeIncluded; info containing "USA" with Threeway returns RegularTime;
                    // and a plain handicap without either word also returns RegularTime.
                    if ((info.Contains("usa") || info.Contains("nhl") || oddsType == OddsType.Win) && oddsType != OddsType.Threeway)
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    else
                        return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Tennis:
                case SportEnum.Football:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                // Any sport without a case, such as AussieRules, returns Unknown.
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        /// <summary>
        /// Tennis maps to ConditionalPlacement, Baseball to LastsOnly, and every other sport to
        /// null; info is not read.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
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

        /// <summary>
        /// Replace swaps every case-sensitive occurrence of the source host text, and a URL without
        /// that text is kept unchanged. match is not read.
        /// </summary>
        override public OddsEntityLight CloneOdds(OddsEntityLight odd, MatchEntityLight match)
        {
            var titanOdd = new OddsEntityLight(odd)
            {
                Bookmaker = NameEnum.ToString(), 
                Url = odd.Url.Replace("titanbet.com", "winner.co.uk"),

            };

            return titanOdd;
        }

    }
}
