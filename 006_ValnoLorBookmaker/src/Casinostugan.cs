/*
 * Describes a bookmaker cloned from the one named by CloneOf, on UTC time with one known domain.
 * Cloned odds keep what base.CloneOdds produces except the link, which CloneOdds replaces with a
 * fixed sportsbook page, because CloneUrlFromDeepLink ignores its argument.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Casinostugan : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "casinostugan.com"},
        };

        #region Overrides of BookmakerBase

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Casinostugan; }
        }

        public override BookmakerEnum CloneOf
        {
            get { return BookmakerEnum.Kambi; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/casinostugan"; }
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

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            // The odds themselves come from the base implementation; only the Url is overwritten
            // afterwards.
            var returnOdds = base.CloneOdds(odd, match);
            // Passing string.Empty works only because CloneUrlFromDeepLink never reads the url it
            // is given.
            returnOdds.Url = CloneUrlFromDeepLink(string.Empty);
            return returnOdds;
        }

        /// <summary>
        /// Every deep link maps to the same landing page, so no event or selection carries over.
        /// </summary>
        public override string CloneUrlFromDeepLink(string url)
        {
            return "https://www.casinostugan.com/sv/sportsbook";
        }
        #endregion

    }
}
