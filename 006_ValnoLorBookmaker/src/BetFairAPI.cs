/*
 * Describes a betting exchange as a BookmakerBase: five known domains with their own login
 * endpoints, commission settings, a GMT time zone, supported sports and two rule lookups. Three
 * domains cap SupportedToStep at Step1, and one sends extra POST parameters with its login.
 * GetGameLengthRule decides from the sport, the odds type and the event name, while
 * GetGameInterruptionRule decides from the sport and, for Baseball, the info text. The nested
 * OddsInfo carries market and selection identifiers as a JSON string.
 */
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;
using System.Collections.Generic;

namespace ValnoLor.Bookmaker
{
	public class BetFairAPI : BookmakerBase
	{
		public override BookmakerEnum NameEnum
		{
			get { return BookmakerEnum.BetFairAPI; }
		}

		public override string AffiliateURL
		{
			get { return "https://www.valnolor.com/betfair"; }
		}

		public override List<DomainInformation> KnownDomains
		{
			get { return _knownDomains; }
		}

		/// <summary>
		/// Each entry pairs a domain with its own login URL. Entries that do not set
		/// SupportedToStep keep whatever value DomainInformation starts with.
		/// </summary>
		private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
		        {
		            new DomainInformation
		                {Domain = "sports.betfair.com", LoginUrl = "https://accountservices.betfair.com/account/login/LoginRequest.do"},
		            new DomainInformation
		                {
		                    Domain = "www.betfaironline.eu", LoginUrl = "https://identitysso.betfaironline.eu/api/login",
		                    PostParameters = new Dictionary<string, string>
		                        {
		                            {"product", "www-betfaironline.eu"},
		                            {"redirectMethod", "POST"},
		                            {"url", "https://www.betfaironline.eu/"}
		                        }
		                },
		            new DomainInformation
		                {
		                    Domain = "sports.betfair.it", LoginUrl = "https://accountservices.betfair.it/account/login/LoginRequest.do",
		                    SupportedToStep = AutoSurfType.Step1
		                },
		            new DomainInformation
		                {
		                    Domain = "sports.betfair.es", LoginUrl = "https://sports.betfair.es/login",
		                    SupportedToStep = AutoSurfType.Step1
		                },
		            new DomainInformation
		                {
		                    Domain = "sports.betfair.ro", LoginUrl = "https://sports.betfair.ro/login",
		                    SupportedToStep = AutoSurfType.Step1
		                },
		        };

		public override bool HasCommission
		{
			get { return true; }
		}

		public override decimal LowestCommission
		{
			// The commission figures are plain decimal literals: 0.75 as the lowest and 6.5 as the
			// default. DefaultRounding gives a step of one hundredth.
			get { return 0.75m; }
		}

		public override decimal DefaultCommission
		{
			get { return 6.5m; }
		}

		public override decimal DefaultRounding
		{
			get { return 0.01m; }
		}

		public override bool IsLimiting
		{
			get { return false; }
		}

		public override OlsonTimeZone TimeZone
		{
			get { return OlsonTimeZone.GetInstanceFromAbbreviation("GMT"); }
		}

		public override List<SportEnum> SupportedSports
		{
			get { return new List<SportEnum> { SportEnum.AmericanFootball, SportEnum.Baseball, SportEnum.Basketball, SportEnum.Hockey, SportEnum.Volleyball, SportEnum.Handball, SportEnum.Soccer, SportEnum.Tennis }; }
		}

		public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
		{
			// Hockey is the only sport whose answer depends on both oddsType and eventName, and
			// Cricket depends on oddsType alone. For Hockey, eventName must not be null unless
			// oddsType is "Threeway".
			switch (sport)
			{
				case SportEnum.Tennis:
				// Boxing gets an answer here even though SupportedSports does not list it.
				case SportEnum.Boxing:
					return "RegularTime";
				case SportEnum.Basketball:
					return "OvertimeIncluded";
				case SportEnum.Hockey:
				    // The checks run in order, and "Threeway" wins first. For example, "OverUnder"
				    // on "NHL Rangers v Bruins" hits the league check and returns
				    // OvertimeIncluded. The same odds type on an event from another league reaches
				    // the final RegularTime.
				    if (oddsType == "Threeway") return "RegularTime";
				    if (eventName.ToLower().Contains("nhl") || eventName.ToLower().Contains("ahl") || eventName.ToLower().Contains("ncaa"))
				    {
                        if (oddsType == "Win" || oddsType == "AsianHandicap" || oddsType == "OverUnder") return "OvertimeIncluded";
				    }
				    // The match is exact after lowercasing, so "Money Line (Inc. OT)" qualifies
				    // but any extra text does not.
				    if (eventName.ToLower() == "money line (inc. ot)") return "OvertimeIncluded";

				    // Win odds include overtime for every hockey event. The league check above
				    // therefore only changes the outcome for AsianHandicap and OverUnder.
				    if (oddsType == "Win") return "OvertimeIncluded";
				    return "RegularTime";
				case SportEnum.AmericanFootball:
					return "OvertimeIncluded";
                case SportEnum.Soccer:
                    return "RegularTime";
                case SportEnum.Cricket:
                    // Only Cricket Win odds count extra play. Every other cricket odds type is
                    // RegularTime.
                    if (oddsType == "Win")
                    {
                        return "OvertimeIncluded";
                    }
                    return "RegularTime";
                case SportEnum.Volleyball:
                    return "RegularTime";
                case SportEnum.Handball:
                    return "RegularTime";
                case SportEnum.Baseball:
                    return "RegularTime";
			}
			return "Unknown";
		}

		public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
		{
			switch (sport)
			{
				case SportEnum.Tennis:
					return TennisRuleEnum.NotCount.ToString();
				case SportEnum.Baseball:
					// Baseball info that mentions "listed", but not "unlisted", is settled with fewer
					// innings. Any other info cancels the bet. info must not be null here.
					if (info.ToLower().Contains("listed") && !info.ToLower().Contains("unlisted"))
						return BaseballRuleEnum.LessInnings.ToString();
				    return BaseballRuleEnum.CancelBet.ToString();
			}
			// Sports other than Tennis and Baseball have no interruption rule here and return
			// null.
			return null;
		}

		public override BookmakerImportanceEnum Importance
		{
			get { return BookmakerImportanceEnum.SharpLow; }
		}

		public override bool IsSharp
		{
			get { return true; }
		}

		/// <summary>
		/// Holds identifiers for one exchange selection. ToString and FromString turn it into a
		/// JSON string and back with Newtonsoft.Json, so it can be kept as a single string field.
		/// </summary>
		public class OddsInfo
		{
			public string FullMarketId { get; set; }
			public long MarketId { get; set; }
			public long SelectionId { get; set; }
			public string RunnerId { get; set; }

			public override string ToString()
			{
				return Newtonsoft.Json.JsonConvert.SerializeObject(this);
			}

			public static OddsInfo FromString(string input)
			{
				// Malformed JSON makes the deserializer throw instead of returning a partial
				// object.
				return Newtonsoft.Json.JsonConvert.DeserializeObject<OddsInfo>(input);
			}
		}
	}
}
