/*
 * Gives the shared base class one bookmaker's settings, including a language cookie and the stake
 * flag, and maps sports to game-length and interruption rules. The length lookup lowercases the
 * description once and then decides by sport. It reads the description text only for football half
 * markets and hockey overtime markets. Its final fallback is RegularTime, not Unknown.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class BetSafe : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                                                            {
                                                                new DomainInformation { Domain = "www.betsafe.com" }
                                                            };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.BetSafe; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.example/betsafe"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }

        }

        public override string Cookies
        {
            get { return "lang=en;"; }
        }

        public override bool IsStakeKidnapper
        {
            get { return true; }
        }

        public override TZ4Net.OlsonTimeZone TimeZone
        {
            // Resolved on each access from the abbreviation "UTC".
            get { return TZ4Net.OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get { return new List<SportEnum> { SportEnum.Football, SportEnum.Tennis, SportEnum.Basketball, SportEnum.Volleyball, SportEnum.Hockey, SportEnum.TableTennis, SportEnum.Handball, SportEnum.Golf, SportEnum.Baseball }; }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Requires a non-null description. Every later text test compares against this
            // lowercased copy, so the literals below must be lowercase.
            description = description.ToLower();

            switch (sport)
            {                
                case SportEnum.Tennis:
                    return GameLengthRuleEnum.RegularTime.ToString();

                case SportEnum.Football:
                    // "1st half" may appear anywhere in the text, but "half time result" must be
                    // the whole description. "Half Time Result" gives Half1, while "Half Time
                    // Result Odds" falls through to RegularTime.
                    if (description.Contains("1st half") || description.Equals("half time result")) return GameLengthRuleEnum.Half1.ToString();
                    return GameLengthRuleEnum.RegularTime.ToString();

                case SportEnum.Volleyball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();

                case SportEnum.TableTennis:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();

                case SportEnum.Handball:
                    return GameLengthRuleEnum.RegularTime.ToString();

                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();

                case SportEnum.Basketball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();

                case SportEnum.Hockey:
                    // The phrase takes priority over the odds type. Without it, only the Win odds
                    // type counts overtime; for example, a hockey over/under line is RegularTime.
                    if (description.ToLower().Contains("incl ot & penalties")) return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    if (oddsType == OddsType.Win) return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    return GameLengthRuleEnum.RegularTime.ToString();
            }

            // Reached by Golf, which is supported but has no case, and by any other unlisted
            // sport.
            return GameLengthRuleEnum.RegularTime.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.OneSetRule.ToString();

                case SportEnum.Baseball:
                    // Null or empty info gives the starting-pitchers rule; any text gives the
                    // interruption rule.
                    if (String.IsNullOrEmpty(info))
                        return BaseballRuleEnum.StartPitchersRule.ToString();
                    return BaseballRuleEnum.InterruptionRule.ToString();
            }

            return null;
        }

        public class BetSafeAutoSurfData
        {
            public int MarketId { get; set; }
            public int SubCategoryId { get; set; }
            public List<string> MenuTreePath { get; set; }
        }
    }
}
