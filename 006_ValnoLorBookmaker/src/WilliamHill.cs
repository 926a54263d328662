/*
 * Gives fixed settings for one bookmaker and three rule methods that read the market description.
 * Two regional hosts carry PathOperations that register a language-segment pair and a pair
 * replacing "-vs-" with an encoded separator. GetGameLengthRule checks phrases that apply to any
 * sport before it branches by sport. GetGameCountRule classifies tennis markets by the suffix of
 * their text.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class WilliamHill : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation> {
            new DomainInformation{ Domain = "sports.williamhill.com" }, 
            new DomainInformation{ Domain = "sports.williamhill.it", PathOperations = new PathOperations().AddStraightReplacement("/betting/en-gb/", "/betting/it-it/").AddStraightReplacement("-vs-", "-%E2%82%8B-") }, 
            new DomainInformation{ Domain = "sports.williamhill.es", PathOperations = new PathOperations().AddStraightReplacement("/betting/en-gb/", "/betting/es-es/").AddStraightReplacement("-vs-", "-%E2%82%8B-") }
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.WilliamHill; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/williamhill"; }
        }

        public override bool AffiliateDeal
        {
            get { return true; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get { return new List<SportEnum> { SportEnum.Tennis, SportEnum.Soccer, SportEnum.Volleyball, SportEnum.Handball, SportEnum.Hockey, SportEnum.Baseball, SportEnum.Bandy, SportEnum.AmericanFootball, SportEnum.Football, SportEnum.Basketball }; }
        }


        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Lowered so every phrase test below ignores case; a null description throws for every
            // sport.
            description = description.ToLower();

            // Runs before the sport switch, so a hockey market saying "Overtime does not count"
            // gives RegularTime even where the league check would give OvertimeIncluded.
            if (description.Contains("overtime does not count"))
            {
                return GameLengthEnum.RegularTime.ToString();
            }
            else if (description.EndsWith("1st half betting") || description.Contains("- 1st half ") ||
                     description.EndsWith("first half betting") || description.Contains("- first half "))
            {
                return GameLengthEnum.Half1.ToString();
            }
            else
            {
                switch (sport)
                {
                    case SportEnum.Tennis:
                        // Set suffixes are tested only for tennis; any other tennis text gives
                        // RegularTime.
                        if (description.EndsWith("- 1st set betting"))
                            return GameLengthEnum.Set1.ToString();
                        if (description.EndsWith("- 2nd set betting"))
                            return GameLengthEnum.Set2.ToString();

                        return GameLengthEnum.RegularTime.ToString();

                    case SportEnum.Soccer:
                    case SportEnum.Basketball:
                    case SportEnum.Football:
                    case SportEnum.Baseball:
                    case SportEnum.Boxing:
                        return GameLengthEnum.RegularTime.ToString();

                    case SportEnum.Volleyball:
                    case SportEnum.Handball:
                        return GameLengthEnum.OvertimeIncluded.ToString();

                    case SportEnum.Hockey:
                        // Three-outcome odds types settle on regular time before the league check.
                        // Otherwise text naming nhl, ncaa or ahl gives OvertimeIncluded, and other
                        // hockey gives RegularTime.
                        if (OddsType.HasThreeOutcomes(oddsType))
                            return GameLengthEnum.RegularTime.ToString();

                        if (description.Contains("nhl") || description.Contains("ncaa") || description.Contains("ahl"))
                            return GameLengthEnum.OvertimeIncluded.ToString();
                        else return GameLengthEnum.RegularTime.ToString();
                }
                // Sports with no case above, such as Bandy and AmericanFootball, reach this line
                // and yield Unknown.
                return GameLengthEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.AllBetsOnTheMatch.ToString();
            else if (sport == SportEnum.Baseball && info == null)
                return BaseballRuleEnum.AllBetsOnGivenLineup.ToString();
            else if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.AllBetsOnStartingPitcher.ToString();
            else
                return null;
        }

        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            if (sport != SportEnum.Tennis)
                return null;

            // Suffixes are matched on the raw info, so case matters. For example, "Player A v
            // Player B - Total Match Games" gives Games, a "- Match Betting" suffix gives null,
            // and other tennis text gives Unknown. A null info throws here for tennis.
            if (info.EndsWith(" - Total Match Games") || info.EndsWith("- Game Handicap Betting"))
                return GameCountEnum.Games.ToString();

            if (info.EndsWith("- Match Betting") || info.EndsWith("- 1st Set Betting") || info.EndsWith("- 2nd Set Betting"))
                return null;

            return GameCountEnum.Unknown.ToString();
        }
    }
}
