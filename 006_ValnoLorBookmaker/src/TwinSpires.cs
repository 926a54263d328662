/*
 * Describes a bookmaker with seven state domains and a New York time zone whose odds are cloned
 * from the bookmaker named by CloneOf. CloneOdds builds a coupon link on the sports page of the
 * first domain from the source odd's fragment and its parsed odds id. CloneUrlFromDeepLink and
 * ModifyUrl move existing links onto that base or onto a chosen domain, keeping path and query.
 */
using System;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using System.Collections.Generic;

namespace ValnoLor.Bookmaker
{
    public class TwinSpires : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.TwinSpires; } }
        public override BookmakerEnum CloneOf { get { return BookmakerEnum.Unibet; } }
        public override OddsProviderEnum OddsProvider => OddsProviderEnum.ValnoLor;

        public override string AffiliateURL { get { return "https://www.valnolor.com/" + NameEnum.ToString().ToLower(); } }
        /// <summary>
        /// BaseUrl always uses the first entry, so every cloned link targets it whichever state the
        /// odd came from; reordering the list changes that.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation{ Domain = "az.twinspires.com", DisplayName = "Arizona" },
            new DomainInformation{ Domain = "co.twinspires.com", DisplayName = "Colorado" },
            new DomainInformation{ Domain = "in.twinspires.com", DisplayName = "Indiana" },
            new DomainInformation{ Domain = "mi.twinspires.com", DisplayName = "Michigan" },
            new DomainInformation{ Domain = "nj.betrivers.com", DisplayName = "New Jersey" },
            new DomainInformation { Domain = "pa.twinspires.com", DisplayName = "Pennsylvania" },
            new DomainInformation { Domain = "tn.betrivers.com", DisplayName = "Tennessee" },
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
            // For example, fragment '#/event/5' with id 77 gives BaseUrl +
            // '/sports.shtml#event/5?coupon=single%7C77%7C0%7Creplace'; the query sits after the
            // fragment.
            string url = $"{BaseUrl}/sports.shtml{ModifyFragment(uri.Fragment)}?coupon=single%7C{auto.OddsId}%7C0%7Creplace";

            IOddsEntity result = odd.Clone(NameEnum.ToString(), url);
            return result;
        }

        private string BaseUrl => "https://" + _knownDomains[0].Domain;

        private string ModifyFragment(string fragment)
        {
            // Replaces every '#/' occurrence, not only the leading one.
            return fragment.Replace("#/", "#");
        }

        public override string CloneUrlFromDeepLink(string url)
        {
            Uri uri = new Uri(url);
            // Keeps the incoming path and query but replaces scheme and host with BaseUrl.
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
