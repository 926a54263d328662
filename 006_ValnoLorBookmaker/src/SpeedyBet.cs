/*
 * Describes a bookmaker cloned from the one named by CloneOf, with odds-server odds, UTC time and
 * one known domain. CloneOdds and CloneUrlFromDeepLink move a source link's fragment onto BaseUrl,
 * and CloneOdds adds a single-selection coupon built from the OddsId in the odds info.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class SpeedyBet : BookmakerBase
    {
        private const string BaseUrl = "https://www.speedybet.com/betting/";

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "speedybet.com"},
        };

        #region Overrides of BookmakerBase

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.SpeedyBet; }
        }

        public override BookmakerEnum CloneOf
        {
            get { return BookmakerEnum.Unibet; }
        }

        public override OddsProviderEnum OddsProvider
        {
            get { return OddsProviderEnum.OddsServer; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/speedybet"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromAbbreviation("UTC");
            }
        }

        /// <summary>
        /// No sport is excluded here, so golf odds are rebuilt like any other.
        /// </summary>
        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            // Throws UriFormatException when odd.Url is not an absolute URI.
            var uri = new Uri(odd.Url);
            var info = KambiBase.KambiAutoSurfData.FromString(odd.OddsInfo);
            // BaseUrl ends in '/', so fragment "#/event/4" and OddsId "6" give
            // ".../betting/#/event/4?coupon=single%7C6%7C0%7Creplace", where %7C is the
            // percent-encoded '|'.
            var url = BaseUrl + uri.Fragment + "?coupon=single%7C" + info.OddsId + "%7C0%7Creplace";
            var returnOdds = odd.Clone(NameEnum.ToString(), url);

            return returnOdds;
        }

        public override string CloneUrlFromDeepLink(string url)
        {
            var uri = new Uri(url);
            // A url without a fragment gives BaseUrl alone, trailing slash included.
            return BaseUrl + uri.Fragment;
        }

        #endregion

    }
}
