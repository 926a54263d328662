/*
 * Describes one bookmaker to the shared base class, with an empty cookie string and London time.
 * GetGameLengthRule lowercases info and checks three phrases in a fixed order. It then uses a
 * per-sport default, in which basketball depends on the odds type. GetGameInterruptionRule depends
 * only on the sport.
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
    public class Novibet : BookmakerBase
    {
        public override BookmakerEnum NameEnum => BookmakerEnum.Novibet;
        public override string AffiliateURL => @"http://valnolor.com/novibet";
        /// <summary>
        /// Built once per instance and returned as the same object by KnownDomains, so edits by a
        /// caller stay for every later reader.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains =
            new List<DomainInformation>
            {
                new DomainInformation {Domain = @"www.novibet.com"},
            };

        public override List<DomainInformation> KnownDomains => _knownDomains;

        public override string Cookies => "";
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromOlsonName("Europe/London");

        /// <summary>
        /// A new list is built on each read.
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
            };

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Lowercasing first makes every phrase check case-insensitive, so "Regular Time"
            // matches. info must be non-null.
            info = info.ToLower();
            // Order matters here. "regular time" wins over "overtime included", and both win over
            // "halftime", so info "halftime overtime included" gives OvertimeIncluded, not Half1.
            if (info.Contains("regular time"))
                return GameLengthRuleEnum.RegularTime.ToString();
            
            if (info.Contains("overtime included"))
                return GameLengthRuleEnum.OvertimeIncluded.ToString();

            if (info.Contains("halftime"))
                return GameLengthRuleEnum.Half1.ToString();

            // The per-sport fallback, used only when none of the three phrases is found.
            switch (sport)
            {
                case SportEnum.Soccer:
                case SportEnum.Tennis:
                case SportEnum.Handball:
                case SportEnum.TableTennis:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Basketball:
                    // Odds types for which OddsType.HasThreeOutcomes returns true get RegularTime,
                    // and all other types get OvertimeIncluded.
                    if (OddsType.HasThreeOutcomes(oddsType))
                        return GameLengthRuleEnum.RegularTime.ToString();
                    else
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.AmericanFootball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Hockey:
                    return GameLengthRuleEnum.RegularTime.ToString();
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
                    return TennisRuleEnum.ActiveL.ToString();
                case SportEnum.Baseball:
                    return BaseballRuleEnum.Win9Bet7.ToString();
            }
            return null;
        }
    }
}
