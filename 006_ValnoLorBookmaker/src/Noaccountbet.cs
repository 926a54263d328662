/*
 * Describes a bookmaker cloned from the one named by CloneOf, with odds-server odds, UTC time and
 * two known domains that differ only in top-level domain. CloneOdds and CloneUrlFromDeepLink
 * rebuild links on BaseUrl by appending the source link's fragment, so event paths carry over;
 * CloneOdds also adds a single-selection coupon for the OddsId parsed from the odds info.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class NoAccountBet : BookmakerBase
    {
        private const string BaseUrl = "https://www.noaccountbet.com/betting";

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "noaccountbet.com"},
            new DomainInformation {Domain = "noaccountbet.se"},
        };

        #region Overrides of BookmakerBase

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Noaccountbet; }
        }

        public override BookmakerEnum CloneOf
        {
            get { return BookmakerEnum.Unibet; }
        }

        public override OddsProviderEnum OddsProvider
        {
            get { return OddsProviderEnum.OddsServer; }
        }


        /// <summary>
        /// The lower-cased enum name ends the link, so it follows the enum value's spelling.
        /// </summary>
        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/" + NameEnum.ToString().ToLower(); }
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
        /// Golf matches give null; for any other sport odd.Url must be an absolute URI or the Uri
        /// constructor throws.
        /// </summary>
        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            if (match.Sport == SportEnum.Golf.ToString())
                return null;

            var uri = new Uri(odd.Url);
            var info = KambiBase.KambiAutoSurfData.FromString(odd.OddsInfo);
            // '%7C' is the percent-encoded '|'; the coupon text comes after the fragment, so it
            // ends up inside it. Example: fragment "#/event/8", OddsId "2" give
            // "#/event/8?coupon=single%7C2%7C0%7Creplace".
            var url = BaseUrl + uri.Fragment + "?coupon=single%7C" + info.OddsId + "%7C0%7Creplace";
            var returnOdds = odd.Clone(NameEnum.ToString(), url);

            return returnOdds;
        }

        public override string CloneUrlFromDeepLink(string url)
        {
            // A url without a fragment maps to BaseUrl alone.
            var uri = new Uri(url);
            return BaseUrl + uri.Fragment;
        }
        #endregion

    }
}
