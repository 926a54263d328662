/*
 * Configures a bookmaker that clones another's odds, with Latin-1 page encoding, fixed preference
 * cookies and a Gibraltar time zone. CloneOdds lets the base build the copy first and then passes
 * its URL through CloneUrlFromDeepLink. As a result, cloned odds and deep links both get the same
 * host rewrite.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class Gamebookers : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.gamebookers.com" },
        };

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Gamebookers; } }
        public override BookmakerEnum CloneOf { get { return BookmakerEnum.BWin; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/gamebookers"; } }
        public override bool AffiliateDeal { get { return true; } }
        public override List<DomainInformation> KnownDomains { get { return this._knownDomains; } }
        public override string Cookies { get { return "GB_ODD_STYLE=decimal; LOCATION=SE; GB_LANGUAGE=EN;"; } }
        public override TZ4Net.OlsonTimeZone TimeZone { get { return TZ4Net.OlsonTimeZone.GetInstanceFromOlsonName("Europe/Gibraltar"); } }
        public override Encoding Encoding { get { return Encoding.GetEncoding("ISO-8859-1"); }}
        

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            // The base clone must run first, because the rewrite below acts on the clone's URL and
            // not on the source odd.
            var clone = base.CloneOdds(odd, match);
            clone.Url = CloneUrlFromDeepLink(clone.Url);
            return clone;
        }

        public override string CloneUrlFromDeepLink(string url) 
        {
            // This is a plain substring replace: every occurrence of the source host text changes,
            // and a URL without it comes back unchanged.
            return url.Replace("bwin.com", "gamebookers.com");
        }
    }
}
