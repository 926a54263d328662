/*
 * Describes one bookmaker for BookmakerBase: its identity, its affiliate link, one known domain, a
 * language cookie, the time zone its times are read in and the sports it offers. Two rule methods
 * turn a market's sport, odds type and description text into the game-length and interruption rule
 * strings the base type expects, and they keep no state between calls.
 */
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using System.Collections.Generic;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class BetISN : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.BetISN; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/betisn"; } }
        /// <summary>
        /// Upper-cases the enum member's name, so the display name always follows NameEnum.
        /// </summary>
        public override string DisplayName { get { return NameEnum.ToString().ToUpper(); } }
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation
                {
                    Domain = "www.isn55.com", 
                }
            };
        /// <summary>
        /// Returns the same list instance on every call, so a caller that edits it changes the
        /// domains of this instance.
        /// </summary>
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override string Cookies { get { return "lang=GB;"; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromAbbreviation("EST"); } }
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
                    SportEnum.Soccer
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // The description must not be null. The half-time prefix is tested first, so a
            // description with both markers counts as Half1, and any unmatched text is
            // RegularTime.
            if (description.StartsWith("HT "))
                return GameLengthRule.Half1;
            if (description.Contains("Inc OT and Pen"))
                return GameLengthRule.OvertimeIncluded;
            return GameLengthRule.RegularTime;
        }
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Baseball)
            {
                // For baseball, any non-empty info gives PPick and null or empty info gives
                // PStarter. Every other sport has no rule (null).
                if (!string.IsNullOrEmpty(info))
                    return BaseballRuleEnum.PPick.ToString();
                else
                    return BaseballRuleEnum.PStarter.ToString();
            }

            return null;
        }
    }
}
