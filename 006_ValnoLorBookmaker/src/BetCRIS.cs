/*
 * Describes one bookmaker to the shared BookmakerBase: a fixed identity, login and affiliate
 * addresses, one known domain and a Los Angeles time zone. Its odds are copied under its own name,
 * and every copy gets the same sportsbook address whatever link is supplied.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
	public class BetCRIS : BookmakerBase
	{
		public override BookmakerEnum NameEnum { get { return BookmakerEnum.BetCRIS; } }
		public override string DisplayName { get { return BookmakerEnum.BetCRIS.ToString(); } }
		public override string LoginURL { get { return "http://www.betcris.com/?lang=en"; } }
		public override string AffiliateURL { get { return "https://www.affiliates.example/betcris"; } }
        /// <summary>
        /// The list instance is created once per object and returned by reference from
        /// KnownDomains.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() { new DomainInformation() { Domain = "www.betcris.com" } };
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
		/// <summary>
		/// The zone is looked up by Olson name on every read rather than cached.
		/// </summary>
		public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromOlsonName("America/Los_Angeles"); } }

		public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
		{
			IOddsEntity copy = odd.Clone(this.NameEnum.ToString(), null);
			// CloneUrlFromDeepLink ignores its argument, so passing an empty string still gives
			// the fixed sportsbook URL.
			copy.Url = this.CloneUrlFromDeepLink(string.Empty);
			return copy;
		}

		override public string CloneUrlFromDeepLink(string url)
		{
			return "https://eu.betcris.com/en/sportsbook/";
		}
	}
}
