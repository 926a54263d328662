/*
 * Configures a bookmaker built on the BPS game-server odds provider base. It supplies only
 * identity, affiliate settings, two known domains and UTC time. Odds fetching and rules come from
 * BpsGameServerBase and what it inherits.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Bookmaker.OddsProvider.BpsGameServer;

namespace ValnoLor.Bookmaker
{
    public class NordicBet : BpsGameServerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.nordicbet.com" },
            new DomainInformation { Domain = "www.nordicbet.dk" },
        };

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.NordicBet; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/nordicbet"; } }
        public override bool AffiliateDeal { get { return true; } }
        public override List<DomainInformation> KnownDomains { get { return this._knownDomains; } }
        /// <summary>
        /// Built from the UTC abbreviation rather than an Olson zone name.
        /// </summary>
        public override TZ4Net.OlsonTimeZone TimeZone { get { return TZ4Net.OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); } }
    }
}
