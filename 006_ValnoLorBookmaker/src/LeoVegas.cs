/*
 * Defines a Coral clone fed by the DataApi provider whose copied odds open a single-bet coupon on
 * its own sportsbook. CloneOdds takes the event id from the end of the source odd's Url and the
 * selection id from OddsInfo, which it parses as Kambi auto-surf data. CloneUrlFromDeepLink keeps
 * only the fragment of an incoming link and appends it to the English base address.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class LeoVegas : BookmakerBase
    {
        private const string BaseUrl = "https://www.leovegas.com/en-gb/sportsbook";

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.leovegas.com" },
            new DomainInformation { Domain = "www.leovegas.it", 
                PathOperations = new PathOperations().AddStraightReplacement("/en-gb/", "/it-it/") },
        };

        public override BookmakerEnum NameEnum => BookmakerEnum.LeoVegas;
        public override BookmakerEnum CloneOf => BookmakerEnum.Coral;
        public override OddsProviderEnum OddsProvider => OddsProviderEnum.DataApi;
        public override string AffiliateURL => "https://www.valnolor.com/leovegas";
        public override List<DomainInformation> KnownDomains => _knownDomains;
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromAbbreviation("UTC");

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            var oddClone = base.CloneOdds(odd, match);

            // Takes everything from the last slash onward, slash included; for example,
            // .../event/1234 gives "/1234", so the link below reads #event/1234. A Url with no
            // slash makes Substring throw.
            var eventId = odd.Url.Substring(odd.Url.LastIndexOf("/"));

            var autoSurfInfo = KambiBase.KambiAutoSurfData.FromString(odd.OddsInfo);
            // %7C is an encoded "|", so the coupon value reads single|OddsId|0|replace, with the
            // odd's OddsId in the middle.
            oddClone.Url = "https://www.leovegas.com/en-gb/sportsbook#event" + eventId + "?coupon=single%7C" + autoSurfInfo.OddsId + "%7C0%7Creplace";

            return oddClone;
        }

        public override string CloneUrlFromDeepLink(string url)
        {
            // Keeps only the fragment, including its "#"; a URL with no fragment gives BaseUrl
            // alone, and a relative or malformed URL makes the Uri constructor throw.
            var url2 = new Uri(url);
            return BaseUrl + url2.Fragment;
        }
    }
}
