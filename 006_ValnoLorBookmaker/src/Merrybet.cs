/*
 * Derives from NairaBET, so its game length, interruption and game count rules are exactly
 * NairaBET's text-matching logic. It overrides only the identity, affiliate link, a single domain,
 * an empty cookie string, a UTC time zone and the six supported sports. The nested AutoSurfData
 * packs an odds id and market name into JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class Merrybet : NairaBET
    {
        public override BookmakerEnum NameEnum
        {
            get
            {
                return BookmakerEnum.Merrybet;
            }
        }

        public override string AffiliateURL
        {
            get
            {
                return "https://www.valnolor.com/merrybet";
            }
        }

        /// <summary>
        /// This list hides the same-named private list in NairaBET; only this class's KnownDomains
        /// returns it.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
        {
            new DomainInformation() { Domain = "merrybet.com"}
        };

        public override List<DomainInformation> KnownDomains
        {
            get
            {
                return this._knownDomains;
            }
        }

        public override string Cookies
        {
            get
            {
                // Replaces NairaBET's language cookie with an empty string.
                return string.Empty;
            }
        }

        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromAbbreviation("UTC");
            }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                {
                    SportEnum.Boxing,
                    SportEnum.Baseball,
                    SportEnum.IceHockey,
                    SportEnum.Basketball,
                    SportEnum.Football,
                    SportEnum.Tennis
                };
            }
        }

        public class AutoSurfData
        {
            public string OddsId { get; set; }
            public string MarketName { get; set; }

            /// <summary>
            /// An overload rather than an override of object.ToString. It overwrites OddsId on the
            /// instance and then serializes both OddsId and MarketName.
            /// </summary>
            public string ToString(string id)
            {
                this.OddsId = id;
                return JsonConvert.SerializeObject(this);
            }
        }
    }
}
