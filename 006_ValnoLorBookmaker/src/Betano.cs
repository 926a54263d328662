/*
 * Describes a bookmaker with six regional domains and a Bucharest time zone, and maps its market
 * text onto the shared rule enums. GetGameLengthRule tries the lower-cased info text first, then
 * three-outcome odds types, then per-sport defaults. GetGameInterruptionRule covers tennis and
 * baseball. GetGameCountRule marks tennis total and handicap games markets. The rule methods
 * return the enum member's name as a string; the interruption and count methods return null when
 * they have no rule.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class Betano : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Betano; }
        }

        public override string AffiliateURL { get { return "https://www.valnolor.com/betano"; } }

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {

                new DomainInformation() { Domain = "ro.betano.com", DisplayName = "Romania"},
                new DomainInformation() { Domain = "www.betano.de", DisplayName = "Germany" },
                new DomainInformation() { Domain = "www.betano.pt", DisplayName = "Portugal" },
                new DomainInformation() { Domain = "br.betano.com", DisplayName = "Brazil" },
                new DomainInformation() { Domain = "cl.betano.com", DisplayName = "Chile" },
                new DomainInformation() { Domain = "www.betano.bg", DisplayName = "Bulgaria" }
            };

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override TZ4Net.OlsonTimeZone TimeZone
        {
            get { return TZ4Net.OlsonTimeZone.GetInstanceFromOlsonName("Europe/Bucharest"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // A new list is built on every read, so a caller can change it without affecting
                // later reads.
                return new List<SportEnum>() {
                SportEnum.Tennis, SportEnum.Soccer, SportEnum.Basketball, SportEnum.Baseball, SportEnum.Hockey,
                SportEnum.AmericanFootball, SportEnum.Boxing, SportEnum.MMA, SportEnum.Darts };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Lower-casing makes the checks below case-insensitive; info must not be null or this
            // line throws.
            info = info.ToLower();

            // The bracketed overtime phrase takes priority over everything else, three-outcome
            // markets included.
            if (info.Contains("(including overtime)")) return GameLengthRuleEnum.OvertimeIncluded.ToString();
            // This runs before the sport switch, so a three-outcome odds type counts as regular
            // time even in basketball.
            if (OddsType.HasThreeOutcomes(oddsType)) return GameLengthRuleEnum.RegularTime.ToString();
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Darts:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Hockey:
                    // Hockey also accepts the phrase without brackets or the short form. For
                    // example, 'Winner (incl. OT)' lower-cases to 'winner (incl. ot)' and counts
                    // as overtime included.
                    if (info.Contains("including overtime") || info.Contains("incl. ot"))
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();

                    return GameLengthRuleEnum.RegularTime.ToString();
                default:
                    // Boxing, MMA and any sport not listed above end here.
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.ContinueNextDay.ToString();
                case SportEnum.Baseball:
                    // This is a case-sensitive match on the raw info, unlike the length rule,
                    // which lower-cases first.
                    if (info.Contains("Pitchers"))
                        return BaseballRuleEnum.IncompleteInning.ToString();
                    return BaseballRuleEnum.CountAsBet.ToString();
            }

            // Null means there is no interruption rule for this sport.
            return null;
        }

        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            if (SportEnum.Tennis != sport) return null;
            // Only tennis markets for which OddsType.HasLimit is true get a count rule; all others
            // return null.
            if (!OddsType.HasLimit(oddsType)) return null;
            info = info.ToLower();
            // The whole lower-cased string must equal one of the two names, so text with extra
            // words gives Unknown.
            if (info.Equals("total game-uri") || info.Equals("total game-uri handicap"))
                return SportGameCountEnum.Games.ToString();
            return SportGameCountEnum.Unknown.ToString();
        }
    }
}
