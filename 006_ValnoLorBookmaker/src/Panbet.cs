/*
 * Describes a bookmaker marked as a clone of Marathonbet, with the Marathonbet UK display name and
 * domain and London time. CloneOdds copies an odds entry through the base class and then points
 * its Url at the sport's betting page on that domain.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Panbet : BookmakerBase
    {
        public override BookmakerEnum NameEnum => BookmakerEnum.PANBET;
        public override string DisplayName => "Marathonbet.co.uk";
        public override BookmakerEnum CloneOf => BookmakerEnum.MARATHONBET;
        public override string AffiliateURL => "https://www.valnolor.com/" + DisplayName.ToLower();

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.marathonbet.co.uk" },
        };

        public override List<DomainInformation> KnownDomains => _knownDomains;
        public override string OddsFormat => Format.ODDSFORMAT_3DECIMALS;
        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromOlsonName("Europe/London");

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            IOddsEntity clone = base.CloneOdds(odd, match);

            SportEnum sport = SportUtil.Parse(match.Sport);
            // Example: soccer gives ".../betting/Football/?menu=11". A sport missing from both
            // Marathonbet lookups gives "Football" and menu=-1.
            clone.Url = string.Format("https://www.marathonbet.co.uk/en/betting/{0}/?menu={1}",
                Marathonbet.GetSportName(sport), Marathonbet.GetSportCode(sport));

            return clone;
        }
    }
}
