/*
 * Bookmaker settings built on BetConstructBase that add identity, an affiliate link and one
 * domain, and override CloneOdds to attach a match URL. The odds' OddsInfo JSON is read as a
 * MatchDto, the base class makes the clone, and the clone's Url is then built from the four ids
 * held in that DTO.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ValnoLor.Bookmaker.OddsProvider.BetConstruct;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class VBet : BetConstructBase
    {
        #region Implementation of IBookmakerEntity

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.VBet; } }

        public override string AffiliateURL { get { return "https://www.valnolor.com/vbet"; } }

        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.vbet.com"},
        };

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        #endregion

        #region Overrides of BetConstructBase

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            // OddsInfo is parsed before cloning, so JSON that fails to parse throws before
            // base.CloneOdds runs.
            var info = JsonConvert.DeserializeObject<MatchDto>(odd.OddsInfo);

            var clone = base.CloneOdds(odd, match);
            // Ids go in as sport, competition, region, game; for example 1, 2, 3, 4 give
            // "sport=1&competition=2&region=3&game=4".
            clone.Url = string.Format("https://www.vbet.com/#/sport/?type=0&sport={0}&competition={1}&region={2}&game={3}",
                info.SportId, info.CompetitionId, info.RegionId, info.GameId);

            // The returned clone is the base class's object with only Url replaced.
            return clone;
        }
        #endregion
    }
}
