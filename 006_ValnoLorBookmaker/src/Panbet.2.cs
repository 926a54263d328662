/*
 * Describes one bookmaker to BookmakerBase. It has its own enum value and display name but the
 * same odds format, time zone and settlement logic shape as the Marathonbet class. The affiliate
 * link is built from DefaultDomain. Game length follows the sport and, for some sports, the market
 * type. The baseball interruption rule depends on whether any info was passed.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Panbet : BookmakerBase
    {
        /// <summary>
        /// Shared per instance through KnownDomains.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.marathonbet.co.uk" }
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Panbet; }
        }

        public override string DisplayName
        {
            get { return "Marathonbet.co.uk"; }
        }

        public override string AffiliateURL
        {
            // Built from DefaultDomain on each read, not stored.
            get { return string.Format("http://{0}/en/", DefaultDomain); }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override string OddsFormat
        {
            // Uses the three-decimal odds format constant instead of the base format.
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
                // A fresh list each read. BeachVolleyball is listed here but has no case in
                // GetGameLengthRule, so it returns Unknown there.
                return new List<SportEnum>
                {
                    SportEnum.AmericanFootball,
                    SportEnum.Baseball,
                    SportEnum.Basketball,
                    SportEnum.HockeyIce,
                    SportEnum.Football,
                    SportEnum.Tennis,
                    SportEnum.BeachVolleyball,
                    SportEnum.Handball,
                    SportEnum.Volleyball
                };
            }
        }


        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:

                    // For basketball and American football, "Threeway" excludes overtime and any
                    // other market type includes it.
                    if (oddsType == "Threeway")
                        return GameLengthRuleEnum.RegularTime.ToString();

                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.HockeyIce:
                    // Ice hockey counts overtime only in the "Win" market.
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
            }
            // Reached by sports without a case, including BeachVolleyball.
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Lowercasing cannot change the null test below, so it has no effect on the result.
            if (info != null)
                info = info.ToLowerInvariant();
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.ForfeitOnRetirement.ToString();
            if (sport == SportEnum.Baseball)
            {
                // Any non-null info, even an empty string, returns Void; only null returns
                // Surrender.
                if ((info != null))
                    return BaseballRuleEnum.Void.ToString();
                return BaseballRuleEnum.Surrender.ToString();
            }

            return null;
        }

        /// <summary>
        /// Returns null for every input, overriding the base game count rule.
        /// </summary>
        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            return null;
        }

    }
}
