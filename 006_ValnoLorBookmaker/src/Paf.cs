/*
 * Turns odds taken from the bookmaker named by CloneOf into odds on this bookmaker's own betting
 * site. CloneOdds skips e-sports, keeps the fragment of the source URL and appends a coupon query
 * built from the odds id in the odd's OddsInfo. CloneUrlFromDeepLink keeps only the fragment.
 * Three domains are known, and only two of them carry login form details.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Paf : BookmakerBase
    {
        #region Private properties

        /// <summary>
        /// Every rebuilt URL starts from this base, and only the source URL's fragment is carried
        /// over.
        /// </summary>
        private const string BaseUrl = "https://www.paf.com/betting";

        /// <summary>
        /// The login URL and the form field names are given only for the first two domains; the
        /// third lists just its host.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation
            {
                Domain = "www.paf.com",
                LoginUrl = "https://www.paf.com/player/authentication/authentication/login",
                UsernameIdentifier = "username",
                PasswordIdentifier = "password",
            },
            new DomainInformation
            {
                Domain = "www.paf.es",
                LoginUrl = "https://www.paf.es/player/authentication/authentication/login",
                UsernameIdentifier = "username",
                PasswordIdentifier = "password",
            },
            new DomainInformation {Domain = "www.paf.se"}
        };
        #endregion

        #region Public properties

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Paf; }
        }

        public override BookmakerEnum CloneOf
        {
            get { return BookmakerEnum.BetFair; }
        }

        public override OddsProviderEnum OddsProvider
        {
            get { return OddsProviderEnum.BetFair; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/paf"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); }
        }

        /// <summary>
        /// odd.Url must be an absolute URL, because new Uri on a relative or malformed string
        /// throws. match must not be null.
        /// </summary>
        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            // Ignore e-sports
            if (match.Sport == SportEnum.Esports.ToString())
                return null;

            // Parse the url
            var uri = new Uri(odd.Url);
            var autoSurfinfo = KambiBase.KambiAutoSurfData.FromString(odd.OddsInfo);
            // Example: a fragment "#event/123" and OddsId "456" give BaseUrl +
            // "#event/123?coupon=single%7C456%7C0%7Creplace", where %7C is the encoded "|"
            // separator.
            var url = BaseUrl + uri.Fragment + "?coupon=single%7C" + autoSurfinfo.OddsId + "%7C0%7Creplace";

            // The clone is labelled with this bookmaker's enum name and gets the rebuilt URL in
            // place of the source one.
            var clone = odd.Clone(NameEnum.ToString(), url);
            return clone;
        }

        public override string CloneUrlFromDeepLink(string url)
        {
            var uri = new Uri(url);
            // Path and query of the deep link are dropped: only its fragment is appended to
            // BaseUrl.
            return BaseUrl + uri.Fragment;
        }
        #endregion

        #region Classes

        public class AutoSurfData
        {
            public bool Complete { get; set; }
            public string EventId { get; set; }
            public string MatchId { get; set; }
            public string OddsId { get; set; }
        }
        #endregion
    }
}
