/*
 * Describes one bookmaker to the shared base class: its name, the bookmaker set as CloneOf, one
 * known domain, a Manila time zone and fixed settlement rules. No sport is listed as supported,
 * and both rule lookups return the same answer for any input. The only logic with branches is
 * CloneOdds, which copies an odds record under this bookmaker's name and picks a page address by
 * sport.
 */
using System;
using System.Collections.Generic;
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
    public class Fun88 : BookmakerBase
    {
        public override BookmakerEnum NameEnum => BookmakerEnum.Fun88;
        public override BookmakerEnum CloneOf => BookmakerEnum.Tipico;
        public override string AffiliateURL => @"http://valnolor.com/fun88";

        /// <summary>
        /// The list is built once per instance, and KnownDomains returns this same object on every
        /// read, so a caller that edits it changes it for every later reader.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains =
            new List<DomainInformation>
            {
                new DomainInformation {Domain = @"www.fun88.com"},
            };
        public override List<DomainInformation> KnownDomains => _knownDomains;

        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromOlsonName("Asia/Manila");

        /// <summary>
        /// A new empty list is built on every read, so there is nothing for callers to share or
        /// change.
        /// </summary>
        public override List<SportEnum> SupportedSports => new List<SportEnum>();

        /// <summary>
        /// Returns Unknown for any sport, odds type or info, and never reads its arguments.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            return null;
        }
        public override OddsEntityLight CloneOdds(OddsEntityLight odd, MatchEntityLight match)
        {
            // The record is copied through the copy constructor and stamped with this bookmaker's
            // name before the switch sets the page address.
            OddsEntityLight result = new OddsEntityLight(odd) { Bookmaker = NameEnum.ToString() };

            // Matches the exact, case-sensitive sport string. "Soccer" and "Basketball" get their
            // own sportsbook pages. Anything else, such as "soccer" or "Tennis", falls to the
            // general sportsbook page.
            switch (odd.Sport)
            {
                case "Soccer":
                    result.Url = @"http://www.fun88.com/en-US/Sportsbook/Soccer-Game";
                    break;
                case "Basketball":
                    result.Url = @"http://www.fun88.com/en-US/Sportsbook/Basketball-Game";
                    break;
                default:
                    result.Url = @"http://www.fun88.com/en-US/Sportsbook";
                    break;
            }

            return result;
        }
    }
}
