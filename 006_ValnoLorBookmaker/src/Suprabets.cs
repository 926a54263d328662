/*
 * Bookmaker settings for a London-time book, plus text-driven rule methods and a deep-link
 * builder. The rule methods lower-case the market description or info and test substrings in a
 * fixed order, so the first match wins. OddsInfo is the JSON form of a game id and an outcome id
 * stored as a string. GetDeepLink parses that string back and formats a betslip URL from its two
 * ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Suprabets : BookmakerBase
    {
        #region Implementation of IBookmakerEntity

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Suprabets; } }

        public override string AffiliateURL { get { return "https://www.valnolor.com/suprabets"; } }

        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.suprabets.com"},
        };

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override string Cookies { get { return "lang=GB;"; } }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // Every client sport except MMA. Except also drops duplicates from the source
                // sequence, and a new list is made on each read.
                return SportUtil.GetValuesForClient().Except(new List<SportEnum>
                {
                    SportEnum.MMA,
                }).ToList();
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Lower-casing makes every substring test below case-insensitive. description must not
            // be null.
            description = description.ToLower();
            // Half checks come first, so "Halftime (including overtime)" gives Half1, not
            // OvertimeIncluded.
            if (description.Contains("halftime") || description.Contains("firsthalf"))
                return GameLengthEnum.Half1.ToString();

            if (description.Contains("(including overtime)"))
                return GameLengthEnum.OvertimeIncluded.ToString();

            // Three-outcome odds types are settled on regular time before any sport test.
            if (OddsType.HasThreeOutcomes(oddsType))
                return GameLengthEnum.RegularTime.ToString();

            if (sport == SportEnum.Soccer)
                return GameLengthEnum.RegularTime.ToString();

            if (sport == SportEnum.Tennis)
            {
                // For example, "1st Set Winner" becomes "1st set winner" and gives Set1; any other
                // tennis market is RegularTime.
                if (description.Contains("1st set"))
                    return GameLengthEnum.Set1.ToString();

                return GameLengthEnum.RegularTime.ToString();
            }

            switch (sport)
            {

                case SportEnum.Baseball:
                    return GameLengthEnum.RegularTime.ToString();

                case SportEnum.Football:
                    break;

                
                case SportEnum.Basketball:
                    if (description.Contains("(regular time)"))
                        return GameLengthEnum.RegularTime.ToString();

                    // This catches overtime markers that lack the opening parenthesis, since
                    // "(including overtime)" already returned above. Basketball markets matching
                    // neither fall to Unknown, as do all Football markets.
                    if (description.Contains("including overtime)"))
                        return GameLengthEnum.OvertimeIncluded.ToString();
                    break;

                default:
                    return GameLengthEnum.Unknown.ToString();
            };
            return GameLengthEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Partial.ToString();

            if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.Nine.ToString();  

            return null;             
        }

        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            if (sport != SportEnum.Tennis)
                return null;

            // Lower-cased so "Games" and "GAMES" both match. info must not be null for tennis.
            info = info.ToLower();

            if (info.Contains("games"))
                return "Games";

            // Games is tested first, so an info holding both words gives Games, and one holding
            // neither gives null.
            if (info.Contains("sets"))
                return "Sets";	
                       
            return null;
        }

        #endregion

        #region Other

        /// <summary>
        /// JSON payload with GameId and OutcomeId, kept as a string and later turned into a betslip
        /// link.
        /// </summary>
        public class OddsInfo
        {
            public long GameId { get; set; }

            public long OutcomeId { get; set; }

            public static OddsInfo FromString(string input)
            {
                return JsonConvert.DeserializeObject<OddsInfo>(input);
            }

            public string ToString(long outcomeId)
            {
                // Sets OutcomeId on this instance before serializing, so the object keeps the last
                // outcome id passed in, and the JSON holds GameId plus that id.
                OutcomeId = outcomeId;
                return JsonConvert.SerializeObject(this);
            }

            public static string BettingUrl(string oddsInfo)
            {
                var data = FromString(oddsInfo);

                // The game id and outcome id fill the game and event query parameters. Malformed
                // JSON makes FromString throw.
                return string.Format("https://www.suprabets.com/#/add-to-betslip/?game={0}&event={1}",data.GameId,data.OutcomeId);
            }

        }

        public override string GetDeepLink(string oddsInfo, Uri uri)
        {
            // Null or empty odds info means no link. The uri argument is not used.
            if (string.IsNullOrEmpty(oddsInfo))
                return null;

            return OddsInfo.BettingUrl(oddsInfo);
        }
        #endregion
    }
}
