/*
 * Describes one bookmaker to the rest of the program by overriding BookmakerBase members: its
 * identity, affiliate and login links, one known domain, a CET time zone, the sports it covers and
 * two rule lookups. Both rule methods map a sport to a settlement rule string. The info argument
 * is lowercased but never read afterwards, so each result depends on the sport alone.
 */
using System;
using System.Collections.Generic;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
	public class AdmiralAt : BookmakerBase
	{
		public override BookmakerEnum NameEnum
		{
			get { return BookmakerEnum.Admiralat; }
		}

		public override string AffiliateURL
		{
			get { return "https://www.valnolor.com/admiralat"; }
		}

		public override string LoginURL
		{
			get { return "https://mobile.admiral.at/en/user/system/login"; }
		}

		/// <summary>
		/// Built once per instance. The KnownDomains getter hands out this same list, so a caller
		/// that edits it changes what later calls see.
		/// </summary>
		private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
		        {
		            new DomainInformation { Domain = "mobile.admiral.at" }
		        };

		public override List<DomainInformation> KnownDomains
		{
			get { return _knownDomains;  }
		}

		public override OlsonTimeZone TimeZone
		{
			get { return OlsonTimeZone.GetInstanceFromAbbreviation("CET"); }
		}

		public override List<SportEnum> SupportedSports
		{
			// A new list is built on every read, so a caller can change the returned list without
			// affecting this class.
			get { return new List<SportEnum>
			                 {
                                 SportEnum.AmericanFootball, SportEnum.Cricket, SportEnum.Baseball, SportEnum.Basketball, SportEnum.Hockey, SportEnum.Soccer, SportEnum.Tennis, SportEnum.Volleyball,
			                     SportEnum.Handball
			                 }; }
		}

		public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
		{
			// info must not be null, because it is lowercased before the switch even though the
			// switch ignores it.
			info = info.ToLowerInvariant();
			switch (sport)
			{
				case SportEnum.AmericanFootball:
				case SportEnum.Basketball:
					return "OvertimeIncluded";
				case SportEnum.Tennis:
				case SportEnum.Hockey:
				case SportEnum.Soccer:
				case SportEnum.Baseball:
					return "RegularTime";
			}
			// Sports outside the two case groups, such as Volleyball, Handball or Cricket, fall
			// through to "Unknown".
			return "Unknown";
		}

		public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
		{
			info = info.ToLowerInvariant();
			if (sport == SportEnum.Tennis)
			{
				return TennisRuleEnum.CancelBet.ToString();
			}
		    if (sport == SportEnum.Baseball)
			{
				return BaseballRuleEnum.LessInnings.ToString();
			}
		    // Every sport other than Tennis and Baseball gets null.
		    return null;
		}
	}
}
