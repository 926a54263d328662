/*
 * Describes one bookmaker whose odds are copies of another bookmaker's odds rather than odds of
 * its own. CloneOf names that source and CloneOdds relabels each copied odd with this bookmaker's
 * name. The two rule methods turn a sport, an odds type and market text into the string name of a
 * game-length or interruption enum value. The nested OddsInfo type carries a match, market and
 * odds id and turns them into JSON and back.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.TypedListClasses;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Rivalo : BookmakerBase
    {
        /// <summary>
        /// The list is built once per instance, and KnownDomains hands out this same object, so any
        /// change a caller makes to it stays.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
               new DomainInformation(){ Domain = "www.rivalo.com", LoginUrl = "https://www.rivalo.com/login"},
               new DomainInformation(){ Domain = "www.rivalo.it", LoginUrl = "https://www.rivalo.it/login"},

        };

        public override BookmakerEnum NameEnum
        {
            get { return Constants.BookmakerEnum.Rivalo; }
        }

        /// <summary>
        /// Marks this bookmaker as a copy of the one returned here; CloneOdds below builds the
        /// relabelled odd.
        /// </summary>
        public override BookmakerEnum CloneOf
        {
            get
            {
                return BookmakerEnum.Betfred;
            }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/rivalo"; }
        }


        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            // The abbreviation is looked up again on every get, because no instance is cached.
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("CET"); }
        }

        public override List<SportEnum> SupportedSports
        {
            // A new list is built on each call, so a caller that changes it does not affect later
            // calls.
            get { return new List<SportEnum>() { SportEnum.AmericanFootball, SportEnum.AussieRules, SportEnum.Baseball, SportEnum.IceHockey, SportEnum.Basketball, SportEnum.RugbyLeague, SportEnum.RugbyUnion, SportEnum.Football, SportEnum.Tennis }; }
        }

        /// <summary>
        /// The text check runs before the sport switch, so it overrides the sport default. For
        /// example, Football with "Winner (Incl. Extra Time/Penalty)" is lowercased, matches, and
        /// returns OvertimeIncluded. Lowercasing makes the match case-insensitive, and description
        /// must not be null. oddsType is not read.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            if (description.ToLowerInvariant().Contains("incl. extra time/penalty"))
                return GameLengthRuleEnum.OvertimeIncluded.ToString();

            switch (sport)
            {
                case SportEnum.AussieRules:
                case SportEnum.AmericanFootball:
                case SportEnum.IceHockey:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Tennis:
                case SportEnum.Football:
                case SportEnum.Basketball:
                case SportEnum.RugbyUnion:
                case SportEnum.RugbyLeague:
                    return GameLengthRuleEnum.RegularTime.ToString();
                // A sport in neither group, such as Netball, gets Unknown instead of an exception.
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        /// <summary>
        /// Only Tennis and Baseball get a rule, and every other sport returns null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis) return TennisRuleEnum.KeepOddsOpen.ToString();
            if (sport == SportEnum.Baseball) return BaseballRuleEnum.FullGame.ToString();

            return null;
        }

        /// <summary>
        /// Starts from the copy constructor's result and replaces only Bookmaker; match is not
        /// read.
        /// </summary>
        override public OddsEntityLight CloneOdds(OddsEntityLight odd, MatchEntityLight match)
        {
            return new OddsEntityLight(odd)
            {
                Bookmaker = NameEnum.ToString(),

            };
        }


        /// <summary>
        /// Uses Newtonsoft defaults, so the JSON property names are MatchId, MarketId and OddsId,
        /// and FromString reverses ToString for these three values.
        /// </summary>
        public class OddsInfo
        {
            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }

            public static OddsInfo FromString(string input)
            {
                return JsonConvert.DeserializeObject<OddsInfo>(input);
            }

            public string MatchId { get; set; }
            public string MarketId { get; set; }
            public string OddsId { get; set; }
        }
    }
}
