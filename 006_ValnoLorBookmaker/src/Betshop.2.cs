/*
 * Configures one bookmaker for the shared base class, with an empty cookie string, and maps sports
 * to game-length and interruption rules. The length lookup first returns any explicit phrase found
 * in the info text, then falls back to a per-sport default. The interruption lookup depends only
 * on the sport.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class Betshop : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                                                                     {
                                                                         new DomainInformation
                                                                             {Domain = "www.betshop.com"}
                                                                     };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Betshop; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.example/betshop"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override string Cookies
        {
            get { return ""; }
        }

        public override TZ4Net.OlsonTimeZone TimeZone
        {
            get { return TZ4Net.OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            // A new list on each call. Hockey and TableTennis are listed here but have no case in
            // the length switch.
            get { return new List<SportEnum> { SportEnum.Volleyball, SportEnum.Tennis, SportEnum.Football, SportEnum.Basketball, SportEnum.Baseball, SportEnum.Handball, SportEnum.Hockey, SportEnum.TableTennis }; }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Case-sensitive, and info must be non-null. "regular time" wins over "overtime
            // included" when both appear.
            if (info.Contains("regular time")) return GameLengthRuleEnum.RegularTime.ToString();
            if (info.Contains("overtime included")) return GameLengthRuleEnum.OvertimeIncluded.ToString();

            switch (sport)
            {
                case SportEnum.Tennis:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Football:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Volleyball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Basketball:
                    // A three-outcome basketball market is regular time; any other basketball
                    // market includes overtime.
                    if (OddsType.HasThreeOutcomes(oddsType)) return GameLengthRuleEnum.RegularTime.ToString();
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Handball:
                    return GameLengthRuleEnum.RegularTime.ToString();
            }
            // Reached by hockey, table tennis and any other unmapped sport when no phrase matched.
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Info and odds type are ignored: tennis gives AlwaysSettled, baseball gives
            // StartPitchersRule, and every other sport gets null.
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.AlwaysSettled.ToString();
                case SportEnum.Baseball:
                    return BaseballRuleEnum.StartPitchersRule.ToString();
                default:
                    return null;
            }
        }
    }
}
