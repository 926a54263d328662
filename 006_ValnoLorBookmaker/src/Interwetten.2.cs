/*
 * Describes a bookmaker with three domains, a Malta time zone and nine supported sports. The
 * second and third domains rewrite the English sportsbook path into a local-language path and have
 * their own login pages. A preset cookie string is sent with requests. Game length depends on the
 * sport, and for ice hockey also on the league name and odds type. Interruption rules exist only
 * for tennis and baseball.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
	public class Interwetten : BookmakerBase
	{
		public override BookmakerEnum NameEnum { get { return BookmakerEnum.Interwetten; } }

		public override string AffiliateURL { get { return "http://affiliatesys.interwetten.com/redirect.aspx?pid=PARTNER_ID&bid=BANNER_ID"; } }

		/// <summary>
		/// The first domain uses paths unchanged. Each other entry registers a straight replacement
		/// of the "/en/SportsBook/" segment with its local-language segment, plus its own LoginUrl.
		/// </summary>
		private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
		                                                 	{
		                                                 		new DomainInformation {Domain = @"www.interwetten.com", LoginUrl = @"https://www.interwetten.com/en/sportsbook/default.aspx"},
		                                                 		new DomainInformation {Domain = @"www.interwetten.es", PathOperations = new PathOperations().AddStraightReplacement("/en/SportsBook/", "/es/apuestas-deportivas/"), LoginUrl = @"https://www.interwetten.es/es/apuestas-deportivas/default.aspx"},
		                                                 		new DomainInformation {Domain = @"www.interwetten.gr", PathOperations = new PathOperations().AddStraightReplacement("/en/SportsBook/", "/el/αθλητικό-στοίχημα/"), LoginUrl = @"https://www.interwetten.gr/en/sportsbook/default.aspx"},
		                                                 	};

		public override List<DomainInformation> KnownDomains
		{
			get { return _knownDomains; }
		}

		public override string Cookies
		{
			// Sent exactly as written. It includes entries for display mode and culture alongside
			// the other values.
			get { return @" __IW_WEBDISPLAYMODE=__IW_WEBDISPLAYMODE=Expert; __IW_COOKIE_CULTURE=en; rl-sticky-key=266b8c72c60aa380249f57d214b6ae1f; ASP.NET_SessionId=azoy0yvzs3mxhf55y0jw4145;"; }
		}

		public override OlsonTimeZone TimeZone
		{
			get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/Malta"); }
		}

		public override List<SportEnum> SupportedSports
		{
			get
			{
				return  new List<SportEnum>
				       	{
				       		SportEnum.TENNIS, SportEnum.SOCCER, SportEnum.BASKETBALL,
				       		SportEnum.AMERICAN_FOOTBALL, SportEnum.ICE_HOCKEY, SportEnum.SNOOKER,
							SportEnum.DARTS, SportEnum.GOLF, SportEnum.BASEBALL
				       };
			}
		}

		public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
		{
			switch (sport)
			{
				case SportEnum.SOCCER:
					return GameLengthRuleEnum.RegularTime.ToString();
				case SportEnum.ICE_HOCKEY:
					// NHL Asian handicap markets count overtime. The exact odds type "Win" counts
					// overtime for any league. For example, "KHL" with AsianHandicap gives
					// RegularTime. A null eventName throws here, so ice hockey callers must pass a
					// name.
					if ((eventName.ToLower().Contains("nhl")) && oddsType == OddsType.AsianHandicap.ToString())
						return GameLengthRuleEnum.OvertimeIncluded.ToString();
					if (oddsType == "Win")
						return GameLengthRuleEnum.OvertimeIncluded.ToString();

					return GameLengthRuleEnum.RegularTime.ToString();
				case SportEnum.BASKETBALL:
				case SportEnum.AMERICAN_FOOTBALL:
					// Markets with three outcomes, per OddsType.HasThreeOutcomes, are settled on
					// regular time; others include overtime.
					if (OddsType.HasThreeOutcomes(oddsType))
						return GameLengthRuleEnum.RegularTime.ToString();

					return GameLengthRuleEnum.OvertimeIncluded.ToString();
				case SportEnum.TENNIS:
					return GameLengthRuleEnum.RegularTime.ToString();
				case SportEnum.SNOOKER:
				case SportEnum.DARTS:
				case SportEnum.GOLF:
				case SportEnum.BASEBALL:
					// These four sports are always settled on regular time.
					return GameLengthRuleEnum.RegularTime.ToString();
				default:
					// Any other sport gets the literal "Unknown".
					return "Unknown";
			}

		}

		public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
		{
			// Tennis always returns RegularMatch, baseball always returns FullGame, and every
			// other sport gets null.
			if (sport == SportEnum.TENNIS)
				return TennisRuleEnum.RegularMatch.ToString();

			if (sport == SportEnum.BASEBALL)
				return BaseballRuleEnum.FullGame.ToString();

			return null;
		}
	}
}
