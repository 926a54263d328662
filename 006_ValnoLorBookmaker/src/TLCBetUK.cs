/*
 * Registers a UK bookmaker on London time, declared a clone of another bookmaker entry. CloneOdds
 * relabels each source odd with this bookmaker's name and a fixed sports page link.
 */
using System.Collections.Generic;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class TLCBetUK : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() {
            new DomainInformation() { Domain = "www.tlcbet.co.uk"}
        };

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.TLCBetUK; } }
        public override BookmakerEnum CloneOf { get { return BookmakerEnum.Fun88; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/tlcbetuk"; } }
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); } }
        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            var clonedOdds = odd.Clone(NameEnum.ToString(), CloneUrlFromDeepLink(string.Empty));
            return clonedOdds;
        }
        /// <summary>
        /// The url argument is ignored, so every cloned odd receives the same sports page
        /// regardless of the source deep link.
        /// </summary>
        public override string CloneUrlFromDeepLink(string url)
        {
            return "https://www.tlcbet.co.uk/sports/";
        }
    }
}
