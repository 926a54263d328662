/*
 * Describes a bookmaker with one domain, a London time zone, Latin-1 page decoding and six
 * supported sports. Its game-length rule gives regular time for every supported sport except NHL
 * ice hockey, which it detects from the lowercased event name. Tennis interruptions always get
 * ValidAsDisplayed. Baseball interruptions depend on whether info is the empty string.
 */
using System.Collections.Generic;
using System.Text;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
	public class Intertops : BookmakerBase
	{
		public override BookmakerEnum NameEnum { get { return BookmakerEnum.Intertops; } }
		public override string AffiliateURL { get { return @"http://valnolor.com/intertops"; } }

		private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
		                                                         	{
		                                                         		new DomainInformation { Domain = @"www.intertops.com"},
		                                                         	};

		public override List<DomainInformation> KnownDomains
		{
			get { return _knownDomains; }
		}

		public override OlsonTimeZone TimeZone
		{
			get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
		}

		/// <summary>
		/// Pages from this bookmaker are decoded as ISO-8859-1.
		/// </summary>
		public override Encoding Encoding { get { return Encoding.GetEncoding("ISO-8859-1"); } }

		public override List<SportEnum> SupportedSports
		{
			get
			{
				return  new List<SportEnum>
				       	{
				       		SportEnum.BASKETBALL, SportEnum.SOCCER, SportEnum.TENNIS,
				       		SportEnum.ICE_HOCKEY, SportEnum.AMERICAN_FOOTBALL, SportEnum.BASEBALL,
				       	};
			}
		}

		public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
		{
			// Lowercased before the switch, so eventName must not be null for any sport, and the
			// nhl check below ignores letter case.
			eventName = eventName.ToLower();

			switch (sport)
			{
				case SportEnum.TENNIS:
				case SportEnum.SOCCER:
					return GameLengthRuleEnum.RegularTime.ToString();
				case SportEnum.BASKETBALL:
				case SportEnum.AMERICAN_FOOTBALL:
				case SportEnum.BASEBALL:
					// Basketball, American football and baseball get regular time here, the same
					// as tennis and soccer.
					return GameLengthRuleEnum.RegularTime.ToString();
				case SportEnum.ICE_HOCKEY:
					// Ice hockey counts overtime only when the event name contains nhl. For
					// example, "NHL Regular Season" gives OvertimeIncluded, and "KHL" gives
					// RegularTime.
					if(eventName.Contains("nhl"))
						return GameLengthRuleEnum.OvertimeIncluded.ToString();

					return GameLengthRuleEnum.RegularTime.ToString();
				default:
					// Any other sport gets the literal "Unknown".
					return "Unknown";
			}

		}

		public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
		{
			if (sport == SportEnum.TENNIS)
				return TennisRuleEnum.ValidAsDisplayed.ToString();

			if(sport == SportEnum.BASEBALL)
			{
				// Only the exact empty string gives FullGame. Any other value, null included,
				// since null is not equal to "", gives StartingPitchers.
				if(info != "")
					return BaseballRuleEnum.StartingPitchers.ToString();
				return BaseballRuleEnum.FullGame.ToString();
			}

			return null;
		}
	}
}
