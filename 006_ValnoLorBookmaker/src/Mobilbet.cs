/*
 * Marks this bookmaker as a clone of Eurobet, with one domain and London time. CloneOdds skips
 * horse racing by returning null. Every other odd is cloned under this bookmaker's own name
 * through odd.Clone, without calling the base CloneOdds. CloneUrlFromDeepLink ignores its argument
 * and returns a fixed page.
 */
using System.Collections.Generic;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
	public class Mobilbet : BookmakerBase
	{
		public override BookmakerEnum NameEnum
		{
			get { return BookmakerEnum.Mobilbet; }
		}

        public override BookmakerEnum CloneOf
        {
            get { return BookmakerEnum.Eurobet; }
        }

		public override string AffiliateURL
		{
			get { return "https://www.valnolor.com/mobilbet"; }
		}

		private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
		        {
		            new DomainInformation { Domain = "www.mobilbet.com" }
		        };

		public override List<DomainInformation> KnownDomains
		{
			get { return _knownDomains; }
		}

		public override OlsonTimeZone TimeZone
		{
			get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
		}

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            // Compares the match's sport string with the enum name, so the test is exact and
            // case-sensitive. Callers must handle the null this returns.
            if (match.Sport == SportEnum.HorseRacing.ToString()) return null;

            return odd.Clone(NameEnum.ToString());
        }
        public override string CloneUrlFromDeepLink(string url)
        {
            return "https://www.mobilebet.com/int/sportsbook";
        }
	}
}
