/*
 * Describes a bookmaker that CloneOf marks as a clone of Ladbrokes, with one domain and a GMT
 * zone. Odds are cloned by the base CloneOdds, and their Url is then replaced with this
 * bookmaker's default domain. GetGameLengthRule gives no answer at all and throws for every input.
 */
using System.Collections.Generic;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
	public class LadbrokesAU : BookmakerBase
	{
		public override BookmakerEnum NameEnum
		{
			get { return BookmakerEnum.LadbrokesAU; }
		}

        public override BookmakerEnum CloneOf
        {
            get { return BookmakerEnum.Ladbrokes; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/ladbrokesau"; }
        }

		private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
		        {
		            new DomainInformation { Domain = "www.ladbrokes.com.au" }
		        };

		public override List<DomainInformation> KnownDomains
		{
			get { return _knownDomains; }
		}

		public override OlsonTimeZone TimeZone
		{
			get { return OlsonTimeZone.GetInstanceFromOlsonName("GMT"); }
		}

		public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
		{
			// Throws NotImplementedException whatever the sport, so this method cannot be used to
			// get length rules for this bookmaker.
			throw new System.NotImplementedException("Handled in model class for provider");
		}

		public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
		{
		    if (sport == SportEnum.Tennis)
				return TennisRuleEnum.NotCount.ToString();
		    if (sport == SportEnum.Baseball)
				return BaseballRuleEnum.LessInnings.ToString();
		    return null;
		}

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            // The base does the copying, and only Url is overwritten afterwards. If the base
            // returned null, setting Url would throw.
            var clonedInfo = base.CloneOdds(odd, match);

            clonedInfo.Url = CloneUrlFromDeepLink(odd.Url);

            return clonedInfo;
        }

        public override string CloneUrlFromDeepLink(string url)
        {
            // The deep link is ignored, so every cloned odd gets the same DefaultDomainComplete
            // address.
            return DefaultDomainComplete;
        }
	}
}
