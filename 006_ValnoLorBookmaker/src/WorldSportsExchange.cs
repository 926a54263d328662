/*
 * Holds fixed settings for one bookmaker, including the short display name "WSEX", a New York time
 * zone and three supported sports. It maps each sport to game-length and interruption rule names
 * without reading oddsType or info.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class WorldSportsExchange : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation> {
            new DomainInformation{ Domain = "www.wsex.com" }
        };

        /// <summary>
        /// Overrides the inherited DisplayName with the short form.
        /// </summary>
        public override String DisplayName
        {
            get { return "WSEX"; }
        }

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.WSEX; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/worldsportsexchange"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("America/New_York"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get { return new List<SportEnum> { SportEnum.Soccer, SportEnum.Tennis, SportEnum.Baseball }; }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Hockey, Volleyball and Handball have cases here even though SupportedSports lists
            // only Soccer, Tennis and Baseball. Any sport without a case yields Unknown.
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Baseball:
                    return GameLengthEnum.RegularTime.ToString();

                case SportEnum.Hockey:
                case SportEnum.Volleyball:
                case SportEnum.Handball:
                    return GameLengthEnum.OvertimeIncluded.ToString();

                default:
                    return GameLengthEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Tennis here uses the Last30Mins rule and baseball the starting-pitcher rule; other
            // sports get null.
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Last30Mins.ToString();
            else if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.AllBetsOnStartingPitcher.ToString();
            else
                return null;
        }
    }
}
