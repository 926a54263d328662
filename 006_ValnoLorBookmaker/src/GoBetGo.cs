/*
 * Describes one bookmaker with its own game rules and no clone source. Callers pass a sport, an
 * odds type and a free-text info string to GetGameLengthRule and GetGameInterruptionRule, and get
 * back rule names as strings. Both methods lowercase info first, so info must not be null. The
 * nested OddsInfo carries numeric identifiers for one odd and round-trips them through JSON text.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class GoBetGo : BookmakerBase
    {
        #region Private properties

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.gobetgo.com"}
        };
        #endregion

        #region Public properties

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.GoBetGo; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/gobetgo"; }
        }

        public override string LoginURL
        {
            get { return "http://gobetgo.com/"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // A fresh list is built on each read, so a caller that changes it does not change
                // later results.
                return new List<SportEnum>() {
                    SportEnum.Football,
                    SportEnum.Baseball,
                    SportEnum.Hockey,
                    SportEnum.Basketball,
                    SportEnum.Soccer,
                    SportEnum.Tennis
                };
            }
        }

        /// <summary>
        /// Football and Hockey always count overtime; Basketball counts it only when the lowercased
        /// info starts with "ot "; Soccer, Tennis and Baseball are regular time. Any other sport
        /// gives "Unknown". oddsType is not consulted.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            info = info.ToLowerInvariant();

            switch (sport)
            {
                case SportEnum.Football:
                case SportEnum.Hockey:
                    return "OvertimeIncluded";
                case SportEnum.Basketball:
                    // Example: info "OT Lakers - Celtics" lowercases to "ot lakers - celtics" and
                    // gives OvertimeIncluded, while "Otters - Lakers" has no space after "ot" and
                    // gives RegularTime.
                    if (info.StartsWith("ot "))
                        return "OvertimeIncluded";
                    return "RegularTime";
                case SportEnum.Soccer:
                case SportEnum.Tennis:
                case SportEnum.Baseball:
                    return "RegularTime";
                default:
                    return "Unknown";
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            info = info.ToLowerInvariant();

            if (sport == SportEnum.Tennis)
            {
                // Only Tennis and Baseball have an interruption rule here; the enum value is
                // returned as its name string.
                return TennisRuleEnum.KeepLiveBets.ToString();
            }
            else if (sport == SportEnum.Baseball)
            {
                return BaseballRuleEnum.NoRecalculation.ToString();
            }

            // Null means no interruption rule for every other sport.
            return null;
        }
        #endregion

        #region Classes

        /// <summary>
        /// Holds five integer identifiers for one odd, from sport down to the individual odd;
        /// ToString and FromString are inverses, so a stored string rebuilds the same values.
        /// </summary>
        public class OddsInfo
        {
            public int SportId { get; set; }

            public int EventId { get; set; }

            public int MatchId { get; set; }

            public int BetId { get; set; }

            public int OddId { get; set; }

            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }

            public static OddsInfo FromString(string json)
            {
                return JsonConvert.DeserializeObject<OddsInfo>(json);
            }
        }
        #endregion
    }
}
