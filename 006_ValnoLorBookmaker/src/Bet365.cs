/*
 * Configures one bookmaker on top of BetsApiBase, which supplies every member not overridden here.
 * This class only fixes its identity enum, referral link, eleven host names, a three-decimal odds
 * format and UTC time; it declares no sports or rule mappings of its own.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Bookmaker.OddsProvider.BetsApi;
using TZ4Net;

namespace ValnoLor.Bookmaker
{

    public class Bet365 : BetsApiBase
    {
        /// <summary>
        /// Eleven host-only entries with no login URL; KnownDomains returns this same instance on
        /// every read.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation { Domain = "www.bet365.com" },
                new DomainInformation { Domain = "www.bet365.com.au" },
                new DomainInformation { Domain = "www.bet365.gr" },
                new DomainInformation { Domain = "www.bet365-ita.com" },
                new DomainInformation { Domain = "www.italianbet365.com" },
                new DomainInformation { Domain = "www.bet365.it" },
                new DomainInformation { Domain = "www.bet365.es" },
                new DomainInformation { Domain = "www.365sport365.com" },
                new DomainInformation { Domain = "www.28365365.com" },
                new DomainInformation { Domain = "www.bet365.ee" },
                new DomainInformation { Domain = "www.bet365.dk" }
            };

        public override Common.Constants.BookmakerEnum NameEnum
        {
            get { return Common.Constants.BookmakerEnum.Bet365; }
        }

        public override string AffiliateURL
        {
            get
            {
                return "https://www.valnolor.com/bet365";
            }
        }
        /// <summary>
        /// Reports no affiliate deal, although AffiliateURL still returns a link.
        /// </summary>
        public override bool AffiliateDeal
        {
            get
            {
                return false;
            }
        }

        public override List<DomainInformation> KnownDomains
        {
            get
            {
                return _knownDomains;
            }
        }

        public override string OddsFormat
        {
            get
            {
                return ValnoLor.Common.Constants.Format.ODDSFORMAT_3DECIMALS;
            }
        }

        /// <summary>
        /// UTC is resolved by abbreviation rather than by Olson name.
        /// </summary>
        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromAbbreviation("UTC");
            }
        }
    }
}
