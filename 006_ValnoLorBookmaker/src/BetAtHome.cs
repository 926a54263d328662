/*
 * Describes one bookmaker and the rule names its markets map to. OddsInfo stores the bookmaker's
 * odds key as one underscore-joined id, converts to and from JSON with Newtonsoft.Json, and
 * derives event, market and outcome ids by splitting that id on each read. The game-length rule
 * combines the sport with the odds type and lower-cased substrings of info. The interruption rule
 * depends on sport only. The game-count rule depends on sport and, for tennis, on whether the odds
 * type has a limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ValnoLor.Common;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class BetAtHome : BookmakerBase
    {
        /// <summary>
        /// Only OddsID is stored and serialised; the three [JsonIgnore] ids are computed from it,
        /// so a round trip through ToString and FromString keeps just OddsID.
        /// </summary>
        public class OddsInfo
        {
            public string OddsID { get; set; }

            [JsonIgnore]
            public string EventID
            {
                get
                {
                    // Expects an id shaped a_b_c: for "12_34_56", EventID is "12", MarketID is
                    // "34" and OutcomeID is "56". Extra parts are ignored. Too few parts make
                    // MarketID or OutcomeID throw an index error, and a null OddsID throws.
                    return OddsID.Split('_')[0];
                }
            }

            [JsonIgnore]
            public string MarketID
            {
                get
                {
                    return OddsID.Split('_')[1];
                }
            }

            [JsonIgnore]
            public string OutcomeID
            {
                get
                {
                    return OddsID.Split('_')[2];
                }
            }

            public override string ToString()
            {
                // The JSON text returned here is exactly what FromString parses back into an
                // OddsInfo.
                return JsonConvert.SerializeObject(this);
            }

            public static OddsInfo FromString(string input)
            {
                return JsonConvert.DeserializeObject<OddsInfo>(input);
            }
        }

        /// <summary>
        /// Each entry carries a login page alongside its host.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation {Domain = "www.bet-at-home.com", LoginUrl = "https://www.bet-at-home.com/en/sport"},
                new DomainInformation {Domain = "si.bet-at-home.com", LoginUrl = "https://sl.bet-at-home.com/sl/sport"},
                new DomainInformation {Domain = "sl.bet-at-home.com", LoginUrl = "https://sk.bet-at-home.com/sk/sport"}
            };

        public override Common.Constants.BookmakerEnum NameEnum
        {
            get {
                return Common.Constants.BookmakerEnum.BetAtHome;
            }
        }

        public override string AffiliateURL
        {
            get
            {
                return "https://www.valnolor.com/bet-at-home";
            }
        }


        public override List<DomainInformation> KnownDomains
        {
            get
            {
                return _knownDomains;
            }
        }

        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromOlsonName("Europe/Malta");
            }
        }

        public override List<Common.Constants.SportEnum> SupportedSports
        {
            get
            {
                return new List<Common.Constants.SportEnum>
                {
                    Common.Constants.SportEnum.AmericanFootball,
                    Common.Constants.SportEnum.Handball,
                    Common.Constants.SportEnum.Baseball,
                    Common.Constants.SportEnum.Basketball,
                    Common.Constants.SportEnum.Hockey,
                    Common.Constants.SportEnum.Volleyball,
                    Common.Constants.SportEnum.Soccer,
                    Common.Constants.SportEnum.Tennis,
                    Common.Constants.SportEnum.Boxing
                };
            }
        }

        /// <summary>
        /// info is lower-cased before the switch, so every substring test below is
        /// case-insensitive, and a null info throws before any sport is checked.
        /// </summary>
        public override string GetGameLengthRule(Common.Constants.SportEnum sport, string oddsType, string info)
        {
            info = info.ToLowerInvariant();
            switch (sport)
            {
                case Common.Constants.SportEnum.AmericanFootball:
                    // Three-outcome odds types are judged on regular time; all others include
                    // overtime.
                    if (ValnoLor.Common.Constants.OddsType.HasThreeOutcomes(oddsType))
                        return Common.Constants.HockeyRuleEnum.RegularTime.ToString();
                    return Common.Constants.HockeyRuleEnum.OvertimeIncluded.ToString();
                case Common.Constants.SportEnum.Baseball:
                    return Common.Constants.BaseballRuleEnum.RegularTime.ToString();
                case Common.Constants.SportEnum.Basketball:
                    // Order matters here: a three-outcome type returns RegularTime before info is
                    // read. A three-outcome market whose info contains "nba" still gets
                    // RegularTime, while a two-outcome one gets OvertimeIncluded.
                    if (ValnoLor.Common.Constants.OddsType.HasThreeOutcomes(oddsType))
                        return Common.Constants.SoccerRuleEnum.RegularTime.ToString();
                    if (info.Contains("nba"))
                        return Common.Constants.SoccerRuleEnum.OvertimeIncluded.ToString();
                    return Common.Constants.SoccerRuleEnum.RegularTime.ToString();
                case Common.Constants.SportEnum.Hockey:
                    // The two id substrings in info are tested before the odds type and override
                    // it, and the first test wins if both appear. After them, three-outcome types
                    // get RegularTime, Win gets OvertimeIncluded and any other type gets
                    // RegularTime.
                    if (info.Contains("5722"))
                        return Common.Constants.BasketballRuleEnum.RegularTime.ToString();
                    if (info.Contains("5476"))
                        return Common.Constants.BasketballRuleEnum.OvertimeIncluded.ToString();
                    if (ValnoLor.Common.Constants.OddsType.HasThreeOutcomes(oddsType))
                        return Common.Constants.BasketballRuleEnum.RegularTime.ToString();
                    return Common.Constants.OddsType.Win == oddsType
                               ? Common.Constants.BasketballRuleEnum.OvertimeIncluded.ToString()
                               : Common.Constants.BasketballRuleEnum.RegularTime.ToString();
                case Common.Constants.SportEnum.Soccer:
                    // Any of these four substrings selects the first-half rule. Everything else,
                    // including an empty info, gets the RegularTime member name of
                    // VolleyballRuleEnum.
                    if (info.Contains("5688") || info.Contains("5614") || info.Contains("5670") ||
                        info.Contains("5687"))
                        return Common.Constants.SoccerRuleEnum.Half1.ToString();
                    return Common.Constants.VolleyballRuleEnum.RegularTime.ToString();
                case Common.Constants.SportEnum.Tennis:
                    return Common.Constants.TennisRuleEnum.RegularTime.ToString();
                // Handball, volleyball and boxing are listed as supported but have no case, so
                // they get Rule.Unknown.
                default:
                    return Common.Constants.Rule.Unknown;
            }
        }

        /// <summary>
        /// Ignores oddsType and info: tennis maps to OneSetCompleted, all baseball to OtherLeagues,
        /// and anything else to null.
        /// </summary>
        public override string GetGameInterruptionRule(Common.Constants.SportEnum sport, string oddsType, string info)
        {
            if (sport == Common.Constants.SportEnum.Tennis)
                return Common.Constants.TennisRuleEnum.OneSetCompleted.ToString();
            if (sport == Common.Constants.SportEnum.Baseball)
                return Common.Constants.BaseballRuleEnum.OtherLeagues.ToString();
            return null;
        }

        /// <summary>
        /// Only tennis odds types that HasLimit accepts get the Games rule. Other tennis types and
        /// all other sports return null.
        /// </summary>
        public override string GetGameCountRule(Common.Constants.SportEnum sport, string oddsType, string info)
        {
            if (sport != Common.Constants.SportEnum.Tennis) return null;
            if (!Common.Constants.OddsType.HasLimit(oddsType)) return null;
            return Common.Constants.TennisRuleEnum.Games.ToString();
        }

    }
}
