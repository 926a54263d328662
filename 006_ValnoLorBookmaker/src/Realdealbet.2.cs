/*
 * Describes one bookmaker to the shared base class: the bookmaker set as CloneOf, two known
 * domains and London time. The rule lookups first read explicit phrases in info, then fall back to
 * per-sport defaults. A case-insensitive search for "nhl" splits hockey and one for "mlb" splits
 * baseball. CloneOdds returns null for snooker and otherwise copies the record under this
 * bookmaker's name.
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
    public class Realdealbet : BookmakerBase
    {
        public override BookmakerEnum NameEnum => BookmakerEnum.Realdealbet;
        public override BookmakerEnum CloneOf => BookmakerEnum.Eurobet;
        public override string AffiliateURL => @"http://valnolor.com/realdealbet";

        /// <summary>
        /// Both domains sit in one list built per instance, and KnownDomains returns that same
        /// object each time.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains =
            new List<DomainInformation>
            {
                new DomainInformation {Domain = @"www.realdealbet.com"},
                new DomainInformation {Domain = @"www.realdealbet.co.uk"}
            };
        public override List<DomainInformation> KnownDomains => _knownDomains;

        // The site makes you choose, but I use the UK time everywhere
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
            // These ordinal, case-sensitive phrase checks run before any sport test. "regular
            // time" decides even for NHL hockey, and when both phrases appear RegularTime wins.
            // info must be non-null.
            if (info.Contains("regular time"))
                return GameLengthRuleEnum.RegularTime.ToString();
            
            if (info.Contains("overtime included"))
                return GameLengthRuleEnum.OvertimeIncluded.ToString();

            // The per-sport fallback. WaterPolo also maps to OvertimeIncluded here.
            switch (sport)
            {
                case SportEnum.Soccer:
                case SportEnum.Tennis:
                case SportEnum.Handball:
                case SportEnum.TableTennis:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
                case SportEnum.Baseball:
                case SportEnum.WaterPolo:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Hockey:
                    // Only this branch lowercases info, so "NHL" in any case counts. Info "USA
                    // NHL" gives OvertimeIncluded, and any other hockey info gives RegularTime.
                    if (info.ToLower().Contains("nhl"))
                    {
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    }
                    return GameLengthRuleEnum.RegularTime.ToString();
            }

            // All sports in SupportedSports have a case above, so only other sports get Unknown.
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.Win.ToString();
                case SportEnum.Baseball:
                    // The search for "mlb" ignores case: info "MLB - USA" gives Win9Bet7, and any
                    // other baseball info gives Win9. info must be non-null for baseball.
                    if (info.ToLower().Contains("mlb")) 
                        return BaseballRuleEnum.Win9Bet7.ToString();
                    else 
                        return BaseballRuleEnum.Win9.ToString();
            }
            // Sports other than tennis and baseball get null.
            return null;
        }
        public override OddsEntityLight CloneOdds(OddsEntityLight odd, MatchEntityLight match)
        {
            // match must be non-null. The sport is compared as the exact enum name string, and
            // callers get null for a snooker match.
            if (match.Sport == SportEnum.Snooker.ToString()) // RealDealBet does no snooker
                return null;
            // Only the Bookmaker field is set; the Url and every other value stay as the copy
            // constructor leaves them.
            OddsEntityLight result = new OddsEntityLight(odd) { Bookmaker = NameEnum.ToString() };
            return result;
        }
    }
}
