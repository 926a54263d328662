/*
 * Configures one bookmaker for BookmakerBase: the domains it is known on, its odds format and time
 * zone, its covered sports, and its settlement rules. The affiliate link is not a fixed string but
 * is built from the base class's DefaultDomain. Game length depends on the sport and, for some
 * sports, on the market type. The baseball interruption rule depends on whether extra info was
 * supplied. It also nests a small holder for market and odds identifiers.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Marathonbet : BookmakerBase
    {
        /// <summary>
        /// Shared by reference through KnownDomains; it holds two hosts.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.marathonbet.com"},
            new DomainInformation {Domain = "www.marathonsportsbook.com"}
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Marathonbet; }
        }

        public override string AffiliateURL
        {
            // Formatted from DefaultDomain each time it is read, so it follows whatever domain the
            // base class reports at that moment.
            get { return string.Format("http://{0}/en/", DefaultDomain); }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        /// <summary>
        /// Overrides the base odds format with the three-decimal format constant.
        /// </summary>
        public override string OddsFormat
        {
            get { return Format.ODDSFORMAT_3DECIMALS; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // Rebuilt on each read. AustralianRulesFootball is listed here but has no case in
                // GetGameLengthRule, so it yields Unknown there.
                return new List<SportEnum>
                {
                    SportEnum.AmericanFootball,
                    SportEnum.Baseball,
                    SportEnum.Basketball,
                    SportEnum.HockeyIce,
                    SportEnum.Football,
                    SportEnum.Tennis,
                    SportEnum.Handball,
                    SportEnum.Volleyball,
                    SportEnum.BeachVolleyball,
                    SportEnum.AustralianRulesFootball
                };
            }
        }



        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
                    // Three-way basketball and American football markets exclude overtime, and
                    // every other market type for these sports includes it.
                    if (oddsType == "Threeway")
                        return GameLengthRuleEnum.RegularTime.ToString();
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.HockeyIce:
                    // Only the "Win" market on ice hockey counts overtime.
                    if (oddsType == "Win")
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Football:
                case SportEnum.Tennis:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Handball:
                case SportEnum.Volleyball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.BeachVolleyball:
                    // Beach volleyball is the one sport in this switch that includes overtime for
                    // all market types.
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
            }
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Lowercasing does not change whether info is empty, so it does not affect the
            // baseball choice below.
            if (info != null)
                info = info.ToLowerInvariant();

            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.ForfeitOnRetirement.ToString();
            if (sport == SportEnum.Baseball)
            {
                // A null info, or any non-empty text, returns Void; only an empty string returns
                // Surrender.
                return info != ""
                    ? BaseballRuleEnum.Void.ToString()
                    : BaseballRuleEnum.Surrender.ToString();
            }

            return null;
        }

        /// <summary>
        /// Returns null for every sport, replacing whatever game count rule the base class would
        /// give.
        /// </summary>
        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            return null;
        }

        /// <summary>
        /// Plain holder for a market id and an odds id, along with a flag saying whether an
        /// expanded market is needed.
        /// </summary>
        public class OddsInfo
        {
            public bool NeedsExpandedMarket { get; set; }
            public string MarketId { get; set; }
            public string OddsId { get; set; }
        }

    }
}
