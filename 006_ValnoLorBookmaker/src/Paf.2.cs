/*
 * Describes one bookmaker to the shared base class: the bookmaker set as CloneOf, a known domain
 * that carries login settings, UTC time, supported sports and settlement rules. GetGameLengthRule
 * takes explicit phrases first, then uses per-sport defaults. For basketball, American football
 * and hockey those defaults depend on the odds type. CloneOdds drops snooker matches and rewrites
 * the source record's URL into one for this site.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    public class Paf : BookmakerBase
    {
        /// <summary>
        /// Groups a completion flag with event, match and odds ids that are held as strings rather
        /// than numbers.
        /// </summary>
        public class AutoSurfData
        {
            public bool Complete { get; set; }
            public string EventId { get; set; }
            public string MatchId { get; set; }
            public string OddsId { get; set; }
        }

        public override BookmakerEnum NameEnum => BookmakerEnum.Paf;
        public override BookmakerEnum CloneOf => BookmakerEnum.Superbet;
        public override string AffiliateURL => @"http://valnolor.com/paf";

        /// <summary>
        /// The single entry sets LoginUrl, UsernameIdentifier and PasswordIdentifier besides
        /// Domain. The list is one object per instance, and KnownDomains returns it as is.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains =
            new List<DomainInformation>
            {
                new DomainInformation 
                { 
                    Domain = @"www.paf.com", 
                    LoginUrl = @"https://www.paf.com/player/authentication/authentication/login",
                    UsernameIdentifier = @"username",
                    PasswordIdentifier = @"password"
                },
            };
        public override List<DomainInformation> KnownDomains => _knownDomains;

        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromAbbreviation("UTC");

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
                SportEnum.WaterPolo,
                SportEnum.TableTennis,
                SportEnum.Handball,
            };

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // These ordinal, case-sensitive checks run before any sport test. "regular time" is
            // tested first, so it wins when both phrases appear. info must be non-null.
            if (info.Contains("regular time"))
                return GameLengthRuleEnum.RegularTime.ToString();
            
            if (info.Contains("overtime included"))
                return GameLengthRuleEnum.OvertimeIncluded.ToString();

            // The per-sport fallback; tennis, soccer and baseball ignore the odds type.
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
                    // For both sports, odds types for which OddsType.HasThreeOutcomes is true get
                    // RegularTime, and all others get OvertimeIncluded.
                    if (OddsType.HasThreeOutcomes(oddsType))
                        return GameLengthRuleEnum.RegularTime.ToString();
                    else
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Hockey:
                    // In hockey only an odds type equal to OddsType.Win includes overtime; every
                    // other type gets RegularTime.
                    if (oddsType != OddsType.Win)
                    {
                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
                    else
                    {
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    }                
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
            }

            // WaterPolo, TableTennis and Handball are in SupportedSports but have no case above.
            // Unless info holds one of the two phrases, they reach this line and get Unknown.
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Odds type and info are not read. Sports other than tennis and baseball get null.
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.ActiveT.ToString();
                case SportEnum.Baseball:
                    return BaseballRuleEnum.Win9.ToString();
            }
            return null;
        }
        public override OddsEntityLight CloneOdds(OddsEntityLight odd, MatchEntityLight match)
        {
            // match must be non-null. The sport is compared as the exact enum name string, and
            // callers get null for a snooker match.
            if (match.Sport == SportEnum.Snooker.ToString()) // Paf does no snooker
                return null;
            // Each Replace is ordinal and case-sensitive and changes every occurrence, and text
            // that does not match is left as is. The http source host prefix becomes this site's
            // https host. A URL ending "bet/#/event/42" ends "betting/fixed_odds#/event/42".
            // odd.Url must be non-null.
            OddsEntityLight result = new OddsEntityLight(odd) { Bookmaker = NameEnum.ToString(), Url = odd.Url.Replace("http://www.888sport", "https://www.paf").Replace("bet/#", "betting/fixed_odds#") };
            return result;
        }
    }
}
