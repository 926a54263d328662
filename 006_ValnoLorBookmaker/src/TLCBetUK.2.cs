/*
 * Declares a bookmaker that clones the one in CloneOf and reads times in the Europe/London zone.
 * It has no sports or rules of its own. CloneOdds relabels copied odds with one fixed sportsbook
 * page and drops cricket matches.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class TLCBetUK : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.TLCBetUK; }
        }

        public override BookmakerEnum CloneOf
        {
            // The source bookmaker whose odds are cloned.
            get { return BookmakerEnum.Fun88; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/tlcbetuk"; }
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
                return new List<SportEnum>();
            }
        }

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation> {
            new DomainInformation() { Domain = "www.tlcbet.co.uk" }};

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            return null;
        }

        public override OddsEntityLight CloneOdds(OddsEntityLight odd, MatchEntityLight match)
        {
            // Compares match.Sport exactly with the enum name "Cricket". A null result here means
            // the entry is skipped, so callers must check for null.
            if (match.Sport == SportEnum.Cricket.ToString())
                return null; // TLCBetUK doesn't have cricket

            // The same Url is used for every sport that gets this far.
            OddsEntityLight cbo = new OddsEntityLight(odd)
            {
                Bookmaker = NameEnum.ToString(),
                Url = @"https://www.tlcbet.co.uk/en-gb/sportsbook" // does not have period in language code for some reason...
            };

            return cbo;
        }
    }
}
