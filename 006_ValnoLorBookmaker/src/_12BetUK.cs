/*
 * Describes a bookmaker that is not sharp, with a fixed display name, one domain with a login page
 * and London time, whose odds are cloned from the bookmaker named by CloneOf. It also defines a
 * domain type that adds a Euro flag.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using Newtonsoft.Json;

namespace ValnoLor.Bookmaker
{
    public class _12BetUK : BookmakerBase
    {
        public override string DisplayName
        {
            get { return "12BetUK"; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/12betuk"; }
        }

        /// <summary>
        /// The entry is a DomainInformation12Bet, so code reading KnownDomains can downcast it to
        /// reach Euro, which stays at its default false here.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation12Bet() { Domain = "www.12bet.uk", LoginUrl = "https://www.12bet.uk/en-gb/" },
            };

        public override BookmakerEnum NameEnum { get { return BookmakerEnum._12BetUK; } }

        public override BookmakerEnum CloneOf { get { return BookmakerEnum._12Bet; } }
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override TZ4Net.OlsonTimeZone TimeZone
        {
            get { return TZ4Net.OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }
        public override bool IsSharp { get { return false; } }

        /// <summary>
        /// Marked serializable; it adds only the Euro flag to the base domain fields.
        /// </summary>
        [System.Serializable]
        public class DomainInformation12Bet : DomainInformation
        {
            public bool Euro { get; set; }
        }
    }
}
