/*
 * Describes a bookmaker as a BookmakerBase with one known domain, an empty cookie string, London
 * time and nine supported sports. GetGameLengthRule first looks for explicit phrases in the info
 * text and only then falls back to a default for each sport. GetGameInterruptionRule cancels
 * Tennis and Baseball bets and returns null for every other sport.
 */
using System.Collections.Generic;
using TZ4Net;
using ValnoLor.Common;
using System;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
	public class Championsbet : BookmakerBase
	{
		public override BookmakerEnum NameEnum
		{
			get { return BookmakerEnum.Championsbet; }
		}

		public override string AffiliateURL
		{
			get { return "https://www.valnolor.com/championsbet"; }
		}

		private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
		        {
		            new DomainInformation
		                {Domain = "www.championsbet.net"}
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

		public override List<SportEnum> SupportedSports
		{
			get { return new List<SportEnum> {SportEnum.Tennis, SportEnum.Soccer, SportEnum.Basketball, SportEnum.AmericanFootball, SportEnum.Hockey, SportEnum.Baseball, SportEnum.Volleyball, SportEnum.Handball, SportEnum.Cricket}; }
		}

		public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
		{
			// The phrase checks are case-sensitive and run before the sport switch. "Full time,
			// overtime included" therefore gives OvertimeIncluded even for Soccer, while "Regular
			// Time" with capitals is not matched. Basketball with neither phrase gives Unknown,
			// and a null info throws.
			if (info.Contains("regular time")) return "RegularTime";
			if (info.Contains("overtime included")) return "OvertimeIncluded";
			switch (sport)
			{
				case SportEnum.Tennis:
				case SportEnum.Soccer:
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
					return TennisRuleEnum.CancelBet.ToString();
				case SportEnum.Baseball:
					return BaseballRuleEnum.CancelBet.ToString();
			}
			return null;
		}
	}
}
