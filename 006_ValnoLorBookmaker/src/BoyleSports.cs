/*
 * Supplies BoyleSports bookmaker settings: identity and login URLs, the boylesports.com domain,
 * London time, and only cricket and tennis as supported sports. Its rules give regular time for
 * both of those sports. For interruptions, tennis is set-based and baseball uses the simple rule,
 * and no game-count rule applies to any sport.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class BoyleSports : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                {
                    new DomainInformation {Domain = "www.boylesports.com"}
                };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.BoyleSports; }
        }

        public override string DisplayName
        {
            get { return "BoyleSports"; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/boylesports"; }
        }

        public override string LoginURL
        {
            get { return "http://www.boylesports.com/betting"; }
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
                // A new two-item list is built on every read.
                return new List<SportEnum>
                    {
                        SportEnum.Cricket,
                        SportEnum.Tennis,
                    };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Info must not be null, because lower-casing runs before the sport check.
            info = info.ToLowerInvariant();

            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Cricket:
                    // Tennis and cricket settle on regular time; every other sport returns
                    // "Unknown".
                    return "RegularTime";
            }
            return "Unknown";
        }
        
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {   
            info = info.ToLowerInvariant();

            // Only the sport decides: tennis is set-based, baseball uses the simple rule and other
            // sports get null; the odds type is not read.
            if (sport == SportEnum.Tennis) {
                return TennisRuleEnum.SetBased.ToString();
            } else if (sport == SportEnum.Baseball) {
                return BaseballRuleEnum.SimpleRule.ToString();
            } else {
                return null;
            }
            
        }

        /// <summary>
        /// No game-count rule for any sport or odds type.
        /// </summary>
        public override string GetGameCountRule(SportEnum sport, string oddsType, string info) {
            return null;
        }
    }
}
