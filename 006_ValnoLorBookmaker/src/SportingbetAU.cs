/*
 * Produces this bookmaker's copies of odds taken from its base class, rewriting each odds URL onto
 * its own site. CloneOdds reads a SportDesc value from the odd's clone-info JSON and parses the
 * match's sport name into SportEnum. It passes both, with the original URL, to BuildUrl, then
 * clones the odd under this bookmaker's name with the new URL. Basketball and ice hockey paths
 * come from the static description table, and the other sports use fixed fragments.
 */
using System;
using System.Collections.Generic;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ValnoLor.Bookmaker
{
    public class SportingbetAU : Centrebet
    {
        /// <summary>
        /// Shared by all instances. Keys must match the SportDesc text exactly, because BuildUrl
        /// indexes the table directly and a missing key throws KeyNotFoundException.
        /// </summary>
        static Dictionary<string,string> _sportDescToUrlFragment = new Dictionary<string,string>
        {
            {"Basketball - US","basketball-us"},
            {"Basketball - Europe","basketball-europe"},
            {"Basketball - World","basketball-world"},
            {"Basketball - Aus","basketball-aus"},
            {"Ice Hockey - Europe","ice-hockey-europe"},
            {"Ice Hockey - NHL","ice-hockey-nhl"}

        };
        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                                                             {
                                                                 new DomainInformation
                                                                     {
                                                                         Domain = "www.williamhill.com.au"
                                                                     }
                                                             };

        #region Overrides of Bookmaker

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.SportingbetAU; }
        }

        public override BookmakerEnum CloneOf
        {
            get { return BookmakerEnum.Centrebet; }
        }

        public override string DisplayName
        {
            get { return "WilliamHillAU"; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/sportingbetau"; }
        }

        public override string LoginURL
        {
            get { return "https://www.williamhill.com.au/Account/Login"; }
        }

        /// <summary>
        /// CloneInfo must parse as a JSON object and match.Sport must be a SportEnum member name.
        /// Otherwise parsing throws before any clone is made.
        /// </summary>
        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            var cloneInfo = JObject.Parse(odd.CloneInfo);
            SportEnum sportEnum = (SportEnum)Enum.Parse(typeof(SportEnum), match.Sport);
            // SportDesc is read for every sport, although BuildUrl uses it only for basketball and
            // ice hockey.
            string url = BuildUrl(odd.Url, sportEnum, cloneInfo["SportDesc"].Value<string>());
            IOddsEntity result = odd.Clone(this.NameEnum.ToString(), url);
            return result;
        }

        /// <summary>
        /// Chooses a path segment per sport, strips either of two source-site prefixes from the old
        /// URL, and places the remainder between the segment and a trailing s. Example: for soccer,
        /// a source URL whose remainder after the Sports prefix is a/b yields the new host followed
        /// by soccer/a/b/s.
        /// </summary>
        private string BuildUrl(string centrebetUrl, SportEnum sport, string sportDesc)
        {
            string sportPath = "";
            switch (sport)
            {
                case SportEnum.FootballUSA:
                case SportEnum.AMFootball:
                    sportPath = "american-football";
                    break;
                case SportEnum.FootballAus:
                case SportEnum.AussieRules:
                    sportPath = "australian-rules";
                    break;
                case SportEnum.Baseball:
                    sportPath = "baseball";
                    break;
                case SportEnum.Basketball:
                    // Example: a sportDesc of Basketball - Aus gives basketball-aus, and a
                    // description not in the table throws.
                    sportPath = _sportDescToUrlFragment[sportDesc];
                    break;
                case SportEnum.IceHockey:
                case SportEnum.Hockey:
                    sportPath = _sportDescToUrlFragment[sportDesc];
                    break;
                case SportEnum.RugbyLeague:
                    sportPath = "rugby-league";
                    break;
                case SportEnum.RugbyU:
                case SportEnum.RugbyUnion:
                    sportPath = "rugby-union";
                    break;
                case SportEnum.Soccer:
                    sportPath = "soccer";
                    break;
                case SportEnum.Tennis:
                    sportPath = "tennis";
                    break;
                case SportEnum.Racing:
                case SportEnum.HorseRacing:
                    sportPath = "horse-racing";
                    break;
                // A sport with no listed path stops the clone with ArgumentException.
                default:
                    throw new ArgumentException("Unrecognized sport.");
            }
            // Replace removes only the two exact http prefixes. A URL with another scheme or host
            // passes through whole and ends up inside the new path.
            string leagueAlias = centrebetUrl.Replace("http://centrebet.com/Sports/", "").Replace("http://centrebet.com/#Racing/", "");
            return string.Format("https://www.williamhill.com.au/{0}/{1}/s", sportPath, leagueAlias);
        }

        #endregion
    }
}
