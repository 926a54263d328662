/*
 * Configures a bookmaker built on BpsGameServerBase with an affiliate deal, a UTC time zone and
 * two domains. The .com domain comes first and is therefore DefaultDomain.
 */
using System;
using System.Collections.Generic;

using ValnoLor.Bookmaker.OddsProvider.BpsGameServer;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Betsson : BpsGameServerBase
    {
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Betsson; }
        }

        public override String AffiliateURL
        {
            // The path is derived from the enum name, lower-cased: Betsson becomes "betsson",
            // appended after the trailing slash.
            get { return "https://www.valnolor.com/" + NameEnum.ToString().ToLower(); }
        }

        public override bool AffiliateDeal => true;

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); }
        }

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>{
            new DomainInformation() { Domain = "www.betsson.com" },
            new DomainInformation() { Domain = "www.betsson.gr" }
        };
    }
}
