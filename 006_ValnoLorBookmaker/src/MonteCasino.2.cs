/*
 * Describes one bookmaker to the shared base class: name, login page, known domain, UTC time zone,
 * supported sports and settlement rules. GetGameLengthRule first looks for explicit wording in
 * info and only then falls back to a per-sport default. GetGameInterruptionRule depends only on
 * the sport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.BaseClasses;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Helpers;
using ValnoLor.Common.Helpers.Bets;
using ValnoLor.Common.Helpers.Browser;
using ValnoLor.Common.Helpers.Extractors;
using ValnoLor.Common.Helpers.Navigation;
using ValnoLor.Common.Helpers.Odds;
using ValnoLor.Common.Helpers.OddsFeeds;
using ValnoLor.Common.Helpers.OddsFeeds.RebelOddsFeed;
using ValnoLor.Common.Helpers.Pages;
using ValnoLor.Common.Helpers.Teams;
using ValnoLor.Common.Helpers.XPath;
using ValnoLor.Common.Message;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.Logging;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class MonteCasino : BookmakerBase
    {
        public override BookmakerEnum NameEnum => BookmakerEnum.MonteCasino;
        public override string AffiliateURL => @"http://valnolor.com/montecasino";
        public override string LoginURL => "https://www.monte-casino.com/mobile/";

        /// <summary>
        /// One list per instance. KnownDomains returns this same object on every read, so changes
        /// made by one caller are seen by all.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains =
            new List<DomainInformation>
            {
                new DomainInformation {Domain = @"http://tablet.sports.monte-casino.com/"},
            };

        public override List<DomainInformation> KnownDomains => _knownDomains;
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromAbbreviation("UTC");

        /// <summary>
        /// A new list is built on each read; all nine sports listed here have a case in
        /// GetGameLengthRule.
        /// </summary>
        public override List<SportEnum> SupportedSports => new List<SportEnum>
            {
                SportEnum.Tennis,
                SportEnum.Soccer,
                SportEnum.Basketball,
                SportEnum.AmericanFootball,
                SportEnum.Hockey,
                SportEnum.Baseball,
                SportEnum.TableTennis,
                SportEnum.Handball,
                SportEnum.WaterPolo,
            };

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Explicit wording beats the sport default. "regular time" is tested first, so info
            // that holds both phrases gives RegularTime. Matching is ordinal and case-sensitive,
            // so "Regular Time" is not found, and info must be non-null.
            if (info.Contains("regular time"))
                return GameLengthRuleEnum.RegularTime.ToString();
            
            if (info.Contains("overtime included"))
                return GameLengthRuleEnum.OvertimeIncluded.ToString();

            // The per-sport fallback: basketball with info "Moneyline" gives OvertimeIncluded, and
            // hockey with the same info gives RegularTime.
            switch (sport)
            {
                case SportEnum.Soccer:
                case SportEnum.Hockey:
                case SportEnum.Tennis:
                case SportEnum.Handball:
                case SportEnum.TableTennis:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
                case SportEnum.Baseball:
                case SportEnum.WaterPolo:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
            }

            // Every sport in SupportedSports has a case above, so only other sports reach this
            // line.
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Odds type and info are not read. Sports other than tennis and baseball get null.
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.Win.ToString();
                case SportEnum.Baseball:
                    return BaseballRuleEnum.Win9.ToString();
            }
            return null;
        }
    }
}
