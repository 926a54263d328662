/*
 * Clones odds from the bookmaker named by CloneOf onto this bookmaker by swapping the host in the
 * URL. Three domains are known, the cookie string is empty and the time zone is looked up by the
 * name "GMT". Game rules are not overridden here, so they come from the base class.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Stoiximan : BookmakerBase

    {
        #region Private properties

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation
            {
                Domain = "www.stoiximan.gr",
            },
            new DomainInformation {Domain = "en.stoiximan.gr"},
            new DomainInformation {Domain = "www.stoiximan.com.cy"},
        };
        #endregion

        #region Public properties

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Stoiximan; }
        }

        public override BookmakerEnum CloneOf
        {
            get { return BookmakerEnum.Betano;}
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/stoiximan"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override string Cookies
        {
            get { return ""; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("GMT"); }
        }
        #endregion

        #region Methods

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            IOddsEntity clone = base.CloneOdds(odd,match);
            // The URL is rebuilt from the source odd's URL, not from the clone's, and a source URL
            // without the "ro.betano.com" host is kept unchanged.
            clone.Url = odd.Url.Replace("ro.betano.com", "www.stoiximan.gr");
            return clone;
        }
        #endregion
    }
}
