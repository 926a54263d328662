/*
 * Configures a bookmaker built on BpsGameServerBase. It sets the affiliate flag, an
 * English-language cookie, a UTC time zone and three domains. Two of those domains carry path
 * rewrites that BookmakerBase.ApplyDomain runs after swapping the host, when a link is moved off
 * the default domain.
 */
using System;
using System.Collections.Generic;

using ValnoLor.Bookmaker.OddsProvider.BpsGameServer;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class BetSafe : BpsGameServerBase
    {
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.BetSafe; }
        }

        public override String AffiliateURL
        {
            get { return "https://www.valnolor.com/betsafe"; }
        }

        public override bool AffiliateDeal => true;

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override string Cookies
        {
            get { return "lang=en;"; }
        }

        public override OlsonTimeZone TimeZone
        {
            // UTC lags the Stockholm reference by one hour in winter and two in summer; TZOffsetCET
            // follows the current date.
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); }
        }


        /// <summary>
        /// The first entry is DefaultDomain. For the others, ApplyDomain rebuilds scheme + domain +
        /// path + fragment + query and then replaces the "en/odds#/#/Event/" segment with that
        /// site's own path.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>{
            new DomainInformation() { Domain = "www.betsafe.com" },
            new DomainInformation() { Domain = "www.betsafe.ee",
                PathOperations = new PathOperations()
                .AddStraightReplacement("en/odds#/#/Event/" , "et/spordiennustus#/#?event=")
            },
            new DomainInformation() { Domain = "betsafe.lt",
                PathOperations = new PathOperations()
                .AddStraightReplacement("en/odds#/#/Event/" , "ivykis/")
            }
        };
    }
}
