/*
 * Describes a site built on SbTechBase, overriding only its identity, links, domain list and seven
 * supported sports. The time zone and both rule lookups are not overridden here, so they come from
 * SbTechBase or its ancestors.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class _138 : SbTechBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum._138; } }
        /// <summary>
        /// Returns the bare digits for display, without the leading underscore that the class and
        /// enum names need because a C# identifier cannot start with a digit.
        /// </summary>
        public override string DisplayName { get { return "138"; } }

        public override string AffiliateURL { get { return "https://www.valnolor.com/138"; } }
        public override string LoginURL { get { return "https://global.138.com/en-gb/mobile/"; } }
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                    {
                        SportEnum.Basketball,
                        SportEnum.Baseball,
                        SportEnum.AmericanFootball,
                        SportEnum.IceHockey,
                        SportEnum.Rugby,
                        SportEnum.Soccer,
                        SportEnum.Tennis,
                    };
            }
        }

        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                    {
                        new DomainInformation
                            {
                                // The single entry is the bare domain, with no www prefix.
                                Domain = "138.com",
                            },
                    };

    }
}
