/*
 * Defines a bookmaker entry with one domain, three-decimal odds, a London time zone and eight
 * supported sports, overriding BookmakerBase members with constants. GetGameLengthRule first looks
 * for explicit phrases in the info text and only then falls back to per-sport defaults.
 * GetGameInterruptionRule depends on the sport alone. The domain list is the one stored field, and
 * KnownDomains returns that same instance each time.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel;
using ValnoLor.Logging;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Youwin : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation{Domain = "www.youwin.com"}
            };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Youwin; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/youwin"; }
        }

        public override string OddsFormat
        {
            get { return Format.ODDSFORMAT_3DECIMALS; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override string Cookies
        {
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
                return new List<SportEnum>
                {
                    SportEnum.Tennis,
                    SportEnum.Soccer,
                    SportEnum.Basketball,
                    SportEnum.AmericanFootball,
                    SportEnum.WinterSports,
                    SportEnum.Baseball,
                    SportEnum.Boxing,
                    SportEnum.RugbyUnion,
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // The phrase checks run before the sport switch and are case-sensitive, so only
            // lowercase phrases match. If info contains both phrases, the regular-time check wins.
            // A null info throws for every sport.
            if (info.Contains("regular time"))
            {
                return "RegularTime";
            }
            if (info.Contains("overtime included"))
            {
                return "OvertimeIncluded";
            }
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.RugbyUnion:
                case SportEnum.Boxing:
                case SportEnum.Baseball:
                    return "RegularTime";

                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
                    return "OvertimeIncluded";

                // Winter sports default to overtime included, the same result as basketball and
                // American football, unless one of the phrases above decides first.
                case SportEnum.WinterSports:
                    return "OvertimeIncluded";

                default:
                    return "Unknown";
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // The switch has no default, so other sports leave it and reach the null return below.
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.OneSetCompleted.ToString();

                case SportEnum.Baseball:
                    return BaseballRuleEnum.NineInnsPostponed.ToString();
            }
            return null;
        }
    }
}
