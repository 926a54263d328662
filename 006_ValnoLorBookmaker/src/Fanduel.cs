/*
 * Bookmaker settings with a London time zone and one known domain, and a sport list taken from a
 * shared utility rather than written out. GetGameInterruptionRule returns null for every sport,
 * while game length and count rules come from the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Fanduel : BookmakerBase
    {
        #region Implementation of IBookmakerEntity

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Fanduel; } }

        public override string AffiliateURL { get { return "https://www.valnolor.com/fanduel"; } }

        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "sportsbook.fanduel.com"},
        };

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            // Materialized into a fresh list from SportUtil.GetValuesForServer on every read.
            get { return SportUtil.GetValuesForServer().ToList(); }
        }

        /// <summary>
        /// Every sport, baseball and tennis included, gets null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            return null;
        }


        #endregion
    }
}
