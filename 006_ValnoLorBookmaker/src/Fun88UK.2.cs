/*
 * Declares a bookmaker that takes its odds by cloning the bookmaker named in CloneOf. CloneOdds
 * copies each odds entry, relabels it with this bookmaker's name and points it at one fixed
 * sportsbook page. It lists no sports of its own, and its rule queries answer Unknown and null.
 * Times are read in the Europe/London zone.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Fun88UK : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Fun88UK; }
        }

        /// <summary>
        /// The bookmaker whose odds entries are passed to CloneOdds.
        /// </summary>
        public override BookmakerEnum CloneOf
        {
            get { return BookmakerEnum.Fun88; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/fun88uk"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }
        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London");
            }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // An empty list: this bookmaker declares no sport of its own.
                return new List<SportEnum>();
            }
        }

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation> {
            new DomainInformation() { Domain = "www.fun88.co.uk" }};

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            return null;
        }

        /// <summary>
        /// Builds the copy through the OddsEntityLight copy constructor, then overrides Bookmaker
        /// and sets the same Url for every sport. The match argument is not read.
        /// </summary>
        public override OddsEntityLight CloneOdds(OddsEntityLight odd, MatchEntityLight match)
        {
            OddsEntityLight cbo = new OddsEntityLight(odd)
            {
                Bookmaker = NameEnum.ToString(),
                Url = @"https://www.fun88.co.uk/en-gb/sportsbook" // does not have period in language code for some reason...
            };

            return cbo;
        }
    }
}
