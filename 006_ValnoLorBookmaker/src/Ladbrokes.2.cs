/*
 * Describes a bookmaker with three domains, two of which limit SupportedToStep. Its
 * supported-sports list holds only handball. Game length comes first from phrases in the
 * description, which apply to every sport, and then from defaults per sport. Tennis and baseball
 * get fixed interruption rules, and other sports get null.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
	public class Ladbrokes : BookmakerBase
	{
		public override BookmakerEnum NameEnum { get { return BookmakerEnum.Ladbrokes; } }

		public override string AffiliateURL { get { return "http://online.ladbrokespartners.com/promoRedirect?key=AFFILIATE_KEY"; } }

		/// <summary>
		/// Only the second and third domains set SupportedToStep, to Single and None; the first
		/// keeps whatever the class gives by default.
		/// </summary>
		private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
		                                                         	{
		                                                         		new DomainInformation {Domain = @"www.ladbrokes.com"},
																		new DomainInformation {Domain = @"deportes.lbapuestas.es", SupportedToStep = AutoSurfType.Single},
																		new DomainInformation {Domain = @"sports.ladbrokes.be", SupportedToStep = AutoSurfType.None}
		                                                         	};

		public override List<DomainInformation> KnownDomains
		{
			get { return _knownDomains; }
		}

		public override OlsonTimeZone TimeZone
		{
			get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
		}

		public override List<SportEnum> SupportedSports
		{
			// Handball has no case in GetGameLengthRule, so it gets "Unknown" unless one of the
			// phrase checks matches first.
			get { return new List<SportEnum> { SportEnum.HANDBALL }; }
		}

		public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
		{
			// Lowercased with the invariant culture, so description must not be null and the
			// phrase checks ignore letter case.
			var checkString = description.ToLowerInvariant();
			// Both phrase checks run before the switch and override the defaults for every sport.
			// "including ot" is tested first, so it wins when both phrases appear.
			if(checkString.Contains("including ot"))
				return  GameLengthRuleEnum.OvertimeIncluded.ToString();

			if(checkString.Contains("60 mins only"))
				return  GameLengthRuleEnum.RegularTime.ToString();

			switch (sport)
			{
				case SportEnum.TENNIS:
				case SportEnum.SOCCER:
				case SportEnum.DARTS:
				case SportEnum.SNOOKER:
				case SportEnum.GOLF:
					return GameLengthRuleEnum.RegularTime.ToString();
				case SportEnum.BASKETBALL:
					return GameLengthRuleEnum.OvertimeIncluded.ToString();
				case SportEnum.AMERICAN_FOOTBALL:
					return GameLengthRuleEnum.OvertimeIncluded.ToString();
				case SportEnum.ICE_HOCKEY:
					// Ice hockey counts overtime only when the description mentions nhl.
					if(checkString.Contains("nhl"))
						return GameLengthRuleEnum.OvertimeIncluded.ToString();

					return GameLengthRuleEnum.RegularTime.ToString();
				default:
					return "Unknown";
			}

		}

		public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
		{
			if (sport == SportEnum.TENNIS)
			{
				return TennisRuleEnum.ValidAsScored.ToString();
			}

			if(sport == SportEnum.BASEBALL)
				return BaseballRuleEnum.StartingPitchers.ToString();

			return null;
		}
	}
}
