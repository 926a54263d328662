/*
 * Describes a bookmaker that clones no other, with London time, every server sport and a null
 * interruption rule. Its known domains are fourteen entries on one host, one per US state or
 * district, told apart only by DisplayName and path rewrite: the Arizona entry has no
 * PathOperations, and each of the other thirteen replaces the '/az/' path segment with its own
 * two-letter code.
 */
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class WilliamHillUS : BookmakerBase
    {
        /// <summary>
        /// All entries share one Domain, so DisplayName is the only field that tells the Arizona
        /// entry from the others, and DisplayName with the PathOperations tells the rest apart.
        /// Adding a state means one more entry replacing "/az/" with that state's segment.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.williamhill.com", DisplayName = "Arizona"},
            new DomainInformation {Domain = "www.williamhill.com", PathOperations = new PathOperations().AddStraightReplacement("/az/", "/co/"), DisplayName = "Colorado"},
            new DomainInformation {Domain = "www.williamhill.com", PathOperations = new PathOperations().AddStraightReplacement("/az/", "/dc/"), DisplayName = "District Of Columbia"},
            new DomainInformation {Domain = "www.williamhill.com", PathOperations = new PathOperations().AddStraightReplacement("/az/", "/il/"), DisplayName = "Illinois"},
            new DomainInformation {Domain = "www.williamhill.com", PathOperations = new PathOperations().AddStraightReplacement("/az/", "/in/"), DisplayName = "Indiana"},
            new DomainInformation {Domain = "www.williamhill.com", PathOperations = new PathOperations().AddStraightReplacement("/az/", "/ia/"), DisplayName = "Iowa"},
            new DomainInformation {Domain = "www.williamhill.com", PathOperations = new PathOperations().AddStraightReplacement("/az/", "/la/"), DisplayName = "Louisiana"},
            new DomainInformation {Domain = "www.williamhill.com", PathOperations = new PathOperations().AddStraightReplacement("/az/", "/mi/"), DisplayName = "Michigan"},
            new DomainInformation {Domain = "www.williamhill.com", PathOperations = new PathOperations().AddStraightReplacement("/az/", "/nv/"), DisplayName = "Nevada"},
            new DomainInformation {Domain = "www.williamhill.com", PathOperations = new PathOperations().AddStraightReplacement("/az/", "/nj/"), DisplayName = "New Jersey"},
            new DomainInformation {Domain = "www.williamhill.com", PathOperations = new PathOperations().AddStraightReplacement("/az/", "/ny/"), DisplayName = "New York"},
            new DomainInformation {Domain = "www.williamhill.com", PathOperations = new PathOperations().AddStraightReplacement("/az/", "/tn/"), DisplayName = "Tennessee"},
            new DomainInformation {Domain = "www.williamhill.com", PathOperations = new PathOperations().AddStraightReplacement("/az/", "/va/"), DisplayName = "Virginia"},
            new DomainInformation {Domain = "www.williamhill.com", PathOperations = new PathOperations().AddStraightReplacement("/az/", "/wv/"), DisplayName = "West Virginia"},
        };

        #region Overrides of BookmakerBase

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.WilliamHillUS; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/williamhillus"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London");
            }
        }

        /// <summary>
        /// A new list is made from SportUtil on every read, so changes to the result do not carry
        /// to the next read.
        /// </summary>
        public override List<SportEnum> SupportedSports
        {
            get
            {
                return SportUtil.GetValuesForServer().ToList();
            }
        }

        /// <summary>
        /// Gives null whatever the sport, odds type or info passed in.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            return null;
        }


        #endregion

    }
}
