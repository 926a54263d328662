/*
 * Gives the framework this bookmaker's fixed settings through BookmakerBase overrides: the GMT
 * time zone, two known domains and the supported sports. It also supplies the settlement rules.
 * Game length depends on the sport and, for hockey, on the exact odds type. The nested OddsInfo
 * holds six identifiers and converts them to a JSON string and back with Newtonsoft.Json, so one
 * price reference can be stored as text and rebuilt later.
 */
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;
using System;
using System.Collections.Generic;
using ValnoLor.Logging;
using System.Timers;
using ValnoLor.LightWeightModel;
using System.Xml.Serialization;

namespace ValnoLor.Bookmaker
{
    public class Noxwin : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Noxwin; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/noxwin"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }


        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromAbbreviation("GMT");
            }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum> { SportEnum.AmericanFootball, SportEnum.MMABoxing, SportEnum.Basketball, SportEnum.BaseballSoftball, SportEnum.Hockey, SportEnum.Futsal, SportEnum.Soccer, SportEnum.Tennis };
            }
        }


        /// <summary>
        /// eventName is lowercased first, so a null eventName throws. Hockey includes overtime only
        /// when oddsType is exactly "Win", because the == comparison is case-sensitive; "win" or
        /// any other type gives RegularTime. Basketball and American football include overtime, the
        /// other listed sports use RegularTime, and sports not listed give Unknown.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
        {
            eventName = eventName.ToLower();
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.MMABoxing:
                case SportEnum.BaseballSoftball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Hockey:
                    if (oddsType == "Win")
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    else
                        return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        /// <summary>
        /// Tennis and baseball/softball get rule names; any other sport gets null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.COMPLETED_MATCHES.ToString();
            else if (sport == SportEnum.BaseballSoftball)
                return BaseballRuleEnum.DO_NOT_RESKIN.ToString();
            else
                return null;
        }


        /// <summary>
        /// KnownDomains hands out this one shared instance, unlike SupportedSports, which builds a
        /// new list on each read.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.noxwin.com"},
            new DomainInformation {Domain = "www.noxwin1.com"}

        };



        public class OddsInfo
        {
            public string SportId { get; set; }
            public string CountryId { get; set; }
            public string TournamentId { get; set; }
            public string MatchId { get; set; }
            public string BetTypeId { get; set; }
            public string OddsId { get; set; }

            /// <summary>
            /// Serializes all six properties with their names as JSON keys, so
            /// FromString(info.ToString()) restores the same values.
            /// </summary>
            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }

            /// <summary>
            /// Expects JSON in the shape ToString writes. Malformed text makes JsonConvert throw,
            /// and keys that are absent leave their properties null.
            /// </summary>
            public static OddsInfo FromString(string input)
            {
                return JsonConvert.DeserializeObject<OddsInfo>(input);
            }
        }
    }
}
