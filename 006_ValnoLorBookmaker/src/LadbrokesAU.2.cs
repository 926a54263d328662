/*
 * Describes a bookmaker with one domain, London time and eight supported sports. The game-length
 * rule lowercases the description and obeys two explicit phrases before falling back to defaults
 * for the sport. Among those defaults, ice hockey depends on "nhl" and boxing on whether the
 * market has three outcomes. The interruption rule depends only on the sport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TZ4Net;
using ValnoLor.Common.Constants;
using ValnoLor.Common;

namespace ValnoLor.Bookmaker
{
    public class LadbrokesAU : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.LadbrokesAU; } }
        /// <summary>
        /// This affiliate link uses a direct site address, unlike the valnolor.com links the other
        /// bookmakers use.
        /// </summary>
        public override string AffiliateURL { get { return "http://www.ladbrokes.com.au/sports/?a=580498"; } }




        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
            {
                new DomainInformation { Domain="www.ladbrokes.com.au" },
            };

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        /// <summary>
        /// Times are read in Europe/London, which follows UK daylight saving.
        /// </summary>
        public override TZ4Net.OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); } }


        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                    {
                        SportEnum.Basketball,
                        SportEnum.Baseball,
                        SportEnum.American_Football,
                        SportEnum.IceHockey,
                        SportEnum.Soccer,
                        SportEnum.Tennis,
                        SportEnum.MixedMartialArts,
                        SportEnum.Boxing
                    };
            }
        }


        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Lowercasing with the invariant culture makes the phrase checks case-insensitive.
            // description must not be null.
            string info = description.ToLowerInvariant();
            
            // "including ot" is checked first, so a text containing both phrases counts overtime.
            if (info.Contains("including ot")) return "OvertimeIncluded";
            else if (info.Contains("60 mins only")) return "RegularTime";

            switch (sport)
            {
                // Volleyball has a default here although it is not in SupportedSports. Baseball
                // has no case, so it gives Unknown unless a phrase matched.
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Volleyball:
                    return "RegularTime";

                case SportEnum.American_Football:
                case SportEnum.MixedMartialArts:
                    return "OvertimeIncluded";

                // Any mention of nhl counts overtime, for example "NHL - Boston v Detroit". All
                // other hockey is regular time.
                case SportEnum.IceHockey:
                    if (info.Contains("nhl"))
                        return "OvertimeIncluded";
                    return "RegularTime";

                case SportEnum.Boxing:
                    // A market that OddsType.HasThreeOutcomes counts as three-way settles on
                    // regular time, and every other boxing market counts overtime.
                    if (OddsType.HasThreeOutcomes(oddsType))
                        return "RegularTime";
                    return "OvertimeIncluded";

                case SportEnum.Basketball:
                    return "OvertimeIncluded";
            }

            return "Unknown";

        }

        /// <summary>
        /// Baseball always gets five innings plus five runs, whatever info says, and sports other
        /// than tennis and baseball get null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis) return TennisRuleEnum.PlayerAdvances.ToString();
            else if (sport == SportEnum.Baseball) return BaseballRuleEnum.FiveInningsFiveRuns.ToString();
            else return null;
        }

    }
}
