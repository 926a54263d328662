/*
 * Describes a bookmaker whose game-length rule is read mainly from the market description text.
 * Its cookies set the odds style, location and language, and its pages are decoded as ISO-8859-1.
 * GetGameLengthRule lowercases the description, then checks explicit phrases that apply to every
 * sport. Only when none match does it fall back to rules per sport, some of which look for further
 * keywords or check the odds type. Interruption rules exist only for tennis and baseball.
 */
using System.Collections.Generic;
using System.Text;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
	public class Gamebookers : BookmakerBase
	{
		public override BookmakerEnum NameEnum { get { return BookmakerEnum.Gamebookers; } }

		public override string AffiliateURL { get { return "http://valnolor.com/gamebookers"; } }

		private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
		                                                 	{
		                                                 		new DomainInformation {Domain = @"www.gamebookers.com"},
		                                                 	};

		public override List<DomainInformation> KnownDomains
		{
			get { return _knownDomains; }
		}

		public override string Cookies
		{
			get { return @"GB_ODD_STYLE=decimal; LOCATION=SE; GB_LANGUAGE=EN;"; }
		}

		public override OlsonTimeZone TimeZone
		{
			get
			{
				return OlsonTimeZone.GetInstanceFromOlsonName("Europe/Gibraltar");
			}
		}

		/// <summary>
		/// Pages from this bookmaker are decoded as Latin-1 (ISO-8859-1).
		/// </summary>
		public override Encoding Encoding { get { return Encoding.GetEncoding("ISO-8859-1"); } }

		public override List<SportEnum> SupportedSports
		{
			get
			{
				return new List<SportEnum>
				       	{
				       		SportEnum.TENNIS, SportEnum.SOCCER, SportEnum.BASKETBALL,
				       		SportEnum.AMERICAN_FOOTBALL, SportEnum.ICE_HOCKEY, SportEnum.GOLF,
							SportEnum.SNOOKER, SportEnum.DARTS , SportEnum.BASEBALL
				       };
			}
		}


		public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
		{
			// Null becomes empty, so none of the Contains calls below can fail, and lowercasing
			// makes every phrase check case-insensitive.
			description = string.IsNullOrEmpty(description) ? string.Empty : description.ToLower();

			// These phrase checks run before the sport switch, so they win for any sport. "regular
			// time" is tested first, so a description that contains both kinds of phrase gives
			// RegularTime.
			if (description.Contains("regular time")) return GameLengthRuleEnum.RegularTime.ToString();
			if (description.Contains("including overtime and shoot-outs") || description.Contains("including overtime and penalties") || description.Contains("incl. overtime") || description.Contains("result o/t incl."))
				return GameLengthRuleEnum.OvertimeIncluded.ToString();

			switch (sport)
			{
				case SportEnum.TENNIS:
					return GameLengthRuleEnum.RegularTime.ToString();
				case SportEnum.SOCCER:
					// Any of these four ways of writing half time maps soccer to Half1. For
					// example, "1st half result" gives Half1, and "match result" gives
					// RegularTime.
					if (description.Contains("halftime") || description.Contains("half-time") || description.Contains("1st half") || description.Contains("half time"))
						return GameLengthRuleEnum.Half1.ToString();

					return GameLengthRuleEnum.RegularTime.ToString();
				case SportEnum.BASEBALL:
					return GameLengthRuleEnum.RegularTime.ToString();
				case SportEnum.BASKETBALL:
				case SportEnum.AMERICAN_FOOTBALL:
					// Markets with three outcomes, per OddsType.HasThreeOutcomes, are settled on
					// regular time; others include overtime.
					if (OddsType.HasThreeOutcomes(oddsType))
						return GameLengthRuleEnum.RegularTime.ToString();

					return GameLengthRuleEnum.OvertimeIncluded.ToString();
				case SportEnum.ICE_HOCKEY:
					// Only descriptions that mention nhl can count overtime. Within those,
					// three-way, double chance and European handicap markets, or descriptions with
					// "1x2" or "with draw", stay RegularTime. For example, "nhl moneyline" with
					// any other odds type gives OvertimeIncluded, while non-NHL hockey always
					// gives RegularTime.
					if (description.Contains("nhl"))
					{
						if (oddsType == OddsType.Threeway.ToString()
							|| oddsType == OddsType.DoubleChance.ToString()
							|| oddsType == OddsType.EuropeanHandicap.ToString())
							return GameLengthRuleEnum.RegularTime.ToString();

						if (description.Contains("1x2") || description.ToLower().Contains("with draw"))
							return GameLengthRuleEnum.RegularTime.ToString();

						return GameLengthRuleEnum.OvertimeIncluded.ToString();
					}

					return GameLengthRuleEnum.RegularTime.ToString();
				case SportEnum.SNOOKER:
				case SportEnum.DARTS:
				case SportEnum.GOLF:
					// For these sports, "1x2" in the description means regular time; any other
					// description counts overtime.
					if (description.Contains("1x2"))
						return GameLengthRuleEnum.RegularTime.ToString();

					return GameLengthRuleEnum.OvertimeIncluded.ToString();
				default:
					return "Unknown";
			}

		}

		public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
		{
			if (sport == SportEnum.TENNIS)
			{
				// Tennis always returns ValidAsDisplayed, baseball always returns FullGame, and
				// every other sport gets null.
				return TennisRuleEnum.ValidAsDisplayed.ToString();
			}

			if (sport == SportEnum.BASEBALL)
				return BaseballRuleEnum.FullGame.ToString();

			return null;
		}
	}
}
