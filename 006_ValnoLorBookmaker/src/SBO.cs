/*
 * Describes one sportsbook to the bookmaker framework by overriding BookmakerBase members with
 * fixed values: hosts, affiliate link, cookie string, Manila time zone and sport list. Two rule
 * methods turn a sport plus market text into the name of a GameLengthEnum or interruption-rule
 * value. They choose by sport first, then by keywords in the event name, odds type or info string.
 * The nested SBOAutoSurfData and EventInfo types carry per-match data, and SetEuroUrl builds a
 * match page address from sport, event, match id and participant names.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class SBO : BookmakerBase
    {
        /// <summary>
        /// Every KnownDomains call returns this same list instance; readonly stops reassignment of
        /// the field but not changes to the list's contents.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation> {
            new DomainInformation{ Domain = "sports.sbobet.com" },
            new DomainInformation{ Domain = "www.colourhim.com" },
            new DomainInformation{ Domain = "www.sbo168.com" }
        };

        /// <summary>
        /// Locale segment placed between the host and the sport in the address built by SetEuroUrl.
        /// </summary>
        public const string LocaleUrl = "/en/euro";

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.SBO; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/sbo"; }
        }

        public override bool AffiliateDeal
        {
            get { return true; }
        }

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

        public override List<SportEnum> SupportedSports
        {
            // A new list is built on each read, so a caller that edits it does not change what
            // later callers get.
            get { return new List<SportEnum> { SportEnum.Soccer, SportEnum.Tennis, SportEnum.Volleyball, SportEnum.Hockey, SportEnum.Baseball, SportEnum.Handball, SportEnum.Football, SportEnum.Basketball }; }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
        {
            // Lowered once so the keyword checks below ignore case; a null eventName throws here
            // for every sport.
            string lowerEventName = eventName.ToLower();

            switch (sport)
            {
                case SportEnum.Basketball:
                case SportEnum.Football:
                    // Any name containing "overtime" counts extra periods, e.g. "Team A vs Team B
                    // (Overtime)" gives OvertimeIncluded, while "Team A vs Team B" gives
                    // RegularTime.
                    if (lowerEventName.Contains("overtime"))
                        return GameLengthEnum.OvertimeIncluded.ToString();

                    return GameLengthEnum.RegularTime.ToString();
                case SportEnum.Tennis:
                    return GameLengthEnum.RegularTime.ToString();
                case SportEnum.Hockey:
                    // The regular-time phrase is tested first, so text holding both phrases yields
                    // RegularTime; every other hockey name, including one with neither phrase,
                    // yields OvertimeIncluded.
                    if (lowerEventName.Contains("regular time only"))
                        return GameLengthEnum.RegularTime.ToString();
                    if (lowerEventName.Contains("including overtime and penalty shootouts"))
                        return GameLengthEnum.OvertimeIncluded.ToString();
                    return GameLengthEnum.OvertimeIncluded.ToString();
                case SportEnum.Soccer:
                    // Case-sensitive: any odds type containing "First_Half", e.g.
                    // "First_Half_Handicap", maps to Half1; the event name plays no part for
                    // soccer.
                    if (oddsType.StartsWith("First_Half_") || oddsType.Contains("First_Half"))
                        return GameLengthEnum.Half1.ToString();
                    else
                        return GameLengthEnum.RegularTime.ToString();
                case SportEnum.Volleyball:
                case SportEnum.Handball:
                    return GameLengthEnum.OvertimeIncluded.ToString();
                case SportEnum.Baseball:
                    return GameLengthEnum.RegularTime.ToString();
                default:
                    return GameLengthEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.AllBetsOnTheMatch.ToString();
                case SportEnum.Baseball:
                    // Null or empty info selects the lineup rule; any non-empty info string
                    // selects the starting-pitcher rule.
                    if (String.IsNullOrEmpty(info))
                        return BaseballRuleEnum.AllBetsOnGivenLineup.ToString();
                    else
                        return BaseballRuleEnum.AllBetsOnStartingPitcher.ToString();
                default:
                    return null;
            }
        }

        public override BookmakerImportanceEnum Importance
        {
            get { return BookmakerImportanceEnum.Top; }
        }

        public override bool IsSharp
        {
            get { return true; } 
        }

        public class SBOAutoSurfData
        {
            /// <summary>
            /// Public field with no initializer, so it stays null until a caller assigns a list.
            /// </summary>
            public List<EventInfo> EventMappings;
            public Boolean Today { get; set; }
            public String MatchId { get; set; }
            public String SportId { get; set; }
            public String EuroUrl { get; set; }

            /// <summary>
            /// Example: "Football", "Premier League", matchId "123-45", "Team A" and "Team B" give
            /// a path ending "/en/euro/football/premier-league/123/team-a-vs-team-b". Only the part
            /// of matchId before its first hyphen is used; without a hyphen IndexOf returns -1 and
            /// Substring throws ArgumentOutOfRangeException.
            /// </summary>
            public void SetEuroUrl(String sportName, String eventName, String matchId, String participant1, String participant2)
            {
                EuroUrl = String.Format("http://www.sbobet.com" + LocaleUrl + "/{0}/{1}/{2}/{3}-vs-{4}",
                                        sportName.ToLower(),
                                        eventName.ToLower().Replace(" ", "-"),
                                        matchId.Substring(0, matchId.IndexOf("-")),
                                        participant1.ToLower().Replace(" ", "-"),
                                        participant2.ToLower().Replace(" ", "-"));
            }
        }

        public class EventInfo
        {
            public String Region { get; set; }
            public String Id { get; set; }
            public String EventName { get; set; }
            public String Url { get; set; }
            public String AutoSurfExtension { get; set; }
        }

    }
}
