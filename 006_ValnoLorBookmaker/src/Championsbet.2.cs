/*
 * Describes a bookmaker with one domain, an empty cookie string, London time and nine supported
 * sports. The game-length rule first obeys wording in info that names the rule and then falls back
 * to a default for the sport. The interruption rule depends only on the sport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TZ4Net;
using ValnoLor.Common.Constants;
using ValnoLor.Common;

namespace ValnoLor.Bookmaker
{
    public class Championsbet : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Championsbet; } }
        public override string AffiliateURL { get { return "http://valnolor.com/championsbet"; } }
        



        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
            {
                new DomainInformation { Domain="www.championsbet.net" },
            };

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        /// <summary>
        /// Overrides Cookies with an empty string rather than keeping the base value.
        /// </summary>
        public override string Cookies { get { return ""; } }

        /// <summary>
        /// Europe/London is a named Olson zone, so these times follow UK daylight saving.
        /// </summary>
        public override TZ4Net.OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); } }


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
                        SportEnum.Boxing,
                        SportEnum.Volleyball
                    };
            }
        }


        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Matching is case-sensitive on the raw info, so "Regular Time" does not match. If
            // both phrases appear, "regular time" wins. info must not be null.
            if (info.Contains("regular time")) return "RegularTime";
            else if (info.Contains("overtime included")) return "OvertimeIncluded";
            switch (sport)
            {

                // American football, basketball, ice hockey, volleyball, mixed martial arts and
                // boxing are supported but have no default here. They give Unknown unless info
                // names the rule.
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Baseball:
                    return "RegularTime";
            }
            return "Unknown";

        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.SetsOnly.ToString();
                case SportEnum.Baseball:
                    return BaseballRuleEnum.FiveInnings.ToString();
            }
            return null;
        }

    }
}
