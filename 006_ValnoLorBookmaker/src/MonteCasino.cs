/*
 * Describes a bookmaker as a BookmakerBase with a mobile login page, one domain, UTC time and nine
 * supported sports. GetGameLengthRule checks the info text for explicit phrases and otherwise uses
 * a default for each sport. It never looks at the odds type. GetGameInterruptionRule cancels
 * Tennis and Baseball bets and returns null for every other sport.
 */
using System.Collections.Generic;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
	public class MonteCasino : BookmakerBase
	{
		public override BookmakerEnum NameEnum
		{
			get { return BookmakerEnum.MonteCasino; }
		}

		public override string AffiliateURL
		{
			get { return "https://www.valnolor.com/montecasino"; }
		}

		public override string LoginURL
		{
			get { return "https://www.monte-casino.com/mobile/"; }
		}

		/// <summary>
		/// Domain is stored here as a full URL, with a scheme and a trailing slash.
		/// </summary>
		private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
		        {
		            new DomainInformation { Domain = "http://tablet.sports.monte-casino.com/" }
		        };

		public override List<DomainInformation> KnownDomains
		{
			get { return _knownDomains; }
		}

		public override OlsonTimeZone TimeZone
		{
			get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); }
		}

		public override List<SportEnum> SupportedSports
		{
			get { return new List<SportEnum> { SportEnum.Tennis, SportEnum.Soccer, SportEnum.Basketball, SportEnum.AmericanFootball, SportEnum.Hockey, SportEnum.Baseball, SportEnum.Volleyball, SportEnum.Handball, SportEnum.Cricket }; }
		}

		public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
		{
			// The case-sensitive phrases win over the sport. Without them, Baseball and Cricket
			// default to OvertimeIncluded, and Hockey, Volleyball and Handball to RegularTime. For
			// example, Cricket with info "Match odds" returns OvertimeIncluded, while info
			// containing "regular time" returns RegularTime first. A null info throws.
			if (info.Contains("regular time")) return "RegularTime";
			if (info.Contains("overtime included")) return "OvertimeIncluded";
			switch (sport)
			{
				case SportEnum.Tennis:
				case SportEnum.Soccer:
				case SportEnum.Hockey:
				case SportEnum.Volleyball:
				case SportEnum.Handball:
					return "RegularTime";
				case SportEnum.AmericanFootball:
				case SportEnum.Basketball:
				case SportEnum.Cricket:
				case SportEnum.Baseball:
					return "OvertimeIncluded";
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
