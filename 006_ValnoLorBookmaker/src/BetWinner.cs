/*
 * Describes another bookmaker for BookmakerBase and maps its market text to rule strings. Game
 * length first looks for an overtime phrase in any case and then decides per sport. The
 * interruption and game-count rules depend only on the sport, the odds type and whether info is
 * empty.
 */
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using System.Collections.Generic;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class BetWinner : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Betwinner; } }
        public override string AffiliateURL { get { return "http://valnolor.com/betwinner"; } }
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation
                {
                    Domain = "www.betwinner.com", 
                }
            };
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override string Cookies { get { return "lang=GB;"; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); } }
        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                {
                    SportEnum.AmericanFootball,
                    SportEnum.Baseball,
                    SportEnum.Basketball,
                    SportEnum.Hockey,
                    SportEnum.Volleyball,
                    SportEnum.Soccer,
                    SportEnum.Tennis,
                    SportEnum.Futsal,
                };
            }
        }
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Lowercasing once lets the phrase test ignore case. The null guard lets a missing
            // info fall through to the sport switch instead of failing.
            var infoL = info == null ? string.Empty : info.ToLowerInvariant();
            if (infoL.Contains("including overtime")) return GameLengthRule.OvertimeIncluded;

            switch (sport)
            {
                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
                case SportEnum.Hockey:
                    // For these sports a three-outcome odds type is always regular time. Otherwise
                    // the raw, case-sensitive info decides, so 'incl. OT' gives OvertimeIncluded
                    // but a lowercase 'ot' does not.
                    if (OddsType.HasThreeOutcomes(oddsType)) return GameLengthRule.RegularTime;

                    if (info != null && info.Contains("OT")) return GameLengthRule.OvertimeIncluded;
                    return GameLengthRule.RegularTime;
                case SportEnum.Soccer:
                case SportEnum.Tennis:
                case SportEnum.Handball:
                case SportEnum.Rugby:
                case SportEnum.Baseball:
                case SportEnum.Bandy:
                case SportEnum.Futsal:
                    return GameLengthRule.RegularTime;
            }

            // Supported sports absent from the switch, such as Volleyball, end here with Unknown.
            return GameLengthRule.Unknown;
        }
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Retirement.ToString();
   
            if (sport == SportEnum.Baseball)
            {
                // Empty or null info gives PStarter and any other text gives PPick. Tennis is
                // Retirement for every market.
                if (string.IsNullOrEmpty(info)) return BaseballRuleEnum.PStarter.ToString();
                else return BaseballRuleEnum.PPick.ToString();
            }
            return null;
        }
        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            if (sport != SportEnum.Tennis) return null;
            // Only tennis markets whose odds type has a limit get a count rule, and that rule is
            // Games. Everything else has no count rule (null).
            if (!OddsType.HasLimit(oddsType)) return null;
            return GameCountRule.Games;
        }
    }
}
