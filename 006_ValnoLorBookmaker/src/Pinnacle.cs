/*
 * Configures a sharp, non-limiting bookmaker with UTC time, UTF-8 pages, three-decimal odds
 * rounded to 0.01 and ten supported sports. A nested AutoSurfData type carries sport, league and
 * event ids as a JSON string so they can be stored and rebuilt. The rule lookups lower-case their
 * text argument. Game length is resolved per sport, baseball interruption by whether info is
 * empty, and tennis counting by set or game markers in the market text.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;

namespace ValnoLor.Bookmaker
{
    public class Pinnacle : BookmakerBase
    {
        /// <summary>
        /// Holds the three ids needed to locate an event. ToString and the string constructor are
        /// inverses, so new AutoSurfData(d.ToString()) restores the same ids.
        /// </summary>
        public class AutoSurfData
        {
            public long SportId { get; set; }

            public long LeagueId { get; set; }

            public long EventId { get; set; }

            public AutoSurfData()
            {}

            public AutoSurfData(string json)
            {
                // Ids missing from the JSON stay 0. Json.NET deserialises into a temporary object,
                // and its values are then copied onto this instance.
                AutoSurfData json2 = JsonConvert.DeserializeObject<AutoSurfData>(json);
                this.SportId = json2.SportId;
                this.LeagueId = json2.LeagueId;
                this.EventId = json2.EventId;
            }

            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }
        }

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.pinnacle.com" },
            new DomainInformation { Domain = "www.pinnacle.se" },
        };

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Pinnacle; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/pinnacle"; } }
        public override bool AffiliateDeal { get { return true; } }
        public override List<DomainInformation> KnownDomains { get { return this._knownDomains; } }
        public override decimal DefaultRounding { get { return 0.01M; } }
        public override bool IsLimiting { get { return false; } }
        public override string OddsFormat { get { return Format.ODDSFORMAT_3DECIMALS; } }
        public override System.Text.Encoding Encoding { get { return System.Text.Encoding.UTF8; } }
        public override TZ4Net.OlsonTimeZone TimeZone { get { return TZ4Net.OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); } }
        public override List<SportEnum> SupportedSports { get { return new List<SportEnum> { SportEnum.Tennis, SportEnum.Football, SportEnum.Basketball, SportEnum.MMA, SportEnum.Hockey, SportEnum.Rugby, SportEnum.Volleyball, SportEnum.Futsal, SportEnum.Baseball, SportEnum.Boxing }; } }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
        {
            // These are plain string literals matching the enum names. Sports outside the cases,
            // such as ESports, keep "Unknown".
            var res = "Unknown";
            eventName = eventName.ToLower();
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Football:
                case SportEnum.Baseball:
                case SportEnum.Boxing:
                    res = "RegularTime";
                    break;

                case SportEnum.Basketball:
                case SportEnum.MMA:
                    res = "OvertimeIncluded";
                    break;

                case SportEnum.Hockey:
                    // Hockey includes overtime only when the lower-cased event name carries "ot
                    // incl", as in "Match (OT incl)".
                    if (eventName.Contains("ot incl"))
                        res = "OvertimeIncluded";
                    else
                        res = "RegularTime";
                    break;

                case SportEnum.Rugby:
                case SportEnum.Volleyball:
                case SportEnum.Futsal:
                    res = "OvertimeIncluded";
                    break;
            }
            return res;
        }
        
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis: return TennisRuleEnum.Refund.ToString();
                case SportEnum.Baseball:
                    // Null or empty info gives RunOfTheGame, and any text marks a NoAction market.
                    if (string.IsNullOrEmpty(info))
                        return BaseballRuleEnum.RunOfTheGame.ToString();
                    return BaseballRuleEnum.NoAction.ToString();
            }
            return null;
        }

        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            // info is lower-cased before the sport check, so it must be non-null even for
            // non-tennis calls.
            info = info.ToLower();
            if (sport != SportEnum.Tennis)
                return null;
            // The closing parenthesis ties each match to a bracketed unit: "Handicap (Sets)" gives
            // Sets and "Total (Games)" gives Games. Unmarked handicap and over/under markets
            // default to Games, and anything else gets null.
            if (info.Contains("sets)"))
                return SetsGamesEnum.Sets.ToString();
            if (info.Contains("games)"))
                return SetsGamesEnum.Games.ToString();
            if (oddsType == OddsType.AsianHandicap || oddsType == OddsType.OverUnder)
                return SetsGamesEnum.Games.ToString();
            return null;
        }
        
        public override BookmakerImportanceEnum Importance { get { return BookmakerImportanceEnum.High; } }

        public override bool IsSharp { get { return true; } }
    }
}
