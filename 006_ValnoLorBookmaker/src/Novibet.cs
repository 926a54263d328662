/*
 * Describes a bookmaker as a BookmakerBase with three domains, an empty cookie string, CET time
 * and eight supported sports. GetGameLengthRule reads phrases from the lowercased info first,
 * including one that gives a first-half rule. It then falls back to the sport, and for Basketball
 * to the number of outcomes. GetGameInterruptionRule needs one completed set in Tennis and settles
 * Baseball with fewer innings.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
	public class Novibet : BookmakerBase
	{
		public override BookmakerEnum NameEnum
		{
			get { return BookmakerEnum.Novibet; }
		}

		public override string AffiliateURL
		{
			get { return "https://www.valnolor.com/novibet"; }
		}

		private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
		        {
		            new DomainInformation { Domain = "www.novibet.com" },
		            new DomainInformation { Domain = "www.novibet.co.uk" },
		            new DomainInformation { Domain = "www.novibet.gr" },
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
			get { return OlsonTimeZone.GetInstanceFromAbbreviation("CET"); }
		}

		public override List<SportEnum> SupportedSports
		{
			get { return new List<SportEnum> { SportEnum.Tennis, SportEnum.Soccer, SportEnum.Basketball, SportEnum.AmericanFootball, SportEnum.Hockey, SportEnum.Baseball, SportEnum.Volleyball, SportEnum.Handball }; }
		}

		public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
		{
			// Lowercasing makes the phrase matching ignore case, and a null info throws here. The
			// phrases are tested in order, so text with both "regular time" and "halftime" gives
			// RegularTime.
			info = info.ToLower();
			if (info.Contains("regular time")) return "RegularTime";
			if (info.Contains("overtime included")) return "OvertimeIncluded";
			// "halftime" maps to Half1, a value that the sport switch below never returns.
			if (info.Contains("halftime")) return "Half1";
			switch (sport)
			{
				case SportEnum.Tennis:
				case SportEnum.Soccer:
				case SportEnum.Handball:
				case SportEnum.Volleyball:
				case SportEnum.Baseball:
					return "RegularTime";
				case SportEnum.Basketball:
					// Basketball odds types with three outcomes are RegularTime, and the rest
					// include overtime. American football always includes overtime.
					if (OddsType.HasThreeOutcomes(oddsType)) return "RegularTime";
					return "OvertimeIncluded";
				case SportEnum.AmericanFootball:
					return "OvertimeIncluded";
				case SportEnum.Hockey:
					// Hockey is RegularTime for every odds type. Cricket and other sports with no
					// case get "Unknown".
					return "RegularTime";
			}
			return "Unknown";
		}

		public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
		{
			switch (sport)
			{
				case SportEnum.Tennis:
					return TennisRuleEnum.OneSetCompleted.ToString();
				case SportEnum.Baseball:
					return BaseballRuleEnum.LessInnings.ToString();
			}
			// Sports other than Tennis and Baseball return null.
			return null;
		}
	}
}
