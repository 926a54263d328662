/*
 * Describes a bookmaker as a BookmakerBase with two domains, London time and rule lookups by
 * sport. It also has a nested OddsInfo that stores six string identifiers as JSON.
 * GetGameLengthRule decides mostly by sport, and for Hockey it also looks at the odds type.
 * GetGameInterruptionRule only has rules for Tennis and Baseball.
 */
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;
using System.Collections.Generic;

namespace ValnoLor.Bookmaker
{
	public class Jetbull : BookmakerBase
	{
		public override BookmakerEnum NameEnum
		{
			get { return BookmakerEnum.Jetbull; }
		}

		public override string AffiliateURL
		{
			get { return "https://www.valnolor.com/jetbull"; }
		}

		/// <summary>
		/// Only the first domain gives the page selectors for the username field, password field
		/// and login button. The second domain leaves them unset.
		/// </summary>
		private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
		        {
		            new DomainInformation { Domain = "www.jetbull.com", UsernameIdentifier = "#LoginInputUsername", PasswordIdentifier = "#LoginInputPassword", LoginButtonIdentifier = "#login-button" },
		            new DomainInformation { Domain = "www.jetbull.dk" },
		        };

		public override List<DomainInformation> KnownDomains
		{
			get { return _knownDomains; }
		}

		public override string Cookies
		{
			get { return ""; }
		}

		public override OlsonTimeZone TimeZone
		{
			get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
		}

		public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
		{
			// eventName is lowercased but not read again, so only the sport and, for Hockey,
			// oddsType shape the result. A null eventName still throws here.
			eventName = eventName.ToLower();
			switch (sport)
			{
				case SportEnum.Tennis:
				case SportEnum.Soccer:
				case SportEnum.Cricket:
				case SportEnum.Baseball:
					return "RegularTime";
				case SportEnum.Hockey:
				    // Hockey "Win" gives OvertimeIncluded, and any other hockey odds type, such as
				    // "OverUnder", gives RegularTime. Sports with no case, such as Handball, get
				    // "Unknown".
				    if (oddsType == "Win") return "OvertimeIncluded";
				    return "RegularTime";
				case SportEnum.Basketball:
				case SportEnum.AmericanFootball:
					return "OvertimeIncluded";
			}
			return "Unknown";
		}

		public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
		{
			if (sport == SportEnum.Tennis)
				return TennisRuleEnum.CancelBet.ToString();
		    if (sport == SportEnum.Baseball)
				return BaseballRuleEnum.CancelBet.ToString();
		    return null;
		}

		public class OddsInfo
		{
			public string SportId { get; set; }

			public string CountryId { get; set; }

			public string TournamentId { get; set; }

			public string MatchId { get; set; }

			public string BetTypeId { get; set; }

			public string OddsId { get; set; }

			/// <summary>
			/// Writes all six identifier properties as one JSON object.
			/// </summary>
			public override string ToString()
			{
				return Newtonsoft.Json.JsonConvert.SerializeObject(this);
			}

			public static Noxwin.OddsInfo FromString(string input)
			{
				return Newtonsoft.Json.JsonConvert.DeserializeObject<Noxwin.OddsInfo>(input);
			}
		}
	}
}
