/*
 * Defines a Coral clone on the DataApi provider that builds its links by attaching the fragment of
 * the source link to its own base address. CloneOdds adds a single-bet coupon parameter using the
 * OddsId from OddsInfo, parsed as Kambi auto-surf data. Unlike the similar classes, it skips
 * base.CloneOdds and passes the finished URL straight into odd.Clone.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class NapoleonGames : BookmakerBase
    {
        private const string BaseUrl = "https://en-gb.sports.napoleongames.be/sports";

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.napoleongames.be" },
        };

        public override BookmakerEnum NameEnum => BookmakerEnum.NapoleonGames;
        public override BookmakerEnum CloneOf => BookmakerEnum.Coral;
        public override OddsProviderEnum OddsProvider => OddsProviderEnum.DataApi;
        public override string AffiliateURL => "https://www.valnolor.com/napoleongames";
        public override List<DomainInformation> KnownDomains => _knownDomains;
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromOlsonName("Europe/London");

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            var url = new Uri(odd.Url);

            var autoSurfInfo = KambiBase.KambiAutoSurfData.FromString(odd.OddsInfo);
            // For example, fragment #event/55 with OddsId 9 gives
            // BaseUrl#event/55?coupon=single%7C9%7C0%7Creplace, so the query string comes after
            // the fragment.
            var cloneUrl = BaseUrl + url.Fragment + "?coupon=single%7C" + autoSurfInfo.OddsId + "%7C0%7Creplace";

            var oddClone = odd.Clone(NameEnum.ToString(), cloneUrl);

            return oddClone;
        }

        public override string CloneUrlFromDeepLink(string url)
        {
            // Uses the same fragment grafting as CloneOdds but adds no coupon; a URL without a
            // fragment yields BaseUrl alone.
            var url2 = new Uri(url);
            return BaseUrl + url2.Fragment;
        }
    }
}
