/*
 * Gives BookmakerBase the settings for one bookmaker: its domains, affiliate link, time zone,
 * covered sports and settlement rules. GetGameLengthRule first looks for explicit wording in the
 * event name and only then falls back to a fixed per-sport answer. GetGameInterruptionRule gives
 * fixed answers for tennis and baseball. All results are enum names as strings.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Dafabet : BookmakerBase
    {
        /// <summary>
        /// Shared per instance and returned as is by KnownDomains. One entry holds a path as well
        /// as a host.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>{
            new DomainInformation {Domain = "sportsbook.dafabet.com"},
            new DomainInformation {Domain = "m.dafabet.com/sports"},
            new DomainInformation {Domain = "sb.dafa99.com"}
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Dafabet; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/dafabet"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Asia/Manila"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // Rebuilt on every read, so callers get their own copy.
                return new List<SportEnum>{
                    SportEnum.AmericanFootball,
                    SportEnum.Baseball,
                    SportEnum.Basketball,
                    SportEnum.HockeyIce,
                    SportEnum.Football,
                    SportEnum.Tennis
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
        {
            // Lowercasing makes the phrase checks below case-insensitive. It only changes the
            // local copy, and a null eventName throws here before any rule is chosen.
            eventName = eventName.ToLower();

            // The regular-time phrase is tested first, so an event name containing both phrases
            // returns RegularTime. For example, "Team A vs Team B (Regular Time Only)" returns
            // RegularTime for any sport.
            if (eventName.Contains("regular time only"))
                return GameLengthRuleEnum.RegularTime.ToString();
            else if (eventName.Contains("including ot and penalty shootouts"))
                return GameLengthRuleEnum.OvertimeIncluded.ToString();
            
            // The fallback for each covered sport ignores oddsType, so every market of a given
            // sport gets the same answer.
            switch (sport)
            {
                case SportEnum.AmericanFootball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Basketball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.HockeyIce:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Football:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Tennis:
                    return GameLengthRuleEnum.RegularTime.ToString();
            }
            // Sports without a case here return Unknown.
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Tennis voids nothing on retirement here, and baseball uses Surrender; other sports
            // return null.
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.ForfeitAllBets.ToString();
            if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.Surrender.ToString();

            return null;
        }
    }
}
