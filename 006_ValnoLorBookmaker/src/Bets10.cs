/*
 * Configures a bookmaker that takes its odds handling from BpsGameServerBase. It supplies only its
 * enum identity, an affiliate link, one known domain and a UTC time zone, so its supported sports
 * and rule lookups are whatever the base class provides.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Bookmaker.OddsProvider;
using ValnoLor.Bookmaker.OddsProvider.BpsGameServer;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Bets10 : BpsGameServerBase
    {
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Bets10; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.30bets10.com/en/"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }


        /// <summary>
        /// KnownDomains returns this same list instance on every read instead of a copy.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation() {Domain = "www.44bets10.com"}
        };

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); }
        }

    }
}
