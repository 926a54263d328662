/*
 * Describes a bookmaker on Manila time flagged as sharp. Its cloned odds are relabelled with this
 * bookmaker's name and always point at one fixed site link, whatever deep link the source odd
 * carried.
 */
using System.Collections.Generic;

using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class TLCBet : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() {
            new DomainInformation() { Domain = "www.tlcbet.com"}
        };

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.TLCBet; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/tlcbet"; } }
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromOlsonName("Asia/Manila"); } }
        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            var url = CloneUrlFromDeepLink(string.Empty);
            var clonedOdds = odd.Clone(NameEnum.ToString(), url);
            return clonedOdds;
        }
        public override bool IsSharp { get { return true; } }
        /// <summary>
        /// Returns a constant and ignores url; CloneOdds relies on this by passing an empty string.
        /// </summary>
        public override string CloneUrlFromDeepLink(string url)
        {
            return "https://www.tlc8829.com";
        }
        
    }
}
