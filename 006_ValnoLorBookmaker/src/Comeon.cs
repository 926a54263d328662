/*
 * Marks this bookmaker as a clone of Eurobet through CloneOf. Its own members only supply
 * identity, an affiliate link and deal flag, two domains and London time. CloneUrlFromDeepLink
 * ignores the link it receives and returns one fixed sportsbook page.
 */
using System.Collections.Generic;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
	public class Comeon : BookmakerBase
	{
		public override BookmakerEnum NameEnum
		{
			get { return BookmakerEnum.Comeon; }
		}

        public override BookmakerEnum CloneOf
        {
            get { return BookmakerEnum.Eurobet; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/comeon"; }
        }
			
        public override bool AffiliateDeal
        {
        	get { return true; }
        }

		/// <summary>
		/// The second entry keeps a path inside Domain and has its own DisplayName to tell it apart
		/// from the first.
		/// </summary>
		private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
		        {
		            new DomainInformation { Domain = "www.comeon.com" },
		            new DomainInformation { Domain = "www.comeon.com/da", DisplayName = "www.comeon.com Denmark" }
		        };

		public override List<DomainInformation> KnownDomains
		{
			get { return _knownDomains;  }
		}

		public override OlsonTimeZone TimeZone
		{
			get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
		}
        public override string CloneUrlFromDeepLink(string url)
        {
            // The url argument is not read, so any input, including null, gives the same page.
            return "https://www.comeon.com/sv/sportsbook";
        }
	}
}
