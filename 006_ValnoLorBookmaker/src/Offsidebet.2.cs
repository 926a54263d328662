/*
 * Describes one bookmaker to the shared base class, with a fixed cookie string and London time.
 * GetGameLengthRule takes explicit phrases in info before a per-sport default, where hockey
 * depends on whether the odds type is OddsType.Win. GetGameInterruptionRule depends only on the
 * sport.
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
    public class Offsidebet : BookmakerBase
    {
        public override BookmakerEnum NameEnum => BookmakerEnum.Offsidebet;
        public override string AffiliateURL => @"http://valnolor.com/offsidebet";
        /// <summary>
        /// Built once per instance and handed out as the same object by KnownDomains.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains =
            new List<DomainInformation>
            {
                new DomainInformation {Domain = @"http://en.offsidebet.com/"},
            };
        public override List<DomainInformation> KnownDomains => _knownDomains;

        public override string Cookies => "NET_SessionId=SESSION_ID_PLACEHOLDER";

        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromOlsonName("Europe/London");

        /// <summary>
        /// A new list is built on each read, so callers cannot change it for others.
        /// </summary>
        public override List<SportEnum> SupportedSports => new List<SportEnum>
            {
                SportEnum.Tennis,
                SportEnum.Soccer,
                SportEnum.Basketball,
                SportEnum.AmericanFootball,
                SportEnum.Hockey,
                SportEnum.Baseball,
                SportEnum.Handball,
                SportEnum.WaterPolo,
            };

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // These ordinal, case-sensitive phrase checks run before the sport switch. "regular
            // time" is tested first, so it wins when both phrases appear. info must be non-null.
            if (info.Contains("regular time"))
                return GameLengthRuleEnum.RegularTime.ToString();
            
            if (info.Contains("overtime included"))
                return GameLengthRuleEnum.OvertimeIncluded.ToString();

            // The per-sport fallback for info that holds neither phrase.
            switch (sport)
            {
                case SportEnum.Soccer:
                case SportEnum.Tennis:
                case SportEnum.Handball:
                case SportEnum.TableTennis:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
                case SportEnum.WaterPolo:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Hockey:
                    // Strings are compared by value. Only an odds type equal to OddsType.Win gives
                    // OvertimeIncluded; any other odds type gives RegularTime.
                    if (oddsType != OddsType.Win)
                    {
                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
                    else
                    {
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    }                
            }

            // All sports in SupportedSports have a case above, so only other sports get Unknown.
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Only the sport decides. Sports other than tennis and baseball get null.
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.ActiveT.ToString();
                case SportEnum.Baseball:
                    return BaseballRuleEnum.Win9.ToString();
            }
            return null;
        }

    }
}
