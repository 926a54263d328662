/*
 * Defines a Coral clone on the DataApi provider, flagged as having an affiliate deal, whose copied
 * odds open a single-bet coupon on its own event pages. Unlike LeoVegas, it takes both the event
 * id and the selection id from the Kambi auto-surf data in OddsInfo, not from the source link.
 * Deep links are turned from a hash route into a path under its Swedish base address.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class WilliamHillSE : BookmakerBase
    {
        private const string BaseUrl = "https://www.williamhill.se/sv/sports";

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.williamhill.se" },
        };

        public override BookmakerEnum NameEnum => BookmakerEnum.WilliamHillSE;
        public override BookmakerEnum CloneOf => BookmakerEnum.Coral;
        public override OddsProviderEnum OddsProvider => OddsProviderEnum.DataApi;
        public override string AffiliateURL => "https://www.valnolor.com/williamhillse";
        public override bool AffiliateDeal => true;
        public override List<DomainInformation> KnownDomains => _knownDomains;
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromAbbreviation("UTC");

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            var oddCandidate = base.CloneOdds(odd, match);

            var autoSurfInfo = KambiBase.KambiAutoSurfData.FromString(odd.OddsInfo);
            // For example, EventId 100 and OddsId 7 give
            // .../sv/sports/event/100?coupon=single%7C7%7C0%7Creplace, where %7C is an encoded
            // "|".
            oddCandidate.Url = "https://www.williamhill.se/sv/sports/event/" + autoSurfInfo.EventId + "?coupon=single%7C" + autoSurfInfo.OddsId + "%7C0%7Creplace";

            return oddCandidate;
        }

        public override string CloneUrlFromDeepLink(string url)
        {
            var url2 = new Uri(url);
            // Turns a hash route into a path, so fragment #/event/100 becomes BaseUrl/event/100;
            // any other fragment is appended as it is, "#" included.
            return BaseUrl + url2.Fragment.Replace("#/event", "/event");
        }
    }
}
