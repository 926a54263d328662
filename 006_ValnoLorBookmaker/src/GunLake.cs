/*
 * Describes a single-domain bookmaker with a New York time zone whose odds are cloned from the
 * bookmaker named by CloneOf. CloneOdds builds a coupon link on a fixed page path from the source
 * fragment and the parsed odds id. CloneUrlFromDeepLink and ModifyUrl move an existing link onto
 * the base domain or a given domain.
 */
using System;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using System.Collections.Generic;

namespace ValnoLor.Bookmaker
{
    public class GunLake : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.GunLake; } }
        public override BookmakerEnum CloneOf { get { return BookmakerEnum.Unibet; } }
        public override OddsProviderEnum OddsProvider => OddsProviderEnum.ValnoLor;

        public override string AffiliateURL { get { return "https://www.valnolor.com/" + NameEnum.ToString().ToLower(); } }
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation() { Domain = "www.playgunlake.com" },
        };
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override TZ4Net.OlsonTimeZone TimeZone
        {
            get { return TZ4Net.OlsonTimeZone.GetInstanceFromOlsonName("America/New_York"); }
        }

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            Uri uri = new Uri(odd.Url);
            // The cloned link depends on the OddsId parsed from the source odd's OddsInfo.
            KambiBase.KambiAutoSurfData auto = KambiBase.KambiAutoSurfData.FromString(odd.OddsInfo);
            // '#/' in the source fragment becomes '#', and the coupon query is appended after it;
            // for example, fragment '#/event/4' with id 9 ends in
            // '#event/4?coupon=single%7C9%7C0%7Creplace'.
            string url = $"{BaseUrl}/kambi{ModifyFragment(uri.Fragment)}?coupon=single%7C{auto.OddsId}%7C0%7Creplace";

            IOddsEntity result = odd.Clone(NameEnum.ToString(), url);
            return result;
        }

        /// <summary>
        /// Built from the only domain entry on every access.
        /// </summary>
        private string BaseUrl => "https://" + _knownDomains[0].Domain;

        private string ModifyFragment(string fragment)
        {
            return fragment.Replace("#/", "#");
        }

        public override string CloneUrlFromDeepLink(string url)
        {
            Uri uri = new Uri(url);
            // Keeps the incoming path and query but replaces scheme and host with BaseUrl, and
            // collapses '#/' to '#'.
            return BaseUrl + uri.PathAndQuery + ModifyFragment(uri.Fragment);
        }

        protected override string ModifyUrl(Uri currentUri, string domain)
        {
            // Swaps only the host; the fragment is kept unchanged, unlike in CloneUrlFromDeepLink.
            string url = currentUri.Scheme + "://" + domain + currentUri.PathAndQuery + currentUri.Fragment;
            return url;
        }
    }
}
