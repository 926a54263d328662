/*
 * Extends the BetFair bookmaker class rather than BookmakerBase, so all cloning and rule behaviour
 * comes from that class. The overrides only change identity, display name, one domain, a GMT time
 * zone, low importance and the commission figures. It is marked as limiting and as charging
 * commission.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class _21Bet : BetFair
    {
        #region Private properties

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.21bet.com"}
        };
        #endregion

        #region Public properties

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum._21bet; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/21bet"; }
        }

        /// <summary>
        /// The display name differs from the enum member name, which starts with an underscore.
        /// </summary>
        public override string DisplayName { get => "21Bet"; }

        public override bool IsLimiting
        {
            get { return true; }
        }

        public override bool HasCommission
        {
            get { return true; }
        }

        /// <summary>
        /// The default commission is 5, compared with a lowest of 0.75; both are decimals so their
        /// arithmetic stays exact.
        /// </summary>
        public override decimal DefaultCommission
        {
            get { return 5m; }
        }

        public override decimal LowestCommission
        {
            get { return 0.75m; }
        }

        public override decimal DefaultRounding
        {
            // A rounding step of 0.01 is used unless overridden elsewhere.
            get { return 0.01m; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("GMT"); }
        }

        public override BookmakerImportanceEnum Importance
        {
            get { return BookmakerImportanceEnum.Low; }
        }
        #endregion
    }
}
