/*
 * Describes the exchange bookmaker to BookmakerBase: its identity, several regional domains with
 * their own login endpoints, commission settings, a GMT zone, the supported sports, and per-sport
 * settlement rules. The nested OddsInfo holds the market and runner identifiers of one price and
 * turns them into a JSON string and back with ToString and FromString. Ice hockey is the only
 * sport whose game-length rule reads both the odds type and the event name. Baseball is the only
 * sport whose interruption rule reads the info text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TZ4Net;
using ValnoLor.Common.Constants;
using ValnoLor.Common;
using Newtonsoft.Json;

namespace ValnoLor.Bookmaker
{
    public class BetFairAPI : BookmakerBase
    {
        /// <summary>
        /// An odds record stores this object as JSON and parses it back later. The JSON keys are
        /// the four public property names, so renaming a property changes the stored format and
        /// breaks parsing of strings already saved.
        /// </summary>
        public class OddsInfo
        {
            string _MarketId;
            long _RunnerIndex;
            long _RunnerId;
            string _RunnerType;

            public string FullMarketId
            {
                get { return _MarketId; }
                set { _MarketId = value; }
            }
            public long MarketId
            {
                get { return _RunnerIndex; }
                set { _RunnerIndex = value; }
            }
            public long SelectionId
            {
                get { return _RunnerId; }
                set { _RunnerId = value; }
            }
            public string RunnerId
            {
                get { return _RunnerType; }
                set { _RunnerType = value; }
            }


            /// <summary>
            /// Newtonsoft serializes the public properties, not the private fields, giving an
            /// object with the keys FullMarketId, MarketId, SelectionId and RunnerId.
            /// </summary>
            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }

            /// <summary>
            /// A property missing from the input keeps its default, null for strings and 0 for
            /// longs. Malformed JSON makes Newtonsoft throw.
            /// </summary>
            public static OddsInfo FromString(string input)
            {
                return JsonConvert.DeserializeObject<OddsInfo>(input);
            }
        }

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.BetFairAPI; } }
        public override string AffiliateURL { get { return "http://valnolor.com/betfair"; } }


        /// <summary>
        /// The first two entries leave SupportedToStep unset, and the last three cap it at
        /// AutoSurfType.LoginFailed. The betfaironline.eu entry also carries a PostParameters
        /// dictionary with three entries.
        /// </summary>
        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
            {
                new DomainInformation { Domain="sports.betfair.com" , LoginUrl = "https://accountservices.betfair.com/account/login/LoginRequest.do" },
                new DomainInformation { Domain="www.betfaironline.eu" , LoginUrl = "https://identitysso.betfaironline.eu/api/login" , PostParameters = new Dictionary<string ,string>{ {"product", "www-betfaironline.eu"},{"redirectMethod","POST"},{"url","https://www.betfaironline.eu/"}  }},

                new DomainInformation { Domain="sports.betfair.it" , LoginUrl = "https://accountservices.betfair.it/account/login/LoginRequest.do" , SupportedToStep = AutoSurfType.LoginFailed },
                new DomainInformation { Domain="sports.betfair.es" , LoginUrl = "https://sports.betfair.es/login" , SupportedToStep = AutoSurfType.LoginFailed },
                new DomainInformation { Domain="sports.betfair.ro" , LoginUrl = "https://sports.betfair.ro/login" , SupportedToStep = AutoSurfType.LoginFailed }
            };

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override bool HasCommission { get { return true; } }


        /// <summary>
        /// The lowest commission equals the 0.75 that GetSpecialCommission returns for soccer Asian
        /// handicap.
        /// </summary>
        public override decimal LowestCommission { get { return 0.75m; } }
        public override decimal DefaultCommission { get { return 5m; } }
        public override decimal DefaultRounding { get { return 0.01m; } }

        /// <summary>
        /// sport is compared with the enum's name as a string, so the caller must pass exactly
        /// "Soccer" to match. Every other sport or odds type returns CommissionState.NotSet.
        /// </summary>
        public override decimal GetSpecialCommission(string sport, string oddsType)
        {
            if (sport == SportEnum.Soccer.ToString())
            {
                if (oddsType == "AsianHandicap")
                {
                    return 0.75m;
                }
            }
            return CommissionState.NotSet;
        }

        public override bool IsLimiting { get { return false; } }

        public override TZ4Net.OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromAbbreviation("GMT"); } } // No dst


        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                    {
                        SportEnum.Basketball,
                        SportEnum.Baseball,
                        SportEnum.American_Football,
                        SportEnum.IceHockey,
                        SportEnum.MixedMartialArts,
                        SportEnum.Boxing,
                        SportEnum.Soccer,
                        SportEnum.Tennis
                    };
            }
        }


        /// <summary>
        /// Table tennis has a case here although it is not in SupportedSports.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Table_Tennis:
                    return "RegularTime";

                case SportEnum.American_Football:
                    return "OvertimeIncluded";

                case SportEnum.IceHockey:
                    // The checks run in order, and a three-way market always settles on regular
                    // time. eventName must not be null. For example, "NHL Rangers v Devils" with
                    // "OverUnder" gives OvertimeIncluded, while the same market in a league not
                    // named falls through to RegularTime. "Win" includes overtime in any league.
                    if (oddsType == "Threeway")
                        return "RegularTime";
                    if (eventName.ToLower().Contains("nhl") || eventName.ToLower().Contains("ahl") || eventName.ToLower().Contains("ncaa"))
                    {
                        if (oddsType == "Win" || oddsType == "AsianHandicap" || oddsType == "OverUnder")
                            return "OvertimeIncluded";
                    }
                    // The whole lowercased name must equal this text exactly; containing it is not
                    // enough.
                    if (eventName.ToLower() == "money line (inc. ot)")
                        return "OvertimeIncluded";
                    if (oddsType == "Win")
                        return "OvertimeIncluded";

                    return "RegularTime";

                case SportEnum.Basketball:
                    return "OvertimeIncluded";

                case SportEnum.Soccer:
                    return "RegularTime";

                // Only the volleyball Win market counts extra play, and every other volleyball
                // market settles on regular time.
                case SportEnum.Volleyball:
                    if (oddsType == "Win")
                    {
                        return "OvertimeIncluded";
                    }
                    return "RegularTime";

                case SportEnum.MixedMartialArts:
                    return "RegularTime";

                case SportEnum.Boxing:
                    return "RegularTime";

                case SportEnum.Baseball:
                    return "RegularTime";

            }
            // Any sport without a case above ends here.
            return "Unknown";
        }


        /// <summary>
        /// Tennis settles by player advancing, and any sport other than tennis or baseball gets
        /// null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.PlayerAdvances.ToString();

                case SportEnum.Baseball:
                    // Events whose info contains "listed", but not "unlisted", use the five-innings-five-runs
                    // rule; all other baseball uses five innings. Info must not be null.
                    if (info.ToLower().Contains("listed") && !info.ToLower().Contains("unlisted")) return BaseballRuleEnum.FiveInningsFiveRuns.ToString();
                    return BaseballRuleEnum.FiveInnings.ToString();

            }
            return null;
        }
        /// <summary>
        /// Ranks this bookmaker at BookmakerImportanceEnum.A1.
        /// </summary>
        public override BookmakerImportanceEnum Importance { get { return BookmakerImportanceEnum.A1; } }



    }
}
