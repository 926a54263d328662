/*
 * Defines a bookmaker with its own rules for how much of a game a bet covers and what happens when
 * a tennis match is interrupted. GetGameLengthRule checks the market description first, then
 * whether the odds type has three outcomes, then falls back to a default for each sport.
 * GetGameInterruptionRule gives an answer only for tennis. The nested AutoSurfData holds event,
 * market, sequence and selection ids and turns itself into JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ValnoLor.Common.Constants;
using ValnoLor.Common;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class StanleybetDK : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.stanleybet.dk"},
        };

        public override BookmakerEnum NameEnum => BookmakerEnum.StanleybetDK;
        /// <summary>
        /// Uses the inherited DefaultDomainComplete rather than a valnolor.com affiliate path.
        /// </summary>
        public override string AffiliateURL => DefaultDomainComplete;
        public override List<DomainInformation> KnownDomains => _knownDomains;
        public override string Cookies => "";
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromAbbreviation("GMT");

        public override List<SportEnum> SupportedSports => new List<SportEnum>
        {
            SportEnum.MMA,
            SportEnum.Basketball,
            SportEnum.Hockey,
            SportEnum.Soccer,
            SportEnum.Tennis,
        };

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Lower-cased and trimmed so the suffix check below ignores case and surrounding
            // spaces; a null description throws here.
            description = description.ToLower().Trim();
            // A description ending in "1. halvleg" overrides every other rule; for example, "Mål
            // 1. Halvleg " gives Half1.
            if (description.EndsWith("1. halvleg"))
                return "Half1";

            // Checked before the sport switch, so any three-outcome market is RegularTime even for
            // sports whose default includes overtime.
            if (OddsType.HasThreeOutcomes(oddsType))
                return "RegularTime";          // Used when 1x2, double chance or draw no bet

            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                    return "RegularTime";
                case SportEnum.MMA:
                case SportEnum.Basketball:
                    return "OvertimeIncluded";
                case SportEnum.Hockey:
                    // Only the exact, case-sensitive "Win" type counts overtime for hockey; any
                    // other type gives RegularTime.
                    if (oddsType == "Win")
                        return "OvertimeIncluded";
                    return "RegularTime";
                default:
                    // Any sport not listed above, for example horse racing or handball, falls
                    // through to here.
                    return "Unknown";
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Tennis uses the Retired rule whatever the odds type or info.
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Retired.ToString();
            // Every sport other than tennis gets null, meaning this bookmaker defines no
            // interruption rule for it.
            return null;
        }

        public class AutoSurfData
        {
            public string EventId { get; set; }
            public string MarketId { get; set; }
            public string SequenceId { get; set; }
            public string SelectionId { get; set; }

            public override string ToString()
            {
                // Uses Json.NET's default settings, so all four properties appear, nulls included;
                // for example, {"EventId":"1","MarketId":"2","SequenceId":"3","SelectionId":"4"}.
                return JsonConvert.SerializeObject(this);
            }
        }
    }
}
