/*
 * Describes a bookmaker that clones no other: it sets its enum identity, affiliate link, single
 * known domain and Europe/London time zone, and claims every sport SportUtil lists for the server.
 */
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Barstool : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.barstoolsportsbook.com"},
        };

        #region Overrides of BookmakerBase

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Barstool; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/barstool"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London");
            }
        }

        /// <summary>
        /// ToList builds a new list on every read, so a caller that changes the result does not
        /// change what the next read returns.
        /// </summary>
        public override List<SportEnum> SupportedSports
        {
            get
            {
                return SportUtil.GetValuesForServer().ToList();
            }
        }

        /// <summary>
        /// Gives null whatever the sport, odds type or info passed in.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            return null;
        }


        #endregion

    }
}
