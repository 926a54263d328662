/*
 * Supplies the bookmaker framework with this bookmaker's settings: three domains, two of which
 * carry path rewrites, a London time zone and ten supported sports. GetGameLengthRule and
 * GetGameInterruptionRule each turn a sport plus market details into a rule name string from fixed
 * cases. They share no state and can be called in any order. The domain list is the one field; it
 * is built once per instance and returned as the same object by KnownDomains.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel;
using ValnoLor.Logging;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class WilliamHill : BookmakerBase
    {
        /// <summary>
        /// Each entry after the first chains AddStraightReplacement on a new PathOperations,
        /// pairing the default path segment with a localized one for that domain. The first entry
        /// has no path operations set here.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation{Domain = "sports.williamhill.com"},
                new DomainInformation{Domain = "sports.williamhill.it",PathOperations = new PathOperations().AddStraightReplacement("/bet/en-gb/", "/bet_ita/it/")}, 
                new DomainInformation{Domain = "sports.williamhill.es",PathOperations = new PathOperations().AddStraightReplacement("/bet/en-gb/", "/bet_esp/es/")}, 
            };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.WilliamHill; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/williamhill"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                {
                    SportEnum.Tennis,
                    SportEnum.Soccer,
                    SportEnum.Basketball,
                    SportEnum.AmericanFootball,
                    SportEnum.WinterSports,
                    SportEnum.Baseball,
                    SportEnum.Cricket,
                    SportEnum.RugbyLeague,
                    SportEnum.Boxing,
                    SportEnum.RugbyUnion,
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Lowercasing first makes every marker check below case-insensitive, which is why the
            // markers are written in lowercase. It also means a null description throws for every
            // sport.
            description = description.ToLower();
            // This phrase wins over the sport switch, so a basketball description saying overtime
            // does not count yields RegularTime instead of OvertimeIncluded.
            if (description.Contains("overtime does not count"))
            {
                return "RegularTime";
            }
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Boxing:
                case SportEnum.RugbyUnion:
                case SportEnum.Baseball:
                    return "RegularTime";

                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
                    return "OvertimeIncluded";

                // Three-outcome markets are checked before the league markers, so a three-way
                // market on a marked game still yields RegularTime. Only markets that are not
                // three-outcome and carry a marker include overtime.
                case SportEnum.WinterSports:
                    if (OddsType.HasThreeOutcomes(oddsType))
                    {
                        return "RegularTime";
                    }
                    if (description.Contains("nhl") || description.Contains("ncaa") || description.Contains("ahl"))
                    {
                        return "OvertimeIncluded";
                    }
                    return "RegularTime";

                default:
                    return "Unknown";
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.TwoSetsAndGame.ToString();

                case SportEnum.Baseball:
                    // Only a null info selects the five-innings rule; any non-null info selects
                    // NineInnsPostponed.
                    if (info == null)
                    {
                        return BaseballRuleEnum.FiveInns.ToString();
                    }
                    return BaseballRuleEnum.NineInnsPostponed.ToString();

                default:
                    return null;
            }
        }


    }
}
