/*
 * Describes a bookmaker cloned from the one named by CloneOf, with odds-server odds and UTC time.
 * Its known domains are one default entry plus one per country in countriesAndLanguges, each on
 * the same domain and rewriting the '/en/' path segment to that country's code; the list is built
 * once and kept in a static field. CloneOdds and CloneUrlFromDeepLink move a source link's
 * fragment onto BaseUrl, whose path begins with the same '/en/' segment that the country entries
 * replace.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Casumo : BookmakerBase
    {
        /// <summary>
        /// Static, so the list built by the first KnownDomains read is shared by every Casumo
        /// instance and is not rebuilt.
        /// </summary>
        private static List<DomainInformation> domains;
        /// <summary>
        /// Maps a display country to the code that replaces '/en/'; enumeration follows insertion
        /// order here, which sets the order of the generated entries after the default one. Eleven
        /// pairs give twelve domains in all.
        /// </summary>
        private readonly Dictionary<string, string> countriesAndLanguges = new Dictionary<string, string>
                                                                               {
                                                                                   {"Denmark", "da"},
                                                                                   {"Finland", "fi"},
                                                                                   {"Norway", "no"},
                                                                                   {"Sweden", "sv"},
                                                                                   {"Germany", "de"},
                                                                                   {"Great Britan", "en-gb"},
                                                                                   {"Canada", "ca"},
                                                                                   {"New Zealand", "en-nz"},
                                                                                   {"India", "en-in"},
                                                                                   {"Japan", "ja"},
                                                                                   {"Austria", "at"}
                                                                               };

        private const string BaseUrl = "https://www.casumo.com/en/sports";

        #region Overrides of BookmakerBase

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Casumosports; }
        }

        public override BookmakerEnum CloneOf
        {
            get { return BookmakerEnum.Unibet; }
        }

        public override OddsProviderEnum OddsProvider
        {
            get { return OddsProviderEnum.OddsServer; }
        }


        public override string AffiliateURL
        {
            // The fixed prefix plus the enum name in lower case, so renaming the enum value
            // changes the link.
            get { return "https://www.valnolor.com/" + NameEnum.ToString().ToLower(); }
        }
        public override List<DomainInformation> KnownDomains
        {
            get
            {
                // Built on the first read only; later reads return the same cached list object,
                // including any changes callers made to it.
                if (domains == null)
                {
                    domains = new List<DomainInformation>
                                  {
                                      new DomainInformation {DisplayName = "casumo.com  Rest of the world", Domain = "casumo.com"},
                                  };

                    foreach (var pair in countriesAndLanguges)
                    {
                        // Example: the pair Denmark/"da" adds an entry whose DisplayName ends in
                        // "Denmark", with "/en/" replaced by "/da/".
                        domains.Add(new DomainInformation{DisplayName = "casumo.com " + pair.Key,Domain = "casumo.com",PathOperations = new PathOperations().AddStraightReplacement("/en/", "/" + pair.Value + "/")});
                    }
                }

                return domains;

            }
        }

        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromAbbreviation("UTC");
            }
        }


        /// <summary>
        /// Golf gives null; for other sports the link is BaseUrl + source fragment + a
        /// single-selection coupon, e.g. fragment "#/event/9" and OddsId "3" append
        /// "#/event/9?coupon=single%7C3%7C0%7Creplace".
        /// </summary>
        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            if (match.Sport == SportEnum.Golf.ToString())
                return null;

            var uri = new Uri(odd.Url);
            var info = KambiBase.KambiAutoSurfData.FromString(odd.OddsInfo);
            var url = BaseUrl + uri.Fragment + "?coupon=single%7C" + info.OddsId + "%7C0%7Creplace";
            var returnOdds = odd.Clone(NameEnum.ToString(), url);

            return returnOdds;
        }

        public override string CloneUrlFromDeepLink(string url)
        {
            // Throws UriFormatException for a relative or malformed url; a url with no fragment
            // maps to BaseUrl alone.
            var uri = new Uri(url);
            return BaseUrl + uri.Fragment;
        }
        #endregion

    }
}
