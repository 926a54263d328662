/*
 * Describes one bookmaker to the shared base class and works out settlement rules from the sport.
 * GetGameLengthRule lowercases info and decides by sport; info matters only for hockey, through an
 * "ot " prefix. GetGameInterruptionRule returns fixed rules for tennis and baseball. OddsInfo
 * round-trips through Newtonsoft.Json, so text made by its ToString can be read back by
 * FromString.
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
    public class GoBetGo : BookmakerBase
    {
        /// <summary>
        /// Holds five integer ids. ToString and FromString convert through JSON in opposite
        /// directions: ids 1 to 5 serialize to an object with SportId 1 up to OddId 5 and parse
        /// back to the same values. A property missing from the JSON keeps the int default of 0.
        /// </summary>
        public class OddsInfo
        {
            public int SportId { get; set; }
            public int EventId { get; set; }
            public int MatchId { get; set; }
            public int BetId { get; set; }
            public int OddId { get; set; }

            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }

            public static OddsInfo FromString(string json)
            {
                return JsonConvert.DeserializeObject<OddsInfo>(json);
            }
        }

        public override BookmakerEnum NameEnum => BookmakerEnum.GoBetGo;
        public override string AffiliateURL => @"http://valnolor.com/gobetgo";
        public override string LoginURL => @"http://gobetgo.com/";

        /// <summary>
        /// Built once per instance; KnownDomains hands out this same list each time, so edits by
        /// one caller are seen by all.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains =
            new List<DomainInformation>
            {
                new DomainInformation {Domain = @"www.gobetgo.com"},
            };
        public override List<DomainInformation> KnownDomains => _knownDomains;

        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromAbbreviation("UTC");


        /// <summary>
        /// A new list is built on each read, so a caller that adds to or removes from it changes
        /// nothing here.
        /// </summary>
        public override List<SportEnum> SupportedSports =>
            new List<SportEnum>
            {
                SportEnum.AmericanFootball,
                SportEnum.Baseball,
                SportEnum.Basketball,
                SportEnum.Hockey,
                SportEnum.Soccer,
                SportEnum.Tennis
            };

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // info must be non-null because it is lowercased before any test. Lowercasing lets the
            // hockey prefix check ignore case.
            info = info.ToLowerInvariant();

            switch (sport)
            {
                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Hockey:
                    // Needs "ot" followed by a space at the very start. "OT Moneyline" becomes "ot
                    // moneyline" and gives OvertimeIncluded, while "Other" or "Moneyline OT" give
                    // RegularTime.
                    if (info.StartsWith("ot "))
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    else
                        return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Baseball:
                case SportEnum.Soccer:
                case SportEnum.Tennis:
                    return GameLengthRuleEnum.RegularTime.ToString();
            }
            // The switch covers exactly the six sports in SupportedSports, so only a sport outside
            // that list gets Unknown.
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // info must be non-null here too, since it is lowercased on entry.
            info = info.ToLowerInvariant();

            // Tennis and baseball get fixed rules whatever the odds type or info, and every other
            // sport yields null.
            if (sport == SportEnum.Tennis)
            {
                return TennisRuleEnum.ActiveT.ToString();
            }
            else if (sport == SportEnum.Baseball)
            {
                return BaseballRuleEnum.Win9Bet7.ToString();
            }
            else
                return null;
        }
    }
}
