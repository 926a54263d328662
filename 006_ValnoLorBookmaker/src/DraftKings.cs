/*
 * Minimal bookmaker settings: identity, affiliate link, one known domain and a CET time zone.
 * Everything else, including supported sports, cookies and all rule methods, comes from
 * BookmakerBase unchanged.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class DraftKings : BookmakerBase
    {
        #region Implementation of IBookmakerEntity

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.DraftKings; } }

        public override string AffiliateURL { get { return "https://www.valnolor.com/draftkings"; } }

        /// <summary>
        /// KnownDomains returns this one list instance on every read.
        /// </summary>
        readonly List<DomainInformation> _knownDomains = new List<DomainInformation> { new DomainInformation { Domain = "sportsbook.draftkings.com" } };

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromAbbreviation("CET"); } }

        #endregion

    }
}
