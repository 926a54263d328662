/*
 * Describes one bookmaker to the shared framework: identity, referral link, three known domains, a
 * default cookie string, a Manila time zone and eight supported sports. GetGameLengthRule reads
 * the lowercased event name for table tennis, darts and ice hockey, and the odds type for soccer.
 * Other sports get a fixed rule. GetGameInterruptionRule depends on the sport and, for baseball,
 * on whether any info text is present. The nested SBOAutoSurfData and EventInfo hold the data used
 * to find a match again, including a page address assembled by SetEuroUrl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class SBO:BookmakerBase
    {
        #region Base members

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.SBO; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/sbo"; }
        }

        /// <summary>
        /// The same list instance is returned by every KnownDomains call.
        /// </summary>
        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                                                    {
                                                        new DomainInformation {Domain = "sports.sbobet.com"},
                                                        new DomainInformation {Domain = "www.colourhim.com"},
                                                        new DomainInformation {Domain = "www.sbo168.com"}
                                                    };

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override string Cookies
        {
            get { return "lang=en; visited=yes; last_visit=asia"; }
        }


        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Asia/Manila"); }
        }

        #endregion

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                           {
                               SportEnum.Soccer,
                               SportEnum.Tennis,
                               SportEnum.Basketball,
                               SportEnum.IceHockey,
                               SportEnum.Baseball,
                               SportEnum.Handball,
                               SportEnum.Darts,
                               SportEnum.TableTennis
                           };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
        {
            // eventName must not be null, or ToLower throws.
            var name = eventName.ToLower();
            switch (sport)
            {
                case SportEnum.TableTennis:
                case SportEnum.Darts:
                    // For table tennis and darts, only the word "overtime" in the event name turns
                    // on OvertimeIncluded. Any other name gives RegularTime.
                    if (name.Contains("overtime")) return GameLengthRule.OvertimeIncluded;
                       return GameLengthRule.RegularTime;

                case SportEnum.Tennis:
                    return GameLengthRule.RegularTime;
                case SportEnum.IceHockey:
                    // Ice hockey gives RegularTime only for the phrase "regular time only". Every
                    // other name gives OvertimeIncluded.
                    if (name.Contains("regular time only")) return GameLengthRule.RegularTime;
                    if (name.Contains("including overtime and penalty shootouts")) return GameLengthRule.OvertimeIncluded;
                    return GameLengthRule.OvertimeIncluded;
                case SportEnum.Soccer:
                    // Soccer markets whose odds type names the first half, such as
                    // "First_Half_OverUnder", are settled on the first half alone (Half1).
                    // oddsType must not be null for soccer.
                    if (oddsType.StartsWith("First_Half_") || oddsType.Contains("First_Half")) return GameLengthRule.Half1;
                    return GameLengthRule.RegularTime;
                case SportEnum.Basketball:
                case SportEnum.Handball:
                    return GameLengthRule.OvertimeIncluded;

                case SportEnum.Baseball:
                    return GameLengthRule.RegularTime;
                default:
                    return GameLengthRule.Unknown;
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    // Tennis needs the match completed. Baseball gives MustFinish for null or
                    // empty info and AnyTeamThrows for any other text.
                    return TennisRuleEnum.MustBeCompleted.ToString();
                case SportEnum.Baseball:
                    if (string.IsNullOrEmpty(info)) return BaseballRuleEnum.MustFinish.ToString();
                    return BaseballRuleEnum.AnyTeamThrows.ToString();
            }
            return null;
        }

        public override BookmakerImportanceEnum Importance
        {
            get
            {
                return BookmakerImportanceEnum.Default;
            }
        }


        /// <summary>
        /// Data kept to reach a match again: per-region event mappings, whether the match is today,
        /// match and sport ids, and a derived page address.
        /// </summary>
        public class SBOAutoSurfData
        {
            /// <summary>
            /// This is a public field rather than a property, and it stays null until a caller
            /// assigns it.
            /// </summary>
            public List<EventInfo> EventMappings;

            public bool Today { get; set; }

            public string MatchId { get; set; }

            public string SportId { get; set; }

            public string EuroUrl { get; set; }

            /// <summary>
            /// Builds EuroUrl from lowercased parts, turning spaces into hyphens in the event and
            /// participant names; no other characters are replaced. The match segment is the text
            /// before the first hyphen, so matchId must contain "-", or IndexOf returns -1 and
            /// Substring throws. Example: "Soccer", "Premier League", "1234-5", "Team A", "Team B"
            /// end in /soccer/premier-league/1234/team-a-vs-team-b.
            /// </summary>
            public void SetEuroUrl(string sportName, string eventName, string matchId, string participant1,
                                   string participant2)
            {
                EuroUrl = string.Format("http://www.sbobet.com/euro/{0}/{1}/{2}/{3}-vs-{4}", sportName.ToLower(),
                                        eventName.ToLower().Replace(" ", "-"), matchId.Substring(0, matchId.IndexOf("-")),
                                        participant1.ToLower().Replace(" ", "-"), participant2.ToLower().Replace(" ", "-"));
            }
        }

        /// <summary>
        /// One entry of EventMappings: a region, the event id and name there, its page Url and an
        /// extra auto-surf string.
        /// </summary>
        public class EventInfo
        {
            public string Region { get; set; }

            public string Id { get; set; }

            public string EventName { get; set; }

            public string Url { get; set; }

            public string AutoSurfExtension { get; set; }
        }
    }
}
