/*
 * Describes a bookmaker with two domains, a language cookie, a Malta time zone and nine supported
 * sports, and sets IsStakeKidnapper to true. Game length is decided by the sport first. Within a
 * sport it is decided by an exact string match on info or oddsType, or by
 * OddsType.HasThreeOutcomes. The baseball interruption rule depends only on whether info holds any
 * text.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
	public class Expekt : BookmakerBase
	{
		public override BookmakerEnum NameEnum { get { return BookmakerEnum.Expekt; } }

		public override string AffiliateURL { get { return "http://valnolor.com/expekt"; } }

		/// <summary>
		/// Two domains are listed, and neither sets any other DomainInformation field.
		/// </summary>
		private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
		                                                 	{
		                                                 		new DomainInformation { Domain = @"expekt.com"},
																new DomainInformation { Domain = @"expekt.net"}
		                                                 	};

		public override List<DomainInformation> KnownDomains
		{
			get { return _knownDomains; }
		}

		public override string Cookies
		{
			// Sent as a cookie string, asking for the English version of the pages.
			get { return @"expekt_lang=eng"; }
		}

		public override bool IsStakeKidnapper { get { return true; } }

		public override OlsonTimeZone TimeZone
		{
			get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/Malta"); }
		}

		public override List<SportEnum> SupportedSports
		{
			get
			{
				return  new List<SportEnum>
				       	{SportEnum.TENNIS, SportEnum.SOCCER, SportEnum.BASKETBALL,
				       		SportEnum.AMERICAN_FOOTBALL, SportEnum.ICE_HOCKEY, SportEnum.BASEBALL,
							SportEnum.GOLF, SportEnum.DARTS, SportEnum.SNOOKER
				       };
			}
		}

		public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
		{

			switch (sport)
			{
				case SportEnum.TENNIS:
				case SportEnum.SOCCER:
				case SportEnum.DARTS:
				case SportEnum.SNOOKER:
				case SportEnum.BASEBALL:
				case SportEnum.GOLF:
					// Only the exact, case-sensitive string "NRL" switches these sports to
					// OvertimeIncluded. "nrl" or "NRL Round 1" still gives RegularTime.
					if(info == "NRL")
						return GameLengthRuleEnum.OvertimeIncluded.ToString();

					return GameLengthRuleEnum.RegularTime.ToString();
				case SportEnum.BASKETBALL:
				case SportEnum.AMERICAN_FOOTBALL:
					// Markets for which OddsType.HasThreeOutcomes returns true are settled on
					// regular time. All other odds types include overtime.
					if (OddsType.HasThreeOutcomes(oddsType))
						return GameLengthRuleEnum.RegularTime.ToString();

					return GameLengthRuleEnum.OvertimeIncluded.ToString();
				case SportEnum.ICE_HOCKEY:
					// Only the exact odds type string "Win" counts overtime in ice hockey. Every
					// other market uses regular time.
					if (oddsType == "Win")
						return GameLengthRuleEnum.OvertimeIncluded.ToString();

					return GameLengthRuleEnum.RegularTime.ToString();
				default:
					return "Unknown";
			}

		}

		public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
		{
			switch (sport)
			{
				case SportEnum.TENNIS:
					// Tennis always returns ValidAsDisplayed, whatever oddsType or info holds.
					return TennisRuleEnum.ValidAsDisplayed.ToString();
				case SportEnum.BASEBALL:
					// A null or empty info gives FullGame. Any other text at all gives
					// StartingPitchers, whatever it says.
					if(string.IsNullOrEmpty(info))
						return BaseballRuleEnum.FullGame.ToString();

					return BaseballRuleEnum.StartingPitchers.ToString();
				default:
					return null;
			}
		}
	}
}
