/*
 * Describes the Cashpoint bookmaker through BookmakerBase overrides: two known domains, a time
 * zone taken from the CET abbreviation, eight supported sports, and rule lookups that depend on
 * the sport alone. The length rule never reads the odds type or info text, so every hockey market
 * counts regular time, unlike the league-based hockey branch in BookmakerEu.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class Cashpoint : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Cashpoint; } }
        public override string AffiliateURL { get { return "http://valnolor.com/cashpoint"; } }
        public override string LoginURL { get { return "https://www.cashpoint.com/en/site/index.html"; } }

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
        {
            new DomainInformation() {Domain = "www.cashpoint.com"},
            new DomainInformation {Domain = "www.cash-point.cc"},
        };

        /// <summary>
        /// Resolved from the abbreviation rather than an Olson name, again on each read.
        /// </summary>
        public override TZ4Net.OlsonTimeZone TimeZone { get { return TZ4Net.OlsonTimeZone.GetInstanceFromAbbreviation("CET"); } }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // Built anew per call, so edits by a caller do not carry over.
                return new List<SportEnum>()
                {
                    SportEnum.Soccer, SportEnum.Hockey, SportEnum.Basketball, SportEnum.Tennis, SportEnum.Volleyball, SportEnum.Handball, SportEnum.Baseball, SportEnum.AmericanFootball
                };
            }
        }

        public override String GetGameLengthRule(SportEnum sport, String oddsType, String info)
        {
            // A null info throws a NullReferenceException here, before the sport is examined.
            info = info.ToLowerInvariant();
            switch (sport)
            {
                // Boxing, American football and baseball count overtime; any sport not named in
                // the switch falls to Unknown.
                case SportEnum.Boxing:
                case SportEnum.AmericanFootball:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();

                // These six sports settle on regular time whatever the odds type.
                case SportEnum.Soccer:
                case SportEnum.Tennis:
                case SportEnum.Hockey:
                case SportEnum.Basketball:
                case SportEnum.Handball:
                case SportEnum.Volleyball:
                    return GameLengthRuleEnum.RegularTime.ToString();

                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        public override String GetGameInterruptionRule(SportEnum sport, String oddsType, String info)
        {
            info = info.ToLowerInvariant();
            if (sport == SportEnum.Tennis)
            {
                return TennisRuleEnum.GameIsPlayed.ToString();
            }
            else if (sport == SportEnum.Baseball)
            {
                // Baseball maps to GameInProgress here, where BookmakerEu maps it to
                // ListedPitchers.
                return BaseballRuleEnum.GameInProgress.ToString();
            }

            // Null means no interruption rule for any other sport.
            return null;
        }
    }
}
