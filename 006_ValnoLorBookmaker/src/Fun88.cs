/*
 * Identifies one bookmaker to the shared BookmakerBase machinery purely by overriding fixed
 * properties: its enum identity, the bookmaker enum it is marked as a clone of, its affiliate
 * link, a single known domain and a Manila time zone. Everything else, including how odds are
 * cloned, is left to the base class.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Fun88 : BookmakerBase
    {
        #region Private properties

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.fun88.com"}
        };
        #endregion

        #region Public properties
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Fun88; }
        }

        public override BookmakerEnum CloneOf
        {
            get { return BookmakerEnum.Unknown88; }
        }


        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/fun88"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            // The time zone is resolved by Olson name on every read of this property.
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Asia/Manila"); }
        }
        #endregion
    }
}
