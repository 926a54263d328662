/*
 * Defines a Betfred clone that refuses horse-racing odds and sends every other copied odd to one
 * fixed sportsbook page.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Etoto : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.etoto.pl"},
        };

        public override BookmakerEnum NameEnum => BookmakerEnum.Etoto;
        public override BookmakerEnum CloneOf => BookmakerEnum.Betfred;
        public override string AffiliateURL => "https://www.valnolor.com/etoto";
        public override List<DomainInformation> KnownDomains => _knownDomains;
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromOlsonName("Europe/London");

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            // For horse matches the method returns null, so callers must expect null from this
            // override.
            if (match.Sport == SportEnum.Horse.ToString())
                return null;

            // Calls odd.Clone directly instead of base.CloneOdds and tags the copy with this
            // bookmaker's enum name.
            var oddCandidate = odd.Clone(NameEnum.ToString());
            // The empty argument does not matter, because the override below always returns the
            // same fixed page.
            oddCandidate.Url = CloneUrlFromDeepLink(string.Empty);

            return oddCandidate;
        }

        public override string CloneUrlFromDeepLink(string url)
        {
            return "https://www.etoto.pl/zaklady-bukmacherskie";
        }
    }
}
