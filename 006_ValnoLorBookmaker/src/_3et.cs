/*
 * Configures a bookmaker flagged as an affiliate deal, a broker and sharp, with three-decimal odds
 * formatting, a UTC time zone and four supported sports. Its game length rule does not read free
 * text. Instead it expects info to be the JSON form of _3etLeagueInfo, and maps that object's
 * Period string to a rule name. _3etAutoSurfData is serialized and parsed with the same JSON
 * library.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ValnoLor.Bookmaker.OddsProvider;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class _3et : BookmakerBase
    {
        public override string DisplayName
        {
            get
            {
                return "3et";
            }
        }

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum._3et; }
        }

        public override string AffiliateURL =>
            "https://www.valnolor.com/3et";

        public override bool AffiliateDeal
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Unlike the other bookmakers here, each read builds a new list with a new
        /// DomainInformation, so edits to a returned list never persist.
        /// </summary>
        public override List<DomainInformation> KnownDomains
        {
            get
            {
                return new List<DomainInformation>()
            {
                new DomainInformation() {Domain = "www.3et.com"}
            };
            }
        }

        public override string OddsFormat
        {
            get
            {
                return Format.ODDSFORMAT_3DECIMALS;
            }
        }

        public override bool IsBroker
        {
            get
            {
                return true;
            }
        }

        public override bool IsSharp
        {
            get
            {
                return true;
            }
        }

        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromAbbreviation("UTC");
            }
        }

        public override List<SportEnum> SupportedSports
        {
            get 
            {
                return new List<SportEnum>()   
                {
                    SportEnum.Baseball,
                    SportEnum.IceHockey,
                    SportEnum.Boxing,
                    SportEnum.Football
                };
            }
        }


        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // info is expected to be JSON in the shape _3etLeagueInfo.ToJson writes. For example,
            // {"EventName":"A v B","Period":"COMPLETE_EVENT"} parses with that Period and yields
            // OvertimeIncluded.
            _3etLeagueInfo leagueInfo = _3etLeagueInfo.FromJson(info);

            // The comparison is case-sensitive and exact: a Period of "full_event", a null Period
            // or any other text gives "Unknown".
            switch (leagueInfo.Period)
            {
                case "FULL_EVENT":
                    return ValnoLor.Common.Constants.GameLengthRuleEnum.RegularTime.ToString();
                case "COMPLETE_EVENT":
                    return ValnoLor.Common.Constants.GameLengthRuleEnum.OvertimeIncluded.ToString();
                case "FIRST_HALF":
                    return ValnoLor.Common.Constants.GameLengthRuleEnum.Half1.ToString();

                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Only baseball has an interruption rule ("Action"). Tennis and every other sport
            // return null.
            if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.Action.ToString();
            else
                return null;
        }

        /// <summary>
        /// Carries tag ids and integer event, market and runner ids. FromString restores an
        /// instance from the JSON that GetOddsInfo writes.
        /// </summary>
        public class _3etAutoSurfData
        {
            public string TagIds { get; set; }
            public int EventId { get; set; }
            public int MarketId { get; set; }
            public int RunnerId { get; set; }

            /// <summary>
            /// Overwrites RunnerId on this instance before serializing, so one object can produce
            /// JSON for several runners in turn, keeping the last id afterwards.
            /// </summary>
            public string GetOddsInfo(int runnerId)
            {
                RunnerId = runnerId;
                return JsonConvert.SerializeObject(this);
            }

            public static _3etAutoSurfData FromString(string json)
            {
                return JsonConvert.DeserializeObject<_3etAutoSurfData>(json);
            }
        }

        /// <summary>
        /// The JSON produced by ToJson is what GetGameLengthRule expects as its info argument, and
        /// FromJson reads it back.
        /// </summary>
        public class _3etLeagueInfo
        {
            public string EventName { get; set; }
            public string Period { get; set; }

            public string ToJson()
            {
                return JsonConvert.SerializeObject(this);
            }

            public static _3etLeagueInfo FromJson(string json)
            {
                return JsonConvert.DeserializeObject<_3etLeagueInfo>(json);
            }
        }
    }
}
