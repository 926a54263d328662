/*
 * Describes one bookmaker for the shared base class: its identity, affiliate link, one domain,
 * time zone and the six sports it supports. It also has two lookups that turn a sport and odds
 * type into rule names, stored as enum strings. Game length depends on the sport alone, except for
 * ice hockey, where the odds type decides. Interruption rules are given only for tennis and
 * baseball; every other sport gets null.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
	public class Efubet : BookmakerBase
	{
		public override BookmakerEnum NameEnum { get { return BookmakerEnum.Efubet; } }

		public override string AffiliateURL { get { return @"http://valnolor.com/efubet"; } }

		private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
		                                                 	{
		                                                 		new DomainInformation {Domain = @"www.efubet.com"},
		                                                 	};

		public override List<DomainInformation> KnownDomains
		{
			get { return _knownDomains; }
		}

		public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromOlsonName("Asia/Yerevan"); } }

		public override List<SportEnum> SupportedSports
		{
			get
			{
				// A new list is built on every read, so a caller that changes it does not affect
				// later reads.
				return new List<SportEnum>
				       	{
				       		SportEnum.TENNIS,
				       		SportEnum.SOCCER,
				       		SportEnum.BASKETBALL,
				       		SportEnum.AMERICAN_FOOTBALL,
				       		SportEnum.ICE_HOCKEY,
				       		SportEnum.BASEBALL,
				       	};
			}
		}

		public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
		{
			// eventName is never read; the result depends only on sport and, for ice hockey, on
			// oddsType.
			switch (sport)
			{
				case SportEnum.TENNIS:
				case SportEnum.SOCCER:
					return GameLengthRuleEnum.RegularTime.ToString();
				case SportEnum.BASKETBALL:
				case SportEnum.AMERICAN_FOOTBALL:
				case SportEnum.BASEBALL:
					return GameLengthRuleEnum.OvertimeIncluded.ToString();
				case SportEnum.ICE_HOCKEY:
					// Compares against the enum's string form: "Threeway" gives RegularTime, and
					// any other odds type, null included, gives OvertimeIncluded.
					if (oddsType == OddsType.Threeway.ToString())
						return GameLengthRuleEnum.RegularTime.ToString();
					return GameLengthRuleEnum.OvertimeIncluded.ToString();
				default:
					// Sports not listed return the literal "Unknown", not null.
					return "Unknown";
			}

		}

		public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
		{
			if (sport == SportEnum.TENNIS)
				return TennisRuleEnum.RegularMatch.ToString();

			if (sport == SportEnum.BASEBALL)
				return BaseballRuleEnum.FullGame.ToString();

			// Null means no interruption rule is defined for the sport.
			return null;
		}
	}
}
