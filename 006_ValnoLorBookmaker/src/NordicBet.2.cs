/*
 * Describes a bookmaker with one domain, a language cookie, a London time zone and a sports list
 * that names snooker twice. Its game-length rule lowercases the description, then checks per
 * sport, looking for a few phrases in soccer and ice hockey. Unlike the other lookups in this
 * document, unknown sports here get RegularTime rather than "Unknown". The baseball interruption
 * rule depends on one exact phrase in info.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
	public class NordicBet : BookmakerBase
	{
		public override BookmakerEnum NameEnum { get { return BookmakerEnum.NordicBet; } }

		public override string AffiliateURL { get { return "http://record.affiliatelounge.com/AFFILIATE_TOKEN/1"; } }

		private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
		                                                 	{
		                                                 		new DomainInformation {Domain = @"www.nordicbet.com"},
		                                                 	};

		public override List<DomainInformation> KnownDomains
		{
			get { return _knownDomains; }
		}

		public override string Cookies
		{
			// Sent as a cookie string, asking for English pages.
			get { return @"NORDICBET_PRIMARY_LANGUAGE=eng;"; }
		}

		public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); } }

		public override List<SportEnum> SupportedSports
		{
			get
			{
				return  new List<SportEnum>
				       	{
				       		SportEnum.AMERICAN_FOOTBALL, SportEnum.BASEBALL, SportEnum.BASKETBALL,
				       		SportEnum.ICE_HOCKEY, SportEnum.SNOOKER, SportEnum.SOCCER, 
							SportEnum.TENNIS, SportEnum.GOLF, SportEnum.SNOOKER,
							SportEnum.DARTS
				       	};
			}
		}

		public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
		{
			// Lowercased once for every sport, so description must not be null.
			description = description.ToLower();

			switch (sport)
			{
				case SportEnum.TENNIS:
					return GameLengthRuleEnum.RegularTime.ToString();
				case SportEnum.SOCCER:
					// Soccer gives Half1 when "1st half" appears anywhere, or when the whole
					// description is exactly "half time result". For example, "half time result -
					// odds" gives RegularTime.
					if(description.Contains("1st half") || description.Equals("half time result"))
						return GameLengthRuleEnum.Half1.ToString();

					return GameLengthRuleEnum.RegularTime.ToString();
				case SportEnum.BASEBALL:
					return GameLengthRuleEnum.RegularTime.ToString();
				case SportEnum.BASKETBALL:
					return GameLengthRuleEnum.OvertimeIncluded.ToString();
				case SportEnum.GOLF:
				case SportEnum.SNOOKER:
					return GameLengthRuleEnum.RegularTime.ToString();
				case SportEnum.DARTS:
					return GameLengthRuleEnum.OvertimeIncluded.ToString();
				case SportEnum.AMERICAN_FOOTBALL:
					return GameLengthRuleEnum.OvertimeIncluded.ToString();
				case SportEnum.ICE_HOCKEY:
					// Ice hockey counts overtime when the description has this phrase, or when the
					// odds type is exactly "Win"; otherwise it uses regular time.
					if (description.ToLower().Contains("incl ot & penalties"))
						return GameLengthRuleEnum.OvertimeIncluded.ToString();
					if (oddsType == "Win")
						return GameLengthRuleEnum.OvertimeIncluded.ToString();

					return GameLengthRuleEnum.RegularTime.ToString();
				default:
					// Sports without a case get RegularTime, never "Unknown".
					return GameLengthRuleEnum.RegularTime.ToString();
			}

		}

		public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
		{
			if (sport == SportEnum.TENNIS)
				return TennisRuleEnum.ValidAsDisplayed.ToString();

			if (sport == SportEnum.BASEBALL)
			{
				// The match is case-sensitive and null-checked. Only info containing this exact
				// phrase gives FullGame; null or any other text gives StartingPitchers.
				if(info != null && info.Contains("regardless of venue and starting pitcher"))
					return BaseballRuleEnum.FullGame.ToString();

				return BaseballRuleEnum.StartingPitchers.ToString();
			}

			return null;
		}
	}
}
