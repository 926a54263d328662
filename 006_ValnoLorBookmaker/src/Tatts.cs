/*
 * Gives BookmakerBase this bookmaker's fixed details: domain, display name, affiliate and login
 * links, UTC time zone and nine supported sports. The two rule methods decide mostly from the
 * sport. Three-way odds force regular time for the sports that otherwise count overtime, and
 * baseball's interruption rule depends on words in info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ValnoLor.Bookmaker
{
    public class Tatts : BookmakerBase
    {
        /// <summary>
        /// A single-entry list shared through KnownDomains. The domain has no www prefix.
        /// </summary>
        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                                                             {
                                                                 new DomainInformation
                                                                     {
                                                                         Domain = "tatts.com"
                                                                     }
                                                             };

        #region Overrides of BookmakerBase

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Tatts; }
        }

        public override string DisplayName
        {
            get { return "Tatts"; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/tatts"; }
        }

        public override string LoginURL
        {
            get { return "https://tatts.com/sports/"; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // Built anew on each read. IceHockey is not listed here, although
                // GetGameLengthRule handles it.
                return new List<SportEnum>()
                           {
                               SportEnum.FootballUSA,
                               SportEnum.FootballAus,
                               SportEnum.Baseball,
                               SportEnum.Basketball,
                               SportEnum.RugbyLeague,
                               SportEnum.RugbyU,
                               SportEnum.Soccer,
                               SportEnum.Tennis,
                               SportEnum.Racing
                           };
            }
        }

        /// <summary>
        /// info is not read here, so a null info is accepted.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                // For these six sports, only an oddsType equal to OddsType.Threeway gives
                // RegularTime. Any other odds type, including null, counts overtime.
                case SportEnum.Basketball:
                case SportEnum.FootballUSA:
                case SportEnum.IceHockey:
                case SportEnum.RugbyU:
                case SportEnum.RugbyLeague:
                case SportEnum.FootballAus:
                    if (oddsType == OddsType.Threeway)
                        return GameLengthRuleEnum.RegularTime.ToString();
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                // Racing is supported but lands here and gets Unknown.
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        /// <summary>
        /// Sports other than Tennis and Baseball leave the switch and get null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.MatchResult.ToString();
                // Example: "listed pitchers" gives PlacedBeforeGameStart, while "pitchers
                // unlisted" and "Listed" with a capital L both give FirstPitch.
                case SportEnum.Baseball:
                    // info must not be null for baseball, or Contains throws. The match on
                    // "listed" is case-sensitive, and "unlisted" is excluded.
                    return info.Contains("listed") && !info.Contains("unlisted") ? BaseballRuleEnum.PlacedBeforeGameStart.ToString() : BaseballRuleEnum.FirstPitch.ToString();
            }
            return null;
        }
        #endregion
    }
}
