/*
 * Describes one exchange bookmaker to the shared BookmakerBase contract. It supplies fixed
 * metadata (identity, domains, commission figures, a GMT time zone and supported sports) and two
 * rule lookups. Each lookup maps a sport, an odds type and a free-text event or info string to the
 * name of a GameLengthRule, TennisRuleEnum or BaseballRuleEnum value, returned through ToString
 * rather than as an enum. The nested OddsInfo type round-trips market and runner identifiers
 * through a JSON string. Because HasCommission returns true, the inherited IsExchange also reports
 * true.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    /*
     * Betfair Exchange (betfair.com)
     */
    public class BetFair : BookmakerBase
    {
        #region Consts
        /// <summary>
        /// Region-specific domains are exposed as constants so other code can name them, and all
        /// three also appear in _knownDomains.
        /// </summary>
        public const string DomainItaly = "www.betfair.it";
        public const string DomainSpain = "www.betfair.es";
        public const string DomainRomania = "www.betfair.ro";
        #endregion Consts

        #region Properties

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.BetfairBackLay2; }
        }

        public override string DisplayName
        {
            get { return "Betfair"; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/betfair"; }
        }

        /// <summary>
        /// Order matters: DefaultDomain in the base class returns element 0, so the first entry
        /// decides DefaultDomainComplete. The same list instance is returned on every KnownDomains
        /// call, so any change a caller makes is seen by later callers of this instance.
        /// </summary>
        readonly List<DomainInformation> _knownDomains
            = new List<DomainInformation>
                  {
                      new DomainInformation { Domain = "www.betfair.com"},
                      new DomainInformation { Domain = "www.betfaironline.eu"},
                      new DomainInformation { Domain = DomainItaly},
                      new DomainInformation { Domain = DomainSpain},
                      new DomainInformation { Domain = DomainRomania}
                  };

        public override List<DomainInformation> KnownDomains
        {
            get
            {
                return _knownDomains;
            }
        }

        #endregion Properties

        #region Reflected Methods

        public override bool HasCommission
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Overrides the base value of 0, and no unit conversion is done here or in
        /// DefaultCommission.
        /// </summary>
        public override decimal LowestCommission
        {
            get
            {
                return 0.75m;
            }
        }

        public override decimal DefaultCommission
        {
            get
            {
                return 5m;
            }
        }

        /// <summary>
        /// Overrides the base rounding of 1m with a hundredth.
        /// </summary>
        public override decimal DefaultRounding
        {
            get { return 0.01m; }
        }

        /// <summary>
        /// Overrides the base default of true.
        /// </summary>
        public override bool IsLimiting
        {
            get { return false; }
        }

        /// <summary>
        /// A new OlsonTimeZone is looked up on each get. The base class subtracts CET's offset from
        /// this zone's: with GMT at UTC+0 and CET at UTC+1, TZOffsetCET is −1 hour.
        /// </summary>
        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromAbbreviation("GMT");
            }
        }

        /// <summary>
        /// A fresh list is built on every call, so callers may change it freely, and Supports in
        /// the base class calls this getter once per check.
        /// </summary>
        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                       {
                           SportEnum.Basketball,
                           SportEnum.Baseball,
                           SportEnum.Handball,
                           SportEnum.Icehockey,
                           SportEnum.Fighting,
                           SportEnum.Tabletennis,
                           SportEnum.Soccer,
                           SportEnum.Tennis
                       };
            }
        }
        /// <summary>
        /// Sports without a case in the switch yield "Unknown" rather than throwing.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Football:
                    return GameLengthRule.RegularTime.ToString();

                case SportEnum.Handball:
                    return GameLengthRule.OvertimeIncluded.ToString();

                // Ice hockey checks run in order and the first match wins. Three-way odds are
                // always regular time. Next, nhl, ahl or ncaa anywhere in the lower-cased event
                // name makes win, Asian handicap and over/under overtime-included. Then the exact
                // name "money line (inc. ot)" is checked, then any remaining win odds. Example:
                // OverUnder with "AHL Playoffs" gives OvertimeIncluded, while OverUnder with "KHL"
                // gives RegularTime. eventName must not be null once past the three-way check.
                case SportEnum.Icehockey:
                    if (oddsType == OddsType.ThreeWay)
                        return GameLengthRule.RegularTime.ToString();
                    if (eventName.ToLower().Contains("nhl") || eventName.ToLower().Contains("ahl") || eventName.ToLower().Contains("ncaa"))
                    {
                        if (oddsType == OddsType.Win || oddsType == OddsType.AsianHandicap || oddsType == OddsType.OverUnder)
                            return GameLengthRule.OvertimeIncluded.ToString();
                    }

                    if (eventName.ToLower() == "money line (inc. ot)")
                        return GameLengthRule.OvertimeIncluded.ToString();

                    if (oddsType == OddsType.Win) //Betfair seems to treat most ice hockey games as overtime included.
                        return GameLengthRule.OvertimeIncluded.ToString();
                    return GameLengthRule.RegularTime.ToString();

                case SportEnum.Basketball:
                    return GameLengthRule.OvertimeIncluded.ToString();
                case SportEnum.Soccer:
                    return GameLengthRule.RegularTime.ToString();
                // Volleyball odds equal to the literal "Win" include overtime, and every other
                // volleyball odds type is regular time.
                case SportEnum.Volleyball:
                    if (oddsType == "Win")
                    {
                        return GameLengthRule.OvertimeIncluded.ToString();
                    }
                    return GameLengthRule.RegularTime.ToString();
                case SportEnum.Fighting:
                    return GameLengthRule.RegularTime.ToString();
                case SportEnum.Tabletennis:
                    return GameLengthRule.RegularTime.ToString();
                case SportEnum.Baseball:
                    return GameLengthRule.RegularTime.ToString();
                default:
                    return GameLengthRule.Unknown.ToString();
            }
        }

        /// <summary>
        /// oddsType is not read, and every sport other than tennis and baseball yields null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.ResultIsValid.ToString();
                case SportEnum.Baseball:
                    // "listed" appears inside "unlisted", so an info string containing "unlisted"
                    // is excluded from PaidListed. info must not be null for baseball.
                    if (info.ToLower().Contains("listed") && !info.ToLower().Contains("unlisted"))
                        return BaseballRuleEnum.PaidListed.ToString();
                    return BaseballRuleEnum.PaidUnlisted.ToString();
            }
            return null;
        }

        public override BookmakerImportanceEnum Importance
        {
            get
            {
                return BookmakerImportanceEnum.High;
            }
        }
        #endregion Reflected Methods

        #region Sub-Types

        /// <summary>
        /// Identifies one runner in one market. A value written by ToString can be restored by
        /// FromString, and the property names are the JSON keys, so renaming them stops strings
        /// produced before the rename from filling those properties.
        /// </summary>
        public class OddsInfo
        {
            public string FullMarketId { get; set; }
            public long MarketId { get; set; }
            public long SelectionId { get; set; }
            public string RunnerId { get; set; }

            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }

            /// <summary>
            /// Malformed JSON makes Newtonsoft throw.
            /// </summary>
            public static OddsInfo FromString(string input)
            {
                return JsonConvert.DeserializeObject<OddsInfo>(input);
            }
        }

        #endregion Sub-Types
    }
}
