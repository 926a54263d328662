/*
 * Clones odds from the bookmaker named by CloneOf but always points the clone at this bookmaker's
 * sportsbook start page, not at a specific event. CloneUrlFromDeepLink ignores its input for the
 * same reason. The nested OddsInfo holds match, market and odds ids as strings and round-trips
 * them through JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Rivalo : BookmakerBase
    {
        #region Private properties

        /// <summary>
        /// Both CloneOdds and CloneUrlFromDeepLink return this one address, whatever the source URL
        /// was.
        /// </summary>
        private const string BaseUrl = "https://www.rivalo.com/en/sportsbook";
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.rivalo.com", LoginUrl = "https://www.rivalo.com/login"},
            new DomainInformation {Domain = "www.rivalo.it", LoginUrl = "https://www.rivalo.it/login"},
        };
        #endregion

        #region Public properties
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Rivalo; }
        }

        public override BookmakerEnum CloneOf
        {
            get { return BookmakerEnum.Pinnacle; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/rivalo"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("CET"); }
        }
        #endregion

        #region Methods
        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            // The base class builds the clone, and only its URL is overwritten afterwards.
            var clone = base.CloneOdds(odd, match);
            clone.Url = BaseUrl;
            return clone;
        }

        public override string CloneUrlFromDeepLink(string url)
        {
            // No slip charge, so we always want to go back to the start
            return BaseUrl;
        }
        #endregion

        #region Classes

        /// <summary>
        /// ToString and FromString are inverses: serialising and then parsing gives back the same
        /// three ids.
        /// </summary>
        public class OddsInfo
        {
            public string MatchId { get; set; }
            public string MarketId { get; set; }
            public string OddsId { get; set; }

            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }
            public static OddsInfo FromString(string input)
            {
                return JsonConvert.DeserializeObject<OddsInfo>(input);
            }
        }
        #endregion
    }
}
