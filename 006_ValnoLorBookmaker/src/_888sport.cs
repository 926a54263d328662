/*
 * Supplies 888sport bookmaker settings: two known domains (.com and an Italian .it site with a
 * path replacement), CET time, seven supported sports, and a nested JSON-serialisable record that
 * builds a single-bet event URL. The game-length rule reads the market description first, so
 * explicit overtime or regular-time wording wins over any sport default. Only after that do the
 * sport and odds type decide, with extra cases for basketball and hockey. The interruption rule
 * ignores both the odds type and the text.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;
using Newtonsoft.Json;

namespace ValnoLor.Bookmaker
{
    public class _888sport : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                {
                    new DomainInformation 
                    { 
                        // The .com entry sets only the domain; the .it entry below also carries a
                        // path operation and a SupportedToStep of GetOddsFromUrl.
                        Domain = "www.888sport.com",
                    },
                    new DomainInformation 
                    { 
                        PathOperations = new PathOperations().AddStraightReplacement("/bet/", "/scommesse-sportive/"),
                        SupportedToStep = AutoSurfType.GetOddsFromUrl,
                        Domain = "www.888sport.it",
                    }
                };

        /// <summary>
        /// Pairs an event ID with an odds ID; ToString and FromString round-trip it through JSON so
        /// it can travel as one string.
        /// </summary>
        public class _888sportAutoSurfData
        {
            public string EventId { get; set; }
            public string OddsId { get; set; }

            public string Url
            {
                // Both IDs are inserted as they stand, e.g. EventId "123" and OddsId "456" give
                // ".../#/event/123/coupon/single,456,p,[0]"; a null ID leaves its slot empty.
                get { return string.Format("http://www.888sport.com/#/event/{0}/coupon/single,{1},p,[0]", EventId, OddsId); }
            }

            public override string ToString()
            {
                // Json.NET also writes the read-only Url property; on reading it is skipped
                // because it has no setter.
                return JsonConvert.SerializeObject(this);
            }

            public static _888sportAutoSurfData FromString(string input)
            {
                // Fields missing from the JSON stay null; malformed JSON makes Json.NET throw.
                return JsonConvert.DeserializeObject<_888sportAutoSurfData>(input);
            }
        }

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum._888sport; }
        }

        public override string DisplayName
        {
            get { return "888sport"; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/888sport"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            // CET is looked up by abbreviation on every read.
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("CET"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                    {
                        SportEnum.AmericanFootball,
                        SportEnum.Baseball,
                        SportEnum.Basketball,
                        SportEnum.Hockey,
                        SportEnum.Cricket,
                        SportEnum.Soccer,
                        SportEnum.Tennis,
                    };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Lower-cased so the phrase checks ignore case; a null description throws here.
            description = description.ToLower();
            // Checks run in order, so overtime wording wins: "regular time incl. overtime" gives
            // OvertimeIncluded. "full time" must be the whole description, while the other phrases
            // may appear anywhere.
            if (description.Contains("overtime"))
                return "OvertimeIncluded";
            else if (description.Contains("regular time") || description.Equals("full time"))
                return "RegularTime";

            // Reached only when the description does not itself state the game length.
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Darts:
                case SportEnum.Golf:
                case SportEnum.Baseball:
                    return "RegularTime";
                case SportEnum.Basketball:
                    // Three-outcome odds types count regulation only; otherwise NBA or NCAA text
                    // means overtime counts.
                    if (OddsType.HasThreeOutcomes(oddsType))
                        return "RegularTime";
                    else
                    {
                        if (description.Contains("nba") || description.Contains("ncaa"))
                            return "OvertimeIncluded";

                        if (oddsType == "OverUnder")
                        {
                            //quick default: oddsType.OverUnder => overtime included
                            return "OvertimeIncluded";
                        }
                        else if (oddsType == "Threeway") {
                            // Reached for "Threeway" only if HasThreeOutcomes returned false for
                            // it.
                            return "RegularTime";
                        }

                        // Any other non-NBA, non-NCAA basketball odds type, such as "Win", counts
                        // overtime.
                        return "OvertimeIncluded";
                    }
                case SportEnum.AmericanFootball:
                    return "OvertimeIncluded";
                case SportEnum.Hockey:
                    // The odds type is checked before the text, so "DoubleChance" gives
                    // RegularTime even on an NHL line, while other NHL odds types include
                    // overtime.
                    if (oddsType == "Threeway" || oddsType == "DoubleChance" || oddsType == "EuropeanHandicap")
                        return "RegularTime";
                    if (description.Contains("nhl"))
                        return "OvertimeIncluded";
                    return "RegularTime";
            }
            // Sports with no case, such as Cricket, return "Unknown" unless the description
            // already decided the result.
            return "Unknown";
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        { 
            // Tennis uses the scoring-tiebreak rule, baseball the simple rule, and other sports
            // get null.
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.ScoringTiebreak.ToString();
            else if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.SimpleRule.ToString();
            else
                return null;
        }
    }
}
