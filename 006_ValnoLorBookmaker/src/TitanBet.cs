/*
 * Describes one bookmaker with a login URL, a UTC time zone and its own game rules.
 * GetGameLengthRule lowercases info and, for Basketball, decides first by odds type and then by
 * overtime phrases in the text. GetGameInterruptionRule returns a rule name for Tennis and
 * Baseball and null for every other sport. info must not be null in either method, since it is
 * lowercased first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class TitanBet : BookmakerBase
    {
        #region Private properties

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.titanbet.com"}
        };
        #endregion

        #region Public properties

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Titanbet; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/titanbet"; }
        }

        public override string LoginURL
        {
            get { return "http://sports.titanbet.com/en/"; }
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
                return new List<SportEnum>() {
                    SportEnum.Football,
                    SportEnum.Baseball,
                    SportEnum.Hockey,
                    SportEnum.Basketball,
                    SportEnum.Soccer,
                    SportEnum.Tennis,
                    SportEnum.Boxing,
                    SportEnum.Volleyball,
                    SportEnum.Handball,
                    SportEnum.MMA
                };
            }
        }

        /// <summary>
        /// Sports absent from the switch, such as Boxing, Volleyball and Handball, give "Unknown"
        /// even though SupportedSports lists them.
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
                    // Threeway and DoubleChance markets are always regular time, even if info
                    // mentions overtime.
                    if (oddsType == "Threeway" || oddsType == "DoubleChance")
                    {
                        return "RegularTime";
                    }
                    else if (StringHelper.ContainsAny(info, new string[] { "ot included", "inc. overtime", "incl. ot and penalties" }))
                    {
                        // FT/OT Win
                        return "OvertimeIncluded";
                    }

                    return "RegularTime";
                case SportEnum.Soccer:
                case SportEnum.Tennis:
                case SportEnum.Baseball:
                    return "RegularTime";
                case SportEnum.MMA:
                    // MMA is kept as its own case but gives the same result as the group above.
                    return "RegularTime";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Example: Tennis gives CancelLiveBetsCarryOverSet and Baseball gives NoRecalculation; any
        /// other sport gives null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            info = info.ToLowerInvariant();

            if (sport == SportEnum.Tennis)
            {
                return TennisRuleEnum.CancelLiveBetsCarryOverSet.ToString();
            }
            else if (sport == SportEnum.Baseball)
            {
                return BaseballRuleEnum.NoRecalculation.ToString();
            }

            return null;
        }
        #endregion
    }
}
