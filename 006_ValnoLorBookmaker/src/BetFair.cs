/*
 * Describes one bookmaker whose commission varies with the user's country. OddsInfo is a record of
 * market, selection and runner ids plus matched amounts, converted to and from JSON.
 * SupportedSports is empty, while the rule methods still map a wide set of sports, including rugby
 * and mixed martial arts, to rule names. Any country not in the commission table falls back to
 * DefaultCommission.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common;
using TZ4Net;
using Newtonsoft.Json;

namespace ValnoLor.Bookmaker
{
    public class BetFair : BookmakerBase
    {

        #region "Private attributes"
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation {Domain = "www.betfair.com"},
                new DomainInformation {Domain = "www.betfair.es"},
                new DomainInformation {Domain = "www.betfair.it"},
                new DomainInformation {Domain = "www.betfair.ro"},
                new DomainInformation {Domain = "www.betfair.se"}
            };
        #endregion

        #region "Public object"
        /// <summary>
        /// All six members are plain auto-properties, so ToString's JSON carries every one of them
        /// and FromString restores them through Newtonsoft.Json.
        /// </summary>
        public class OddsInfo
        {
            public string FullMarketId { get; set; }

            public long MarketId { get; set; }

            public long SelectionId { get; set; }

            public string RunnerId { get; set; }

            public double TotalMatchedOnMarket { get; set; }

            public double MatchedOnRunner { get; set; }

            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }

            public static OddsInfo FromString(string input)
            {
                return JsonConvert.DeserializeObject<OddsInfo>(input);
            }
        }
        #endregion

        #region "Public attributes"

        public override Common.Constants.BookmakerEnum NameEnum
        {
            get { return Common.Constants.BookmakerEnum.Betfair; }
        }

        public override string DisplayName
        {
            get
            {
                return "Betfair";
            }
        }

        public override string AffiliateURL
        {
            get
            {
                return "https://www.valnolor.com/betfair";
            }
        }

        public override bool AffiliateDeal
        {
            get
            {
                return true;
            }
        }

        public override List<DomainInformation> KnownDomains
        {
            get
            {
                return _knownDomains;
            }
        }

        #region Commission
        public override bool HasCommission
        {
            get { return true; }
        }

        /// <summary>
        /// The country table below can return 7, which is above the 6.5 default, and never goes
        /// below 2; the 0.75 lowest value is not produced by it.
        /// </summary>
        public override decimal LowestCommission
        {
            get { return 0.75m; }
        }

        public override decimal DefaultCommission
        {
            get { return 6.5m; }
        }

        /// <summary>
        /// A null or empty country, and any country outside the lists, returns DefaultCommission
        /// read through the virtual property. Matches use exact string equality: SWE gives 2.0, GBR
        /// gives 5.0 and SRB gives 7.
        /// </summary>
        public override decimal DefaultCommissionForCountry(string country)
        {
            if (string.IsNullOrEmpty(country)) return DefaultCommission;
            if (country == Common.Constants.Country.SWE)
                return 2.0m;
            // 5%
            if (country == Common.Constants.Country.GBR ||
                country == Common.Constants.Country.IRL ||
                country == Common.Constants.Country.ITA ||
                country == Common.Constants.Country.GIB ||
                country == Common.Constants.Country.MLT)
                return 5.0m;
            // 7%
            if (country == Common.Constants.Country.ALB ||
                country == Common.Constants.Country.ARM ||
                country == Common.Constants.Country.HRV ||
                country == Common.Constants.Country.MCO ||
                country == Common.Constants.Country.SRB ||
                country == Common.Constants.Country.MNE ||
                country == Common.Constants.Country.SVK)
                return 7;
            return DefaultCommission;
        }

        public override decimal DefaultRounding
        {
            get { return 0.01m; }
        }
        #endregion

        public override bool IsLimiting
        {
            get
            {
                return false;
            }
        }

        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromAbbreviation("UTC");
            }
        }

        /// <summary>
        /// Returns a new empty list on each read, although the rule methods below cover many
        /// sports.
        /// </summary>
        public override List<Common.Constants.SportEnum> SupportedSports
        {
            get
            {
                return new List<Common.Constants.SportEnum>();
            }
        }

        /// <summary>
        /// Tennis gets TennisRuleEnum.Unknown here rather than a length rule. eventName is read
        /// only for hockey, and it must be non-null when reached.
        /// </summary>
        public override string GetGameLengthRule(Common.Constants.SportEnum sport, string oddsType, string eventName)
        {
            switch (sport)
            {
                case (Common.Constants.SportEnum.Tennis):
                    return Common.Constants.TennisRuleEnum.Unknown.ToString();
                case Common.Constants.SportEnum.Rugby:
                case Common.Constants.SportEnum.MixedMartialArts:
                    return Common.Constants.SoccerRuleEnum.RegularTime.ToString();
                case Common.Constants.SportEnum.Basketball:
                    return Common.Constants.BasketballRuleEnum.OvertimeIncluded.ToString();
                case Common.Constants.SportEnum.Hockey:
                    // Three-outcome markets, and any event whose lower-cased name contains "60
                    // minute", use regular time. "Match Odds (60 Minute)" matches; other hockey
                    // markets include overtime.
                    if (Common.Constants.OddsType.HasThreeOutcomes(oddsType))
                        return Common.Constants.HockeyRuleEnum.RegularTime.ToString();
                    if (eventName.ToLower().Contains("60 minute"))
                        return Common.Constants.HockeyRuleEnum.RegularTime.ToString();
                    return Common.Constants.HockeyRuleEnum.OvertimeIncluded.ToString();
                case (Common.Constants.SportEnum.AmericanFootball):
                    return Common.Constants.HockeyRuleEnum.OvertimeIncluded.ToString();
                case (Common.Constants.SportEnum.Soccer):
                    return Common.Constants.SoccerRuleEnum.RegularTime.ToString();
                case Common.Constants.SportEnum.Handball:
                    // Only the Win odds type includes overtime for handball.
                    if (oddsType == Common.Constants.OddsType.Win)
                        return Common.Constants.HandballRuleEnum.OvertimeIncluded.ToString();
                    return Common.Constants.HandballRuleEnum.RegularTime.ToString();
                case Common.Constants.SportEnum.Boxing:
                    return Common.Constants.BoxingRuleEnum.RegularTime.ToString();
                case Common.Constants.SportEnum.Volleyball:
                    return Common.Constants.VolleyballRuleEnum.RegularTime.ToString();
                case Common.Constants.SportEnum.Baseball:
                    return Common.Constants.BaseballRuleEnum.RegularTime.ToString();
                default:
                    return Common.Constants.Rule.Unknown;
            }
        }

        /// <summary>
        /// Tennis gets TennisRuleEnum.Unknown, and every sport other than tennis and baseball
        /// returns null.
        /// </summary>
        public override string GetGameInterruptionRule(Common.Constants.SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case Common.Constants.SportEnum.Tennis:
                    return Common.Constants.TennisRuleEnum.Unknown.ToString();
                case Common.Constants.SportEnum.Baseball:
                    // Case-insensitive match on "listed", but not "unlisted", selects the major-league
                    // rule. A null info throws here.
                    if (info.ToLower().Contains("listed") && !info.ToLower().Contains("unlisted"))
                        return Common.Constants.BaseballRuleEnum.MajorLeague.ToString();
                    return Common.Constants.BaseballRuleEnum.OtherLeagues.ToString();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Tennis always yields Unknown, whatever the odds type; every other sport returns null.
        /// </summary>
        public override string GetGameCountRule(Common.Constants.SportEnum sport, string oddsType, string info)
        {
            if (sport != Common.Constants.SportEnum.Tennis) return null;

            return Common.Constants.TennisRuleEnum.Unknown.ToString();
        }

        public override Common.Constants.BookmakerImportanceEnum Importance
        {
            get
            {
                return ValnoLor.Common.Constants.BookmakerImportanceEnum.Normal;
            }
        }

        /// <summary>
        /// Together with the Normal importance above, reports this bookmaker as sharp.
        /// </summary>
        public override bool IsSharp
        {
            get
            {
                return true;
            }
        }

        #endregion
    }
}
