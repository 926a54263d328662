/*
 * Describes a bookmaker with two domains, an empty cookie string, Paris time and eight supported
 * sports. The game-length rule obeys explicit case-sensitive phrases in info before falling back
 * to defaults for the sport. For American football, basketball and ice hockey, those defaults
 * depend on the odds type. Tennis settles only on a completed match, and baseball uses five
 * innings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common;
using TZ4Net;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class Meridianbet : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Meridianbet; } }

        public override string AffiliateURL { get { return "http://valnolor.com/meridianbet"; } }
        
        

        /// <summary>
        /// Both domains share this one bookmaker description.
        /// </summary>
        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
            {
                new DomainInformation { Domain="www.meridianbet.com" },
                new DomainInformation { Domain="www.meridianbet.gr" },
            };

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override string Cookies { get { return ""; } }

        /// <summary>
        /// Europe/Paris is a named Olson zone, so these times follow central European daylight
        /// saving.
        /// </summary>
        public override TZ4Net.OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/Paris"); } }


        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                    {
                        SportEnum.Tennis,
                        SportEnum.Soccer,
                        SportEnum.American_Football,
                        SportEnum.Basketball,
                        SportEnum.IceHockey,
                        SportEnum.Baseball,
                        SportEnum.MixedMartialArts,
                        SportEnum.Boxing
                    };
            }
        }


        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // info must not be null. Matching is case-sensitive, and "regular time" wins if both
            // phrases appear.
            if (info.Contains("regular time")) return "RegularTime";
            else if (info.Contains("overtime included")) return "OvertimeIncluded";

            switch (sport)
            {
                case SportEnum.American_Football:
                case SportEnum.Basketball:
                    // Markets that OddsType.HasThreeOutcomes counts as three-way settle on regular
                    // time, and all other markets in these two sports include overtime.
                    if (OddsType.HasThreeOutcomes(oddsType)) return "RegularTime";
                    return "OvertimeIncluded";

                case SportEnum.IceHockey:
                    // Only the exact odds type "Win" counts overtime in hockey. Every other hockey
                    // market, such as "OverUnder", settles on regular time.
                    if (oddsType == "Win")
                    {
                        return "OvertimeIncluded";
                    }
                    return "RegularTime";

                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Boxing:
                case SportEnum.MixedMartialArts:
                case SportEnum.Baseball:
                    return "RegularTime";

            }
            // A sport without a case, such as volleyball, gives Unknown when info names no rule.
            return "Unknown";

        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.MatchCompleted.ToString();
                case SportEnum.Baseball:
                    return BaseballRuleEnum.FiveInnings.ToString();
            }
            return null;
        }

    }
}
