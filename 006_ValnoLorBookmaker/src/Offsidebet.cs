/*
 * Describes one bookmaker with a fixed session cookie and its own game rules. GetGameLengthRule
 * first honours explicit wording in the info text and only then falls back to a default per sport.
 * GetGameInterruptionRule gives a rule for Tennis and Baseball only and null for the rest. Neither
 * method lowercases info, so the phrases must match in case and info must not be null.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Offsidebet : BookmakerBase
    {
        /// <summary>
        /// Unlike the other bookmakers, this domain entry is written with a scheme and a trailing
        /// slash.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "http://en.offsidebet.com/"}
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Offsidebet; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/offsidebet"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override string Cookies
        {
            // The same cookie string is returned on every read and is sent as given.
            get { return "NET_SessionId=SESSION_ID_PLACEHOLDER"; }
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
                    SportEnum.Handball,
                    SportEnum.Boxing
                };
            }
        }

        /// <summary>
        /// Explicit wording in info wins over the sport default, and "regular time" is checked
        /// before "overtime included", so text holding both phrases gives RegularTime.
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
                    return "RegularTime";
                case SportEnum.Baseball:
                case SportEnum.Football:
                case SportEnum.Hockey:
                case SportEnum.Boxing:
                    return "OvertimeIncluded";
                case SportEnum.Basketball:
                    // Only the "Win" odds type counts overtime for Basketball: "Win" gives
                    // OvertimeIncluded, while any other type, such as a handicap, gives
                    // RegularTime.
                    if (oddsType != "Win") return "RegularTime";
                    return "OvertimeIncluded";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// oddsType and info are not read; the result depends on the sport alone.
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
    }
}
