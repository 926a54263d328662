/*
 * Describes a bookmaker that only declares settings: enum identity, the bookmaker named by
 * CloneOf, affiliate link, one known domain and UTC time. It overrides no cloning method, so
 * cloned odds and links come from the BookmakerBase implementations.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class NightRush : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "nightrush.com"},
        };

        #region Overrides of BookmakerBase

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Nightrush; }
        }

        public override BookmakerEnum CloneOf
        {
            get { return BookmakerEnum.Kambi; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/nightrush"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromAbbreviation("UTC");
            }
        }
        #endregion

    }
}
