/*
 * Clones odds from the bookmaker named by CloneOf and rewrites their URLs to this bookmaker's
 * host. CloneOdds lets the base class build the clone and then passes its URL through
 * CloneUrlFromDeepLink, so both paths use the same host swap.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Sportingbet : BookmakerBase
    {
        #region Private properties

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "sportingbet.com"},
            new DomainInformation {Domain = "sportingbet.gr"}
        };
        #endregion

        #region Public properties

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Sportingbet; }
        }

        public override BookmakerEnum CloneOf
        {
            get { return BookmakerEnum.BWin; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/sportingbet"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }
        #endregion

        #region Methods

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            IOddsEntity clone = base.CloneOdds(odd, match);
            // The rewrite applies to the URL the base class produced, not to the source odd's URL.
            clone.Url = CloneUrlFromDeepLink(clone.Url);
            return clone;
        }

        public override string CloneUrlFromDeepLink(string url)
        {
            return url.Replace("bwin.com", "sportingbet.com");
        }
        #endregion
    }
}
