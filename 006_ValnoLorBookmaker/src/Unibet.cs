/*
 * Describes one bookmaker built on KambiBase2. It lists many regional hosts, sets its own
 * OddsProvider value, claims every sport and uses the GMT time zone. Six US state hosts also carry
 * a display name and a PathOperations object for that host. AutoSurfData is a plain holder for an
 * event, match and odds id plus a completion flag.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using System.Linq;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Unibet : KambiBase2
    {
        /// <summary>
        /// Shared by every KnownDomains call. Entries differ by host only, except the six US
        /// entries at the end, which add a DisplayName and PathOperations.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation> {
            new DomainInformation{ Domain = "bg.unibet.com" }, 
            new DomainInformation{ Domain = "ca.unibet.com" }, 
            new DomainInformation{ Domain = "ch-de.unibet.com" }, 
            new DomainInformation{ Domain = "ch-fr.unibet.com" }, 
            new DomainInformation{ Domain = "cz.unibet.com" }, 
            new DomainInformation{ Domain = "de.unibet.com" },
            new DomainInformation{ Domain = "es.unibet.com" }, 
            new DomainInformation{ Domain = "fi.unibet.com" }, 
            new DomainInformation{ Domain = "fr.unibet.be" }, 
            new DomainInformation{ Domain = "fr.unibet.com" }, 
            new DomainInformation{ Domain = "gr.unibet.com" }, 
            new DomainInformation{ Domain = "hr.unibet.com" }, 
            new DomainInformation{ Domain = "hu.unibet.com" }, 
            new DomainInformation{ Domain = "hu1.unibet.com" }, 
            new DomainInformation{ Domain = "lt.unibet.com" }, 
            new DomainInformation{ Domain = "lv.unibet.com" }, 
            new DomainInformation{ Domain = "nl.unibet.be" }, 
            new DomainInformation{ Domain = "nl.unibet.com" }, 
            new DomainInformation{ Domain = "no.unibet.com" }, 
            new DomainInformation{ Domain = "pl.unibet.com" }, 
            new DomainInformation{ Domain = "pt.unibet.com" },
            new DomainInformation{ Domain = "ro.unibet.com" }, 
            new DomainInformation{ Domain = "ru.unibet.com" }, 
            new DomainInformation{ Domain = "se.unibet.com" },
            new DomainInformation{ Domain = "unibet.co.uk" },
            new DomainInformation{ Domain = "unibet.com" },
            new DomainInformation{ Domain = "unibet.de" },
            new DomainInformation{ Domain = "unibet.dk" },
            new DomainInformation{ Domain = "unibet.ee" },
            new DomainInformation{ Domain = "unibet.it" },
            new DomainInformation{ Domain = "www.unibet.co.uk" }, 
            new DomainInformation{ Domain = "www.unibet.com" }, 
            new DomainInformation{ Domain = "www.unibet.com.au" }, 
            new DomainInformation{ Domain = "www.unibet.dk" }, 
            new DomainInformation{ Domain = "www.unibet.ee" }, 
            new DomainInformation{ Domain = "www.unibet.it" }, 
            new DomainInformation{ Domain = "www.unibet.ro" }, 
            new DomainInformation{ Domain = "www.unibet.se" },
            new DomainInformation{ Domain = "nj.unibet.com", DisplayName = "USA - New Jersey", PathOperations = new PathOperations().AddStraightReplacement("/betting/", "/sports/") }, 
            new DomainInformation{ Domain = "pa.unibet.com", DisplayName = "USA - Pennsylvania", PathOperations = new PathOperations().AddStraightReplacement("/betting/", "/sports/") }, 
            new DomainInformation{ Domain = "in.unibet.com", DisplayName = "USA - Indiana", PathOperations = new PathOperations().AddStraightReplacement("/betting/", "/sports/") }, 
            new DomainInformation{ Domain = "va.unibet.com", DisplayName = "USA - Virginia", PathOperations = new PathOperations().AddStraightReplacement("/betting/", "/sports/") }, 
            new DomainInformation{ Domain = "az.unibet.com", DisplayName = "USA - Arizona", PathOperations = new PathOperations().AddStraightReplacement("/betting/#/event/", "/sports#event/") }, 
            new DomainInformation{ Domain = "ia.unibet.com", DisplayName = "USA - Iowa", PathOperations = new PathOperations().AddStraightReplacement("/betting/#/event/", "/sports#event/") },
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Unibet; }
        }

        /// <summary>
        /// Overrides the base odds source with the Unibet value of OddsProviderEnum.
        /// </summary>
        public override OddsProviderEnum OddsProvider
        {
            get { return OddsProviderEnum.Unibet; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/unibet"; }
        }

        public override bool AffiliateDeal
        {
            get { return true; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override List<SportEnum> SupportedSports
        {
            // Copies every value SportUtil.GetValues yields into a new list on each read, so
            // callers cannot alter each other's list.
            get { return SportUtil.GetValues().ToList(); }
        }

        public override OlsonTimeZone TimeZone
        {
            // Resolved by abbreviation on every read, not cached in a field here.
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("GMT"); }
        }

        public class AutoSurfData
        {
            /// <summary>
            /// Defaults to false until set; the three id strings default to null.
            /// </summary>
            public bool Complete { get; set; }
            public string EventId { get; set; }
            public string MatchId { get; set; }
            public string OddsId { get; set; }
        }
    }
}
