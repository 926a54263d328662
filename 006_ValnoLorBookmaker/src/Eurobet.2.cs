/*
 * Describes a bookmaker with one domain, a fixed time zone and six supported sports. Its
 * game-length rule depends on keywords in the event name for basketball and ice hockey, and on the
 * sport alone for the other sports. Its baseball interruption rule depends on whether the info
 * text mentions a scheduled starting pitcher. Tennis always gets RegularMatch, and other sports
 * get null.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
	public class Eurobet : BookmakerBase
	{
		public override BookmakerEnum NameEnum { get { return BookmakerEnum.Eurobet; } }

		public override string AffiliateURL { get { return @"http://affiliates.galacoral.com/processing/clickthrgh.asp?btag=AFFILIATE_TAG"; } }

		private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
		                                                 	{
		                                                 		new DomainInformation {Domain = @"sports.eurobet.com"},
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
			get
			{
				return  new List<SportEnum>
				       	{
				       		SportEnum.TENNIS, SportEnum.SOCCER,
				       		SportEnum.BASKETBALL, SportEnum.AMERICAN_FOOTBALL, SportEnum.ICE_HOCKEY, SportEnum.BASEBALL,
				       	};
			}
		}

		public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
		{
			// Every branch assigns rule before the single return at the end.
			string rule;
			switch (sport)
			{
				case SportEnum.AMERICAN_FOOTBALL:
					rule = GameLengthRuleEnum.OvertimeIncluded.ToString();
					break;
				case SportEnum.BASKETBALL:
					// Basketball counts overtime only when the event name matches one of the two
					// keywords through ContainsAnyCaseInsensitive; otherwise it is settled on
					// regular time. eventName is read here, so it must not be null for basketball
					// or ice hockey.
					rule = eventName.ContainsAnyCaseInsensitive("nba", "ncaa")
						? GameLengthRuleEnum.OvertimeIncluded.ToString()
						: GameLengthRuleEnum.RegularTime.ToString();
					break;
				case SportEnum.ICE_HOCKEY:
					// The same keyword test for ice hockey, with one keyword.
					rule = eventName.ContainsAnyCaseInsensitive("nhl")
						? GameLengthRuleEnum.OvertimeIncluded.ToString()
						: GameLengthRuleEnum.RegularTime.ToString();
					break;
				case SportEnum.TENNIS:
				case SportEnum.SOCCER:
				// Snooker and darts have a case here, although they are not in SupportedSports.
				case SportEnum.SNOOKER:
				case SportEnum.DARTS:
				case SportEnum.BASEBALL:
					rule = GameLengthRuleEnum.RegularTime.ToString();
					break;
				default:
					// Any other sport gets the literal "Unknown", not null.
					rule = "Unknown";
					break;
			}

			return rule;

		}

		public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
		{
			switch (sport)
			{
				case SportEnum.TENNIS:
					return TennisRuleEnum.RegularMatch.ToString();
				case SportEnum.BASEBALL:
					// info is lowercased before the search, so the phrase matches in any letter
					// case. A null info throws here, so baseball callers must pass text.
					if(info.ToLower().Contains("scheduled starting pitcher"))
					{
						return BaseballRuleEnum.StartingPitchers.ToString();
					}

					// Without the phrase, including when info is empty, baseball bets stand on the
					// full game.
					return BaseballRuleEnum.FullGame.ToString();
				default:
					return null;
			}
		}
	}
}
