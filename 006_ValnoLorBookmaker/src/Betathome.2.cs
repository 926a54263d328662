/*
 * Describes one bookmaker through fixed BookmakerBase overrides and carries OddsInfo, a
 * JSON-serialisable holder for an odds identifier. The identifier is a composite OddsID string
 * from which event, market and outcome parts are split on demand. GetGameLengthRule lowercases
 * info first and then tests numeric markers, the number of outcomes and the odds type in a fixed
 * order per sport. GetGameInterruptionRule ignores everything but the sport.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Odds;
using ValnoLor.Common.Sports;
using ValnoLor.Logging;

using TZ4Net;
using ValnoLor.Bookmaker.Base;
using Newtonsoft.Json;
using ValnoLor.Common.Exceptions;

namespace ValnoLor.Bookmaker
{
    public class BetAtHome : BookmakerBase
    {
        /// <summary>
        /// OddsID holds three underscore-separated parts; for example "12_34_56" gives EventID
        /// "12", MarketID "34" and OutcomeID "56". The parts are split again on every read and
        /// carry JsonIgnore, so JSON stores only OddsID.
        /// </summary>
        public class OddsInfo
        {
            public string OddsID { get; set; }
            [JsonIgnore]
            public string EventID { get { return OddsID.Split("_".ToCharArray())[0]; } }
            [JsonIgnore]
            public string MarketID { get { return OddsID.Split("_".ToCharArray())[1]; } }
            /// <summary>
            /// With fewer than three parts, MarketID or OutcomeID throws IndexOutOfRangeException,
            /// and a null OddsID makes all three throw.
            /// </summary>
            [JsonIgnore]
            public string OutcomeID { get { return OddsID.Split("_".ToCharArray())[2]; } }
            public override string ToString() { return JsonConvert.SerializeObject(this); }
            /// <summary>
            /// Only OddsID is restored from JSON; the three parts are then derived from it as on
            /// any other instance.
            /// </summary>
            public static OddsInfo FromString(string input) { return JsonConvert.DeserializeObject<OddsInfo>(input); }
        }

        /// <summary>
        /// Each entry pairs a host with the page stored as its LoginUrl.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() {
            new DomainInformation(){ Domain = "www.bet-at-home.com", LoginUrl = "https://www.bet-at-home.com/en/sport"},
            new DomainInformation(){ Domain = "si.bet-at-home.com", LoginUrl = "https://sl.bet-at-home.com/sl/sport"},
            new DomainInformation(){ Domain = "sl.bet-at-home.com", LoginUrl = "https://sk.bet-at-home.com/sk/sport"},
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.BetAtHome; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/bet-at-home"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/Malta"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>() { SportEnum.Boxing, SportEnum.Volleyball, SportEnum.Baseball, SportEnum.Cricket, SportEnum.Football, SportEnum.MartialArts, SportEnum.Golf, SportEnum.Tennis, SportEnum.Darts };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Lowercasing once makes every Contains check below case-insensitive; a null info
            // throws here, before the sport is examined.
            info = info.ToLowerInvariant();

            switch (sport)
            {
                case SportEnum.Boxing:
                    if (OddsType.HasThreeOutcomes(oddsType)) return GameLengthRuleEnum.RegularTime.ToString();
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Cricket:
                    if (OddsType.HasThreeOutcomes(oddsType)) return GameLengthRuleEnum.RegularTime.ToString();
                    // Outside three-outcome markets, cricket info containing "nba" includes
                    // overtime and anything else stays regular time.
                    if (info.Contains("nba")) return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Football:
                    // These numeric markers are tested before the odds type, so a match overrides
                    // both the three-outcome check and the Win check below.
                    if (info.Contains("5722")) return GameLengthRuleEnum.RegularTime.ToString();
                    if (info.Contains("5476")) return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    if (OddsType.HasThreeOutcomes(oddsType)) return GameLengthRuleEnum.RegularTime.ToString();

                    // Win markets include overtime; every other football market stays regular
                    // time.
                    if (oddsType == OddsTypeEnum.Win) 
                    { 
                        return GameLengthRuleEnum.OvertimeIncluded.ToString(); }
                    else
                    {
                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
                case SportEnum.Golf:
                    // Info containing any of these four markers selects the first half; any other
                    // golf info is regular time.
                    if (info.Contains("5688") || info.Contains("5614") || info.Contains("5670") || info.Contains("5687")) 
                        return GameLengthRuleEnum.Half1.ToString(); // 1st Half
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Tennis:
                    return GameLengthRuleEnum.RegularTime.ToString();
            }

            // Volleyball, MartialArts and Darts are supported but have no case, so they return the
            // literal "Unknown".
            return "Unknown";
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Baseball gets NineInnings whatever oddsType or info hold; sports other than Tennis
            // and Baseball get null.
            if (sport == SportEnum.Tennis) return TennisRuleEnum.TeamWithMostSetsWin.ToString();
            else if (sport == SportEnum.Baseball) return BaseballRuleEnum.NineInnings.ToString();
            else return null;
        }
    }
}
