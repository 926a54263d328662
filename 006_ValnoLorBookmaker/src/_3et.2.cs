/*
 * Describes one bookmaker to BookmakerBase with a UTC time zone, four supported sports and a
 * three-decimal odds format. GetGameLengthRule expects its info argument to be JSON for
 * _3etLeagueInfo and decides only from the Period field, ignoring sport and odds type. The nested
 * _3etAutoSurfData and _3etLeagueInfo types carry identifiers and league data as JSON strings
 * through Newtonsoft.Json.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class _3et : BookmakerBase
    {
        #region Properties

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum._3et; }
        }

        public override string DisplayName
        {
            get { return "3et"; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/3et"; }
        }

        /// <summary>
        /// A new list is built on every call, so DefaultDomain in the base class returns a fresh
        /// DomainInformation each time.
        /// </summary>
        public override List<DomainInformation> KnownDomains
        {
            get
            {
                return new List<DomainInformation>
                       {
                           new DomainInformation
                           {
                               Domain = "www.3et.com/"
                           }
                       };
            }
        }

        public override string OddsFormat
        {
            get { return Format.ODDSFORMAT_3DECIMALS; }
        }

        #endregion Properties

        #region Reflected Methods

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
                return new List<SportEnum>
                       {
                           SportEnum.Baseball,
                           SportEnum.Handball,
                           SportEnum.Basketball,
                           SportEnum.Soccer,
                       };
            }
        }
        /// <summary>
        /// Period must match exactly: "FULL_EVENT" gives RegularTime, "COMPLETE_EVENT"
        /// OvertimeIncluded, and "FIRST_HALF" Half1. Any other value, including a missing Period
        /// (null), gives Unknown. Malformed JSON makes DeserializeObject throw.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            _3etLeagueInfo leagueInfo = _3etLeagueInfo.FromJson(info);
            switch (leagueInfo.Period)
            {
                case "FULL_EVENT":
                    return GameLengthRule.RegularTime.ToString();
                case "COMPLETE_EVENT":
                    return GameLengthRule.OvertimeIncluded.ToString();
                case "FIRST_HALF":
                    return GameLengthRule.Half1.ToString();
            }
            return GameLengthRule.Unknown.ToString();
        }

        /// <summary>
        /// Baseball is PaidListed, and every other sport returns null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.PaidListed.ToString();
            else return null;
        }
        #endregion Reflected Methods

        #region Sub-Types

        public class _3etAutoSurfData
        {
            public string TagIds { get; set; }

            public int EventId { get; set; }

            public int MarketId { get; set; }

            public int RunnerId { get; set; }

            /// <summary>
            /// Sets RunnerId on this instance before serializing, so the object keeps the new
            /// runner id afterwards. TagIds, EventId and MarketId go into the JSON as they
            /// currently stand.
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
        /// ToJson and FromJson round-trip each other, and the property names are the JSON keys that
        /// GetGameLengthRule reads.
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
        #endregion Sub-Types

    }
}
