/*
 * Supplies one bookmaker's settings to BookmakerBase: three domains, each with its own login URL,
 * a CET time zone, covered sports and settlement rules. GetGameLengthRule first checks the market
 * description for explicit extra-time wording and only then falls back to a per-sport default. The
 * nested OddsInfo carries the identifiers for a single odds entry and converts them to and from
 * JSON. This lets those identifiers be stored as one string.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Tipico : BookmakerBase
    {
        /// <summary>
        /// Each entry pairs a host with the login page on that host; the list is shared by
        /// reference through KnownDomains.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.tipico.com", LoginUrl = "https://www.tipico.com/login" },
            new DomainInformation { Domain = "www.tipico.it", LoginUrl = "https://www.tipico.it/login" },
            new DomainInformation { Domain = "www.tipico.de", LoginUrl = "https://www.tipico.de/login" }
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Tipico; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/tipico"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            // Resolved from the "CET" abbreviation, not an Olson zone name.
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("CET"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // Rebuilt on every read, so each caller gets an independent list.
                return new List<SportEnum>
                {
                    SportEnum.AmericanFootball,
                    SportEnum.BeachVolleyball,
                    SportEnum.Baseball,
                    SportEnum.Basketball,
                    SportEnum.HockeyIce,
                    SportEnum.Handball,
                    SportEnum.Volleyball,
                    SportEnum.Football,
                    SportEnum.Tennis
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // The description is lowercased before matching, so "Winner (incl. Extra
            // Time/Penalty)" returns OvertimeIncluded for any sport, football included. A null
            // description throws here, since this runs for every sport.
            if (description.ToLowerInvariant().Contains("incl. extra time/penalty"))
                return GameLengthRuleEnum.OvertimeIncluded.ToString();

            switch (sport)
            {
                // Beach volleyball is grouped with the sports that count overtime; ice hockey
                // falls under regular time.
                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
                case SportEnum.BeachVolleyball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Tennis:
                case SportEnum.Football:
                case SportEnum.HockeyIce:
                case SportEnum.Volleyball:
                case SportEnum.Handball:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
            }
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Tennis and baseball get fixed rules whatever the market; all other sports return
            // null.
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.ForfeitAllBets.ToString();
            if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.Surrender.ToString();

            return null;
        }

        /// <summary>
        /// Holds six string identifiers for one odds entry, from sport and region down to the odds
        /// itself.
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
            /// Serializes all six properties to a JSON object, so the result can be stored as one
            /// string and read back by FromString.
            /// </summary>
            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }

            /// <summary>
            /// The reverse of ToString: FromString(x.ToString()) gives back an OddsInfo with the
            /// same six values.
            /// </summary>
            public static OddsInfo FromString(string input)
            {
                return JsonConvert.DeserializeObject<OddsInfo>(input);
            }
        }
    }
}
