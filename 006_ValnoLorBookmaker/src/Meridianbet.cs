/*
 * Describes a bookmaker as a BookmakerBase with two domains, an empty cookie string, Paris time
 * and eight supported sports. GetGameLengthRule checks info for explicit phrases first and then
 * falls back to the sport, using the odds type for Basketball, American football and Hockey.
 * GetGameInterruptionRule needs one completed set in Tennis and cancels Baseball bets.
 */
using System;
using System.Collections.Generic;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
	public class Meridianbet : BookmakerBase
	{
		public override BookmakerEnum NameEnum
		{
			get { return BookmakerEnum.Meridianbet; }
		}

		public override string AffiliateURL
		{
			get { return "https://www.valnolor.com/meridianbet"; }
		}

		private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
		        {
		            new DomainInformation { Domain = "www.meridianbet.com" },
		            new DomainInformation { Domain = "www.meridianbet.gr" },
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
			get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/Paris"); }
		}

		public override List<SportEnum> SupportedSports
		{
			get { return new List<SportEnum> { SportEnum.Tennis, SportEnum.Soccer, SportEnum.Basketball, SportEnum.AmericanFootball, SportEnum.Hockey, SportEnum.Baseball, SportEnum.Volleyball, SportEnum.Handball }; }
		}

		public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
		{
			// The phrase checks are case-sensitive, run before the switch, and need a non-null
			// info.
			if (info.Contains("regular time")) return "RegularTime";
			if (info.Contains("overtime included")) return "OvertimeIncluded";
			switch (sport)
			{
				case SportEnum.Tennis:
				case SportEnum.Handball:
				case SportEnum.Soccer:
				case SportEnum.Volleyball:
				case SportEnum.Baseball:
					return "RegularTime";
				case SportEnum.Basketball:
				case SportEnum.AmericanFootball:
					// OddsType.HasThreeOutcomes splits these two sports: odds types with three
					// outcomes are RegularTime, and all others include overtime.
					if (OddsType.HasThreeOutcomes(oddsType)) return "RegularTime";
					return "OvertimeIncluded";
                case SportEnum.Hockey:
                    // Hockey includes overtime only when oddsType is exactly "Win". For example,
                    // "OverUnder" gives RegularTime. Cricket has no case and gets "Unknown".
                    if (oddsType != "Win")
                    {
                        return "RegularTime";
                    }
				    return "OvertimeIncluded";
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
					return BaseballRuleEnum.CancelBet.ToString();
			}
			// Sports other than Tennis and Baseball return null.
			return null;
		}
	}
}
