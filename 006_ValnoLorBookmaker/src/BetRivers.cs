/*
 * Describes one bookmaker whose odds are copied from the bookmaker named by CloneOf rather than
 * read directly, and supplies its identity, affiliate link, state domains and New York time zone.
 * CloneOdds turns a source odd into this bookmaker's coupon link. That link is built from the
 * first known domain, the source URL's fragment and the odds id parsed from OddsInfo.
 * CloneUrlFromDeepLink and ModifyUrl move an existing link onto the base domain or onto a chosen
 * domain.
 */
using System;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using System.Collections.Generic;

namespace ValnoLor.Bookmaker
{
    public class BetRivers : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.BetRivers; } }
        public override BookmakerEnum CloneOf { get { return BookmakerEnum.Unibet; } }
        public override OddsProviderEnum OddsProvider => OddsProviderEnum.ValnoLor;

        /// <summary>
        /// The lower-cased enum name forms the link path, so renaming the NameEnum member changes
        /// this URL.
        /// </summary>
        public override string AffiliateURL { get { return "https://www.valnolor.com/" + NameEnum.ToString().ToLower(); } }
        /// <summary>
        /// Order matters: BaseUrl always takes the first entry, so reordering the list changes
        /// every cloned link.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "az.betrivers.com", DisplayName = "Arizona" },
            new DomainInformation { Domain = "co.betrivers.com", DisplayName = "Colorado" },
            new DomainInformation { Domain = "il.betrivers.com", DisplayName = "Illinois" },
            new DomainInformation { Domain = "in.betrivers.com", DisplayName = "Indiana" },
            new DomainInformation { Domain = "ia.betrivers.com", DisplayName = "Iowa" },
            new DomainInformation { Domain = "la.betrivers.com", DisplayName = "Louisiana" },
            new DomainInformation { Domain = "mi.betrivers.com", DisplayName = "Michigan" },
            new DomainInformation { Domain = "ny.betrivers.com", DisplayName = "New York" },
            new DomainInformation { Domain = "pa.betrivers.com", DisplayName = "Pennsylvania" },
            new DomainInformation { Domain = "va.betrivers.com", DisplayName = "Virginia" },
        };
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override TZ4Net.OlsonTimeZone TimeZone
        {
            get { return TZ4Net.OlsonTimeZone.GetInstanceFromOlsonName("America/New_York"); }
        }

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            // new Uri throws on a relative or malformed odd.Url, so source odds must carry
            // absolute URLs.
            Uri uri = new Uri(odd.Url);
            KambiBase.KambiAutoSurfData auto = KambiBase.KambiAutoSurfData.FromString(odd.OddsInfo);
            // '#/' in the fragment is collapsed to '#', and the coupon query goes after the
            // fragment with the odds id between %7C (percent-encoded '|') separators. For example,
            // fragment '#/event/1' with id 55 gives BaseUrl +
            // '/?page=sportsbook#event/1?coupon=single%7C55%7C0%7Creplace'.
            string url = $"{BaseUrl}/?page=sportsbook{ModifyFragment(uri.Fragment)}?coupon=single%7C{auto.OddsId}%7C0%7Creplace";

            IOddsEntity result = odd.Clone(NameEnum.ToString(), url);
            return result;
        }

        private string BaseUrl => "https://" + _knownDomains[0].Domain;

        private string ModifyFragment(string fragment)
        {
            // Replaces every '#/' occurrence, not only the leading one; an empty fragment stays
            // empty.
            return fragment.Replace("#/", "#");
        }

        public override string CloneUrlFromDeepLink(string url)
        {
            Uri uri = new Uri(url);
            // Keeps the incoming path and query but always swaps scheme and host for BaseUrl.
            return BaseUrl + uri.PathAndQuery + ModifyFragment(uri.Fragment);
        }

        protected override string ModifyUrl(Uri currentUri, string domain)
        {
            // Keeps scheme, path, query and fragment and changes only the host, so the fragment's
            // '#/' is left as is here.
            string url = currentUri.Scheme + "://" + domain + currentUri.PathAndQuery + currentUri.Fragment;
            return url;
        }
    }
}
