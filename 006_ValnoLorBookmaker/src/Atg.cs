/*
 * Describes one bookmaker to the shared BookmakerBase code: its enum identity, the bookmaker named
 * by CloneOf, an odds-server provider, an affiliate link, one known domain and the UTC time zone.
 * CloneOdds and CloneUrlFromDeepLink both rebuild a source link by keeping only its fragment and
 * appending it to BaseUrl, so the event path after '#' carries over to this site.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class ATG : BookmakerBase
    {
        private const string BaseUrl = "https://www.atg.se/sport";

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "atg.se"},
        };

        #region Overrides of BookmakerBase

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.ATG; }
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
            get { return "https://www.valnolor.com/atg"; }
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
        /// Golf odds are not cloned: null comes back when the match sport text equals the Golf enum
        /// name, a case-sensitive string comparison.
        /// </summary>
        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            if (match.Sport == SportEnum.Golf.ToString())
                return null;

            // Throws UriFormatException when odd.Url is not an absolute URI; Fragment keeps its
            // leading '#', or is empty when the link has none.
            var uri = new Uri(odd.Url);
            var info = KambiBase.KambiAutoSurfData.FromString(odd.OddsInfo);
            // Example: Fragment "#/event/42" and OddsId "7" give BaseUrl +
            // "#/event/42?coupon=single%7C7%7C0%7Creplace"; %7C is the percent-encoded '|', and
            // because this text follows '#' it stays part of the fragment.
            var url = BaseUrl + uri.Fragment + "?coupon=single%7C" + info.OddsId + "%7C0%7Creplace";
            var returnOdds = odd.Clone(NameEnum.ToString(), url);

            return returnOdds;
        }

        public override string CloneUrlFromDeepLink(string url)
        {
            var uri = new Uri(url);
            return BaseUrl + uri.Fragment;
        }
        #endregion

    }
}
