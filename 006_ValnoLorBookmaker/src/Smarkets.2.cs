/*
 * Configures one exchange-style bookmaker for BookmakerBase. Besides its domains, link, UTC time
 * zone and covered sports, it turns on commission with matching lowest and default values, sets a
 * rounding step and reports no limiting. Game length is fixed per sport except ice hockey, where
 * the market type and the info text decide. The baseball interruption rule depends on whether info
 * is present.
 */
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Smarkets : BookmakerBase
    {
        /// <summary>
        /// One list per instance, exposed by reference through KnownDomains.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>{
            new DomainInformation {Domain = "www.smarkets.com"}
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Smarkets; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/smarkets"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        /// <summary>
        /// Turns commission on; the two values below set the same figure as both the lowest and the
        /// default.
        /// </summary>
        public override bool HasCommission
        {
            get { return true; }
        }

        public override decimal LowestCommission
        {
            get { return 2M; }
        }

        public override decimal DefaultCommission
        {
            get { return 2M; }
        }

        public override decimal DefaultRounding
        {
            // Default rounding step applied by the base class.
            get { return 0.01M; }
        }

        public override bool IsLimiting
        {
            get { return false; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); }
        }


        public override List<SportEnum> SupportedSports
        {
            get
            {
                // A new list on every read. Basketball is not listed here and falls to Unknown in
                // GetGameLengthRule.
                return new List<SportEnum>
                {
                    SportEnum.AmericanFootball,
                    SportEnum.Football,
                    SportEnum.Tennis,
                    SportEnum.HockeyIce,
                    SportEnum.Handball,
                    SportEnum.Volleyball,
                    SportEnum.Baseball,
                    SportEnum.AustralianRulesFootball
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.AmericanFootball:
                case SportEnum.Volleyball:
                case SportEnum.Handball:
                case SportEnum.Baseball:
                    // Volleyball, handball and baseball are grouped with American football as
                    // including overtime.
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Tennis:
                case SportEnum.Football:
                case SportEnum.AustralianRulesFootball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.HockeyIce:
                    {
                        // Three-way ice hockey markets are settled on regular time before info is
                        // read.
                        if (oddsType == OddsTypeName.Threeway)
                            return GameLengthRuleEnum.RegularTime.ToString();

                        // For other hockey markets, info decides: text like
                        // "match-odds-regular-time" or "REGULAR_TIME" returns RegularTime, while
                        // "Match Winner" returns OvertimeIncluded. On this path a null info
                        // throws.
                        if (info.ToLower().Contains("regular-time") || info.ToLower().Contains("regular_time"))
                            return GameLengthRuleEnum.RegularTime.ToString();
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    }
                default:
                    //non supported sport
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.ForfeitOnRetirement.ToString();
            if (sport == SportEnum.Baseball)
            {
                // Baseball with null or empty info returns Surrender; any text returns Void. Other
                // sports except tennis return null.
                if (string.IsNullOrEmpty(info))
                    return BaseballRuleEnum.Surrender.ToString();
                return BaseballRuleEnum.Void.ToString();
            }

            return null;
        }
    }
}
