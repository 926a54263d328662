/*
 * Describes one bookmaker to the shared bookmaker framework by overriding BookmakerBase members:
 * its identity, referral link, known domains, a default cookie string, its home time zone and the
 * sports it covers. The two rule methods turn a sport, an odds type and free-text market info into
 * the rule codes the rest of the program compares between bookmakers. Game length is decided by
 * checking the text first, then the odds type, then the sport. Interruption rules depend only on
 * the sport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class PaddyPower : BookmakerBase
    {
        #region Base members

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.PaddyPower; }
        }

        public override string AffiliateURL
        {
            get { return "http://media.paddypower.com/redirect.aspx?pid=10051289&bid=1896"; }
        }

        /// <summary>
        /// KnownDomains returns this same instance on every call, so changes a caller makes to it
        /// persist. Only the second entry sets a login page and a SupportedToStep value.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                                                            {
                                                                new DomainInformation {Domain = "www.paddypower.com"},
                                                                new DomainInformation
                                                                {
                                                                    Domain = "www.paddypower.it",
                                                                    LoginUrl = "http://www.paddypower.it/scommesse",
                                                                    SupportedToStep = AutoSurfType.Complete
                                                                }
                                                            };

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override string Cookies
        {
            get { return "P_PREFS=LANG=en|PRICE_TYPE=ODDS;"; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/Dublin"); }
        }

        #endregion

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // A new list is built on each call, so callers may change it without affecting
                // this class.
                return new List<SportEnum>
                           {
                               SportEnum.Soccer,
                               SportEnum.Basketball,
                               SportEnum.Tennis,
                               SportEnum.IceHockey,
                               SportEnum.Baseball
                           };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Lowercasing lets the phrase checks match any capitalisation. info must not be null,
            // or ToLower throws.
            info = info.ToLower();
            if (info.Contains("regular time only")) return GameLengthRule.RegularTime;
            // Any three-outcome odds type counts as regular time before the sport is looked at.
            // Example: ice hockey OverUnder with info "Regular Time Only" returns RegularTime at
            // the text check, though the sport branch alone would give OvertimeIncluded.
            if (OddsType.HasThreeOutcomes(oddsType)) return GameLengthRule.RegularTime;
            switch (sport)
            {
                case SportEnum.Soccer:
                case SportEnum.Tennis:
                case SportEnum.Baseball:
                    return GameLengthRule.RegularTime;

                // Ice hockey counts overtime for an NHL mention, or for a handicap, over/under or
                // win market. Any other odds type breaks out of the switch and ends as Unknown.
                case SportEnum.IceHockey:
                    if (info.Contains("nhl")) return GameLengthRule.OvertimeIncluded;
                    if (oddsType == OddsType.AsianHandicap || oddsType == OddsType.OverUnder || oddsType == OddsType.Win)
                        return GameLengthRule.OvertimeIncluded;
                    if (oddsType == OddsType.Threeway)
                        return GameLengthRule.RegularTime;
                    break;

                case SportEnum.Basketball:
                // Handball and Rugby are handled here even though they are not in SupportedSports.
                case SportEnum.Handball:
                    if (oddsType == OddsType.AsianHandicap || oddsType == OddsType.OverUnder || oddsType == OddsType.Win)
                        return GameLengthRule.OvertimeIncluded;
                    if (oddsType == OddsType.Threeway)
                        return GameLengthRule.RegularTime;

                    break;

                case SportEnum.Rugby:
                    return GameLengthRule.RegularTime;

                default:
                    return GameLengthRule.Unknown;
            }
            // Reached only through the ice hockey and basketball/handball breaks, when no odds
            // type matched.
            return GameLengthRule.Unknown;
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Rule codes are enum member names as strings. Sports other than tennis and baseball
            // get null, meaning no rule.
            if (sport == SportEnum.Tennis) return TennisRuleEnum.MustReachCeil.ToString();
            if (sport == SportEnum.Baseball) return BaseballRuleEnum.AnyTeamThrows.ToString();

            return null;
        }
    }
}
