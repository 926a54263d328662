/*
 * Describes a bookmaker whose odds are copied from another bookmaker rather than scraped for
 * itself. It supplies its own display name, enum identity, affiliate link, one known domain and a
 * fixed time zone. The sport list and both rule lookups throw, because those questions belong to
 * the bookmaker named by CloneOf. CloneOdds copies an odds record taken from that source and
 * stamps it with this bookmaker's name and first domain.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
	public class DiamondSportsbook : BookmakerBase
	{
		public override string DisplayName { get { return "DiamondSB"; } }
		public override BookmakerEnum NameEnum { get { return BookmakerEnum.DiamondSportsbook; } }

		/// <summary>
		/// The bookmaker whose odds are copied; the exception messages below include it.
		/// </summary>
		public override BookmakerEnum CloneOf { get { return BookmakerEnum.SportsBettingUss; } }

		public override string AffiliateURL { get { return @"http://betdsi.eu/?cmpid=CAMPAIGN_ID"; } }

		/// <summary>
		/// CloneOdds reads index 0, so this list must keep at least one entry, and its first entry
		/// is the URL put on every cloned odds record.
		/// </summary>
		private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
		                                                 	{
		                                                 		new DomainInformation { Domain = @"www.betdsi.eu" },
		                                                 	};

		public override List<DomainInformation> KnownDomains
		{
			get { return _knownDomains; }
		}

		public override OlsonTimeZone TimeZone
		{
			get { return OlsonTimeZone.GetInstanceFromOlsonName("America/Los_Angeles"); }
		}

		/// <summary>
		/// Throws on every read, so callers must not ask this clone for its sports.
		/// </summary>
		public override List<SportEnum> SupportedSports { get { throw new System.NotImplementedException("Cloned from " + CloneOf); } }

		public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
		{
			throw new System.NotImplementedException("Cloned from " + CloneOf);
		}

		public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
		{
			throw new System.NotImplementedException("Cloned from " + CloneOf);
		}

		public override OddsEntityLight CloneOdds(OddsEntityLight odd, MatchEntityLight match)
		{
			// Starts from a copy made by the OddsEntityLight constructor and overwrites only
			// Bookmaker and Url; the match argument is not read.
			var clonedOdds = new OddsEntityLight(odd)
			{
				Bookmaker = NameEnum.ToString(),
				Url = _knownDomains[0].Domain
			};

			return clonedOdds;
		}
	}
}
