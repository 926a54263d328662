/*
 * Bookmaker settings on Stockholm time with six supported sports, plus rule methods and a nested
 * AutoSurfData that round-trips a market id and a selection through JSON. Game length first
 * compares the description with two fixed code strings, then checks for three-outcome odds types,
 * then uses a per-sport default.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Tipbet : BookmakerBase
    {
        #region Implementation of IBookmakerEntity

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Tipbet; } }

        public override string AffiliateURL { get { return "https://www.valnolor.com/tipbet"; } }

        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.tipbet.com"},
        };

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override string Cookies { get { return "lang=GB;"; } }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/Stockholm"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                {
                    SportEnum.Football, SportEnum.Baseball, SportEnum.Hockey, SportEnum.Basketball, SportEnum.Soccer,
                    SportEnum.Tennis
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {

            // The description is compared as an exact string, not searched: "42" gives Half1 and
            // "10" gives RegularTime, before the odds type is looked at.
            if (description == "42")
                return GameLengthEnum.Half1.ToString();

            if (description == "10")
                return GameLengthEnum.RegularTime.ToString();

            // Three-outcome odds types are RegularTime for every sport when neither code matched.
            if (OddsType.HasThreeOutcomes(oddsType))
                return GameLengthEnum.RegularTime.ToString();

            // Per-sport default: Hockey includes overtime, Football leaves the switch for Unknown,
            // and the other listed sports are RegularTime. A sport not listed gives Unknown.
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Handball:
                case SportEnum.Ping_Pong:
                case SportEnum.Baseball:
                    return GameLengthEnum.RegularTime.ToString();
                case SportEnum.Hockey:
                    return GameLengthEnum.OvertimeIncluded.ToString();
                case SportEnum.Football:
                    break;
                case SportEnum.Basketball:
                    return GameLengthEnum.RegularTime.ToString();
            }
            return GameLengthEnum.Unknown.ToString();
        }

        /// <summary>
        /// Tennis gets Partial. Every other sport, Baseball included, gets null, because the
        /// Baseball branch returns nothing.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
            {
                return TennisRuleEnum.Partial.ToString();
            }
            if (sport == SportEnum.Baseball)
            {

            }

            return null;             
        }


        #endregion

        #region AutoSurf

        /// <summary>
        /// Holds a market id and a selection, serialized by Json.NET into an object with MarketId
        /// and Selection properties.
        /// </summary>
        public class AutoSurfData
        {
            public int MarketId { get; set; }

            public string Selection { get; set; }

            public AutoSurfData(int marketId)
            {
                MarketId = marketId;
            }

            /// <summary>
            /// Stores the selection on this instance and then serializes it. One instance built for
            /// a market can therefore produce a string per selection, keeping the last one given.
            /// </summary>
            public string ToString(string selection)
            {
                Selection = selection;
                return JsonConvert.SerializeObject(this);
            }
            
            /// <summary>
            /// With no parameterless constructor, Json.NET builds the object through the marketId
            /// constructor, matching the parameter to the MarketId property by name.
            /// </summary>
            public static AutoSurfData FromString(string serialized)
            {
                var data = JsonConvert.DeserializeObject<AutoSurfData>(serialized);
                return data;
            }
        }

        #endregion
    }
}
