/*
 * Registers a UK bookmaker declared as a clone of another bookmaker entry, with its own name,
 * domain, affiliate link and London time zone. Odds from the source are relabelled with this
 * bookmaker's name and a fixed sports page link.
 */
using System.Collections.Generic;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class Fun88UK : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() {
            new DomainInformation() { Domain = "www.fun88.co.uk"}
        };

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Fun88UK; } }
        public override BookmakerEnum CloneOf { get { return BookmakerEnum.Fun88; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/fun88uk"; } }
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); } }
        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            var clonedOdds = odd.Clone(NameEnum.ToString(), CloneUrlFromDeepLink(string.Empty));
            return clonedOdds;
        }
        /// <summary>
        /// Ignores the url argument and always returns the same sports page; CloneOdds passes an
        /// empty string and attaches this link to each cloned odd.
        /// </summary>
        public override string CloneUrlFromDeepLink(string url)
        {
            return "https://www.fun88.co.uk/sports/";
        }
    }
}
