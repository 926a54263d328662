/*
 * Describes one bookmaker to the rest of the program by overriding BookmakerBase members: fixed
 * affiliate and login links, one known domain, a Los Angeles time zone, the sports offered, and
 * two rule lookups. The rule methods map a sport to the name of a GameLengthRuleEnum value or an
 * interruption rule enum, returned as a string; only hockey also looks at the odds type and info
 * text.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class BookmakerEu : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.BookmakerEu; } }
        public override string AffiliateURL { get { return "http://valnolor.com/bookmakereu"; } }
        public override string LoginURL { get { return "http://www.bookmaker.eu/"; } }

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
        {
            new DomainInformation() {Domain = "www.bookmaker.eu"},
        };

        /// <summary>
        /// The time zone is looked up again by its Olson name on every read.
        /// </summary>
        public override TZ4Net.OlsonTimeZone TimeZone { get { return TZ4Net.OlsonTimeZone.GetInstanceFromOlsonName("America/Los_Angeles"); } }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // A fresh list is built on each call, so a caller that edits it changes nothing
                // for later reads.
                return new List<SportEnum>()
                {
                    SportEnum.Boxing, SportEnum.Soccer, SportEnum.Hockey, SportEnum.Basketball, SportEnum.Tennis
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Lowered so the hockey checks match "USA" or "NHL" in any case; a null info throws
            // here, before any sport is checked.
            info = info.ToLowerInvariant();
            switch (sport)
            {
                case SportEnum.Soccer:
                case SportEnum.Boxing:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();

                case SportEnum.Hockey:
                    // For example, info "NHL Playoffs" with a non-three-way odds type gives
                    // OvertimeIncluded, while a three-way market, or text with neither marker,
                    // counts regular time only.
                    if ((info.Contains("usa") || info.Contains("nhl")) && oddsType != OddsTypeEnum.Threeway)
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    else
                        return GameLengthRuleEnum.RegularTime.ToString();

                case SportEnum.Tennis:
                case SportEnum.Basketball:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();

                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            info = info.ToLowerInvariant();
            if (sport == SportEnum.Tennis)
            {
                return TennisRuleEnum.GameIsPlayed.ToString();
            }
            else if (sport == SportEnum.Baseball)
            {
                return BaseballRuleEnum.ListedPitchers.ToString();
            }

            // Sports other than tennis and baseball have no interruption rule and yield null.
            return null;
        }
    }
}
