/*
 * Describes a bookmaker on GMT whose odds are cloned from the bookmaker named by CloneOf. Links
 * are built on a constant base that already includes a path, and the source fragment is kept
 * exactly as received. As a result, CloneOdds and CloneUrlFromDeepLink both drop the source link's
 * own path and query.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class _32Red : BookmakerBase
    {
        /// <summary>
        /// A fixed base that includes the sport path; KnownDomains is not used to build links.
        /// </summary>
        private const string BaseUrl = "https://www.32red.com/sport";

        public override BookmakerEnum NameEnum { get { return BookmakerEnum._32Red; } }
        public override BookmakerEnum CloneOf { get { return BookmakerEnum.Unibet; } }
        public override OddsProviderEnum OddsProvider => OddsProviderEnum.ValnoLor;

        public override string DisplayName { get { return "32Red"; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/32red"; } }

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.32red.com" },
        };
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override TZ4Net.OlsonTimeZone TimeZone
        {
            // Looked up by abbreviation instead of by Olson region name.
            get { return TZ4Net.OlsonTimeZone.GetInstanceFromAbbreviation("GMT"); }
        }

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            Uri uri = new Uri(odd.Url);
            KambiBase.KambiAutoSurfData auto = KambiBase.KambiAutoSurfData.FromString(odd.OddsInfo);
            // For example, fragment '#/event/3' with id 8 gives BaseUrl +
            // '#/event/3?coupon=single%7C8%7C0%7Creplace'; '#/' is not collapsed here.
            string url = $"{BaseUrl}{uri.Fragment}?coupon=single%7C{auto.OddsId}%7C0%7Creplace";

            IOddsEntity result = odd.Clone(NameEnum.ToString(), url);
            return result;
        }

        public override string CloneUrlFromDeepLink(string url)
        {
            Uri uri = new Uri(url);
            // Only the fragment survives, and a link with no fragment yields just BaseUrl.
            return BaseUrl + uri.Fragment;
        }
    }
}
