/*
 * Supplies Betfred's bookmaker settings in the BookmakerBase form: identity strings, the
 * betfred.com domain, London time, nine supported sports, and rules for game length, interruptions
 * and game counts. Only the hockey length rule reads the info text; the other rules depend on the
 * sport alone, and no method reads the odds type. A nested OddsInfoClass holds four string
 * properties for a selection, a market ID and up and down prices.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker {
    
    public class Betfred : BookmakerBase {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                {
                    new DomainInformation {Domain = "www.betfred.com"}
                };

        public override BookmakerEnum NameEnum {
            get { return BookmakerEnum.Betfred; }
        }

        public override string DisplayName {
            get { return "Betfred"; }
        }

        public override string AffiliateURL {
            get { return "http://valnolor.com/betfred"; }
        }

        public override List<DomainInformation> KnownDomains {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports {
            get {
                // A new list is returned on each read.
                return new List<SportEnum> {
										SportEnum.AmericanFootball,
                    SportEnum.Baseball,
                    SportEnum.Basketball,
                    SportEnum.Hockey,
                    SportEnum.Soccer,
                    SportEnum.Tennis,
                    SportEnum.Golf,
                    SportEnum.Darts,
                    SportEnum.Snooker,
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info) {
            // Invariant lower-casing keeps the "nhl" and "regular" checks free of culture and case
            // effects; info must not be null.
            info = info.ToLowerInvariant();

            switch (sport) {
							case SportEnum.AmericanFootball:
							case SportEnum.Baseball:
							case SportEnum.Basketball:
                    return "OvertimeIncluded";
                case SportEnum.Hockey:
                    // Overtime counts only on NHL text that does not mention regular time, e.g.
                    // "NHL Moneyline" gives OvertimeIncluded, while "NHL Regular Time" or any
                    // non-NHL hockey text gives RegularTime.
                    if (info.Contains("nhl") && !info.Contains("regular"))
                        return "OvertimeIncluded";
                    return "RegularTime";
                case SportEnum.Snooker:
                case SportEnum.Soccer:
                case SportEnum.Tennis:
                case SportEnum.Golf:
                case SportEnum.Darts:
                    return "RegularTime";
            }
            // Sports with no case, such as Cricket, return "Unknown".
            return "Unknown";
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Tennis uses the final-set rule and baseball the simple rule, regardless of odds type
            // or text.
            if (sport == SportEnum.Tennis) {
                return TennisRuleEnum.FinalSet.ToString();
            } else if (sport == SportEnum.Baseball) {
                return BaseballRuleEnum.SimpleRule.ToString();
            } else {
                // Any other sport gets null.
                return null;
            }
            
        }

        /// <summary>
        /// Returns null for every sport and odds type.
        /// </summary>
        public override string GetGameCountRule(SportEnum sport, string oddsType, string info) {
            return null;
		}

        /// <summary>
        /// A plain holder with four string properties; nothing else in this class reads or writes
        /// it.
        /// </summary>
        public class OddsInfoClass
        {
            public string Selection { get; set; }
            public string MarketID { get; set; }
            public string PriceUp { get; set; }
            public string PriceDown { get; set; }
        }
    }
}
