/*
 * Configures a bookmaker on top of SbTechBase instead of BookmakerBase. Game rules and any other
 * behaviour not overridden here come from that base. This class only adds its identity, an
 * affiliate link, four domains, UTC time and a supported-sports list limited to Soccer.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
	public class Netbet : SbTechBase
	{
		public override BookmakerEnum NameEnum
		{
			get { return BookmakerEnum.Netbet; }
		}

		public override string AffiliateURL
		{
			get { return "https://www.valnolor.com/netbet"; }
		}

		private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
		        {
		            new DomainInformation { Domain = "www.netbet.com" },
		            new DomainInformation { Domain = "www.netbet.gr" },
                    new DomainInformation { Domain = "www.netbet.ng" },
                    new DomainInformation { Domain = "www.netbet.fr" },
		        };

		public override List<DomainInformation> KnownDomains
		{
			get { return _knownDomains; }
		}

		public override List<SportEnum> SupportedSports
		{
			// A new single-item list is built on every read, so callers may change it freely.
			get { return new List<SportEnum> { SportEnum.Soccer }; }
		}

		public override OlsonTimeZone TimeZone
		{
			get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); }
		}
	}
}
