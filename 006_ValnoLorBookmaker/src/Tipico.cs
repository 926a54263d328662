/*
 * Describes a bookmaker with two domains and their login pages, CET time and nine supported
 * sports. Game length comes first from a phrase in the description and otherwise from the sport,
 * and the interruption rule covers tennis and baseball only. The nested OddsInfo stores the ids
 * needed to find one price and round-trips them as JSON text.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Tipico : BookmakerBase
    {
        public override BookmakerEnum NameEnum => BookmakerEnum.TIPICO;

        public override string AffiliateURL => "https://www.valnolor.com/tipico";

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.tipico.com", LoginUrl = "https://www.tipico.com/login" },
            new DomainInformation { Domain = "www.tipico.de", LoginUrl = "https://www.tipico.de/login" },
        };

        public override List<DomainInformation> KnownDomains => _knownDomains;

        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromAbbreviation("CET");

        public override List<SportEnum> SupportedSports => new List<SportEnum>
        {
            SportEnum.American_Football,
            SportEnum.Aussie_Rules,
            SportEnum.Baseball,
            SportEnum.Basketball,
            SportEnum.Ice_Hockey,
            SportEnum.Rugby_League,
            SportEnum.Rugby_Union,
            SportEnum.Soccer,
            SportEnum.Tennis,
        };

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // The phrase is matched after lowercasing, so "Incl. Extra Time/Penalty" also counts.
            // It overrides the sport default; for example, a soccer market with this phrase
            // includes overtime. description must not be null.
            if (description.ToLowerInvariant().Contains("incl. extra time/penalty"))
            {
                return GameLength.OvertimeIncluded;
            }
            switch (sport)
            {
                case SportEnum.American_Football:
                case SportEnum.Basketball:
                case SportEnum.Aussie_Rules:
                    return GameLength.OvertimeIncluded;
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Rugby_Union:
                case SportEnum.Rugby_League:
                case SportEnum.Ice_Hockey:
                case SportEnum.Baseball:
                    return GameLength.RegularTime;
                default:
                    return GameLength.Unknown;
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Completion.ToString();
            if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.Innings_9.ToString();
            return null;
        }

        /// <summary>
        /// Packs six string ids, from match down to region, into one JSON text through ToString and
        /// unpacks them with FromString.
        /// </summary>
        public class OddsInfo
        {
            public string MatchId { get; set; }
            public string MarketId { get; set; }
            public string OddsId { get; set; }
            public string LeagueId { get; set; }
            public string SportId { get; set; }
            public string RegionId { get; set; }

            /// <summary>
            /// Serializes with Newtonsoft defaults, so property names stay as written and unset ids
            /// appear as null, e.g. {"MatchId":"5","MarketId":null,...}.
            /// </summary>
            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }

            /// <summary>
            /// Reverses ToString; any property missing from the JSON input leaves the matching id
            /// null.
            /// </summary>
            public static OddsInfo FromString(string input)
            {
                return JsonConvert.DeserializeObject<OddsInfo>(input);
            }
        }
    }
}
