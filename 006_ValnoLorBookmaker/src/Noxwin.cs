/*
 * Describes this bookmaker to BookmakerBase with fixed values: two known domains, an affiliate
 * link, the GMT time zone and eight supported sports. GetGameLengthRule decides whether overtime
 * counts from the sport and, for ice hockey, from the odds type. GetGameInterruptionRule names
 * rules for tennis and baseball only. The nested OddsInfo stores six ids and converts to and from
 * JSON text through Json.NET, so ToString and FromString form a round trip.
 */
using System;
using System.Collections.Generic;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using Newtonsoft.Json;

namespace ValnoLor.Bookmaker
{
    public class Noxwin : BookmakerBase
    {
        /// <summary>
        /// KnownDomains returns both domains as this single list instance.
        /// </summary>
        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                                                             {
                                                                 new DomainInformation
                                                                     {
                                                                         Domain = "www.noxwin.com"
                                                                     },
                                                                     new DomainInformation
                                                                     {
                                                                         Domain = "www.noxwin1.com"
                                                                     }
                                                             };

        #region Overrides of BookmakerBase

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Noxwin; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/noxwin"; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("GMT"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>()
                           {
                               SportEnum.FootballUSA,
                               SportEnum.FootballAus,
                               SportEnum.Basketball,
                               SportEnum.Baseball,
                               SportEnum.IceHockey,
                               SportEnum.Racing,
                               SportEnum.Soccer,
                               SportEnum.Tennis
                           };
            }
        }

        /// <summary>
        /// eventName must not be null, because ToLower is called on it before the switch.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
        {
            eventName = eventName.ToLower();
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.FootballAus:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                // Only an oddsType of exactly Win, matched case-sensitively, counts overtime.
                // Every other ice hockey odds type is RegularTime.
                case SportEnum.IceHockey:
                    if (oddsType == "Win")
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.FootballUSA:
                case SportEnum.Basketball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                // Racing is in SupportedSports but has no case here, so it returns Unknown.
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        /// <summary>
        /// Works like a switch with two cases: Tennis, then Baseball, and null for anything else.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.MatchResult.ToString();
            if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.FirstPitch.ToString();
            return null;
        }

        
        #endregion

        public class OddsInfo
        {
            public string SportId { get; set; }
            public string CountryId { get; set; }
            public string TournamentId { get; set; }
            public string MatchId { get; set; }
            public string BetTypeId { get; set; }
            public string OddsId { get; set; }

            /// <summary>
            /// Example: with only MatchId set to 7 and default serializer settings, every property
            /// is written, with null for the other five ids and the string 7 for MatchId.
            /// </summary>
            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }

            /// <summary>
            /// Reverses ToString. Properties missing from the input stay null, and text that is not
            /// valid JSON makes DeserializeObject throw.
            /// </summary>
            public static OddsInfo FromString(string input)
            {
                return JsonConvert.DeserializeObject<OddsInfo>(input);
            }
        }

    }
}
