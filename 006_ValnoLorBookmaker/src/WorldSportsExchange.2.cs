/*
 * Configures a bookmaker entry with a short display name, one domain, a New York time zone and
 * three supported sports. The two rule methods pick rule names from the sport alone through switch
 * statements and ignore the market type and info text. They therefore share no state and need no
 * call order. The domain list is the only stored field.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel;
using ValnoLor.Logging;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class WorldSportsExchange : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation{Domain = "www.wsex.com"}
            };


        /// <summary>
        /// Supplies an abbreviated name in place of the base DisplayName.
        /// </summary>
        public override string DisplayName
        {
            get { return "WSEX"; }
        }

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.WorldSportsExchange; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/worldsportsexchange"; }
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
            get
            {
                return new List<SportEnum>
                {
                    SportEnum.Soccer,
                    SportEnum.Tennis,
                    SportEnum.Baseball,
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Soccer:
                case SportEnum.Tennis:
                case SportEnum.Baseball:
                    return "RegularTime";

                // These three sports also get a rule, although SupportedSports lists only soccer,
                // tennis and baseball. For them overtime counts.
                case SportEnum.Basketball:
                case SportEnum.WinterSports:
                case SportEnum.AmericanFootball:
                    return "OvertimeIncluded";

                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Baseball always maps to NineInnsPostponed here, whatever info holds. Every sport other
        /// than tennis and baseball gets null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.GiveUpAtTwoSets.ToString();

                case SportEnum.Baseball:
                    return BaseballRuleEnum.NineInnsPostponed.ToString();

                default:
                    return null;
            }
        }
    }
}
