/*
 * Describes one bookmaker with an empty cookie string, a London time zone and its own game rules.
 * GetGameLengthRule honours explicit wording in info before a default per sport, and
 * GetGameInterruptionRule gives a rule for Tennis and Baseball only. Neither method lowercases
 * info, so the phrases match case-sensitively and info must not be null. It does not name a
 * bookmaker as its clone source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class SportingbetGR : BookmakerBase
    {
        #region Private properties

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.sportingbet.gr"}
        };
        #endregion

        #region Public properties

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.SportingbetGR; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/sportingbetgr"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override string Cookies
        {
            // An empty string is returned rather than null, so callers get no cookies but still
            // receive a string.
            get { return ""; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>() {
                    SportEnum.Tennis,
                    SportEnum.Soccer,
                    SportEnum.Hockey,
                    SportEnum.Football,
                    SportEnum.Basketball,
                    SportEnum.Baseball,
                    SportEnum.Volleyball,
                    SportEnum.Handball
                };
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// "regular time" is tested before "overtime included", so info holding both phrases gives
        /// RegularTime.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // If it specifies, then use the specified odds!
            if (info.Contains("regular time")) return "RegularTime";
            else if (info.Contains("overtime included")) return "OvertimeIncluded";

            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Volleyball:
                case SportEnum.Handball:
                // Baseball is grouped with the regular-time sports here, so its default is
                // RegularTime.
                case SportEnum.Baseball:
                    return "RegularTime";
                case SportEnum.Football:
                case SportEnum.Hockey:
                    return "OvertimeIncluded";
                case SportEnum.Basketball:
                    // Example: oddsType "Win" gives OvertimeIncluded for Basketball; "Threeway" or
                    // any other type gives RegularTime.
                    if (oddsType != "Win") return "RegularTime";
                    return "OvertimeIncluded";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// The result depends on the sport alone; oddsType and info are ignored.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.KeepLiveBets.ToString();
                case SportEnum.Baseball:
                    return BaseballRuleEnum.NoRecalculationOrEarlyStarting.ToString();
                default:
                    return null;
            }
        }
        #endregion
    }
}
