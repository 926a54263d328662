/*
 * Builds this bookmaker's odds by copying odds of the bookmaker named in CloneOf. CloneOdds parses
 * the JSON in the source odd's CloneInfo for an event name and a sport description, and passes
 * that description to BuildUrl. BuildUrl chooses a path segment per sport, using the static
 * description table for basketball and ice hockey. It then appends whatever remains of the source
 * URL once its fixed prefix is removed. Login and display details are given as overrides instead
 * of on the domain entry.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.TypedListClasses;

namespace ValnoLor.Bookmaker
{
    public class SportingbetAU : Centrebet
    {
        /// <summary>
        /// Keys must equal the SportDesc text exactly, using the default case-sensitive comparer. A
        /// basketball or ice hockey odd with any other description makes the indexer in BuildUrl
        /// throw KeyNotFoundException. The table is static and shared by all instances.
        /// </summary>
        static Dictionary<String,String> _sportDescToUrlFragment = new Dictionary<string, string>()
        {
            {"Basketball - US","basketball-us"},
            {"Basketball - Europe","basketball-europe"},
            {"Basketball - World","basketball-world"},
            {"Basketball - Aus","basketball-aus"},

            {"Ice Hockey - Europe","ice-hockey-europe"},
            {"Ice Hockey - NHL","ice-hockey-nhl"},
        };

        /// <summary>
        /// There is only one domain entry, and the login page is supplied by LoginURL instead of on
        /// this entry.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
               new DomainInformation(){ Domain = "www.williamhill.com.au"}
        };

        public override BookmakerEnum NameEnum
        {
            get { return Constants.BookmakerEnum.SportingbetAU; }
        }

        public override BookmakerEnum CloneOf
        {
            get { return Constants.BookmakerEnum.Centrebet; }
        }

        public override string DisplayName
        {
            get { return "WilliamHillAU"; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/sportingbetau"; }
        }

        public override string LoginURL
        {
            get { return "https://www.williamhill.com.au/Account/Login"; }
        }


        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        /// <summary>
        /// match.Sport must be a SportEnum name, or Enum.Parse throws ArgumentException. CloneInfo
        /// must be JSON, or JObject.Parse throws. Both values must be in hand before BuildUrl can
        /// rebuild the URL from the source odd's Url.
        /// </summary>
        public override OddsEntityLight CloneOdds(OddsEntityLight odd, MatchEntityLight match)
        {
            var odds = new OddsEntityLight(odd);

            var oddsInfo = JObject.Parse(odd.CloneInfo);
            var sport = (SportEnum)Enum.Parse(typeof(SportEnum), match.Sport);

            odds.Bookmaker = NameEnum.ToString();
            odds.EventNameOriginal = oddsInfo["EventName"].Value<string>();
            odds.Url = BuildUrl(odd.Url, sport, oddsInfo["SportDesc"].Value<string>());

            return odds;
        }

        /// <summary>
        /// For example, Basketball with "Basketball - US" and a source URL whose remainder after
        /// the prefix is "123/456" gives the path basketball-us/123/456/s on the target site.
        /// Netball and any other sport without a case throw ArgumentException.
        /// </summary>
        private string BuildUrl(string centrebetUrl, SportEnum sport, String sportDesc)
        {
            string sportUrl = "";

            switch (sport)
            {
                case SportEnum.AmericanFootball:
                    sportUrl = "american-football";
                    break;
                case SportEnum.AussieRules:
                    sportUrl = "australian-rules";
                    break;
                case SportEnum.Baseball:
                    sportUrl = "baseball";
                    break;
                case SportEnum.Basketball:
                    sportUrl = _sportDescToUrlFragment[sportDesc];
                    break;
                case SportEnum.IceHockey:
                    sportUrl = _sportDescToUrlFragment[sportDesc];
                    break;
                case SportEnum.RugbyLeague:
                    sportUrl = "rugby-league";
                    break;
                case SportEnum.RugbyUnion:
                    sportUrl = "rugby-union";
                    break;
                case SportEnum.Football:
                    sportUrl = "soccer";
                    break;
                case SportEnum.Tennis:
                    sportUrl = "tennis";
                    break;
                default:
                    throw new ArgumentException("Unrecognized sport.");
            }

            // Removes every occurrence of the fixed prefix, matching case-sensitively. The
            // remainder is placed in the path unchanged.
            var matchIdSection = centrebetUrl.Replace("http://centrebet.com/Sports/", "");

            return string.Format("https://www.williamhill.com.au/{0}/{1}/s", sportUrl, matchIdSection);
        }



    }
}
