/*
 * Describes a bookmaker whose odds come from the entry named by CloneOf, with its own identity,
 * referral link, one domain and a GMT time zone. CloneOdds turns an odds record from that source
 * into one for this bookmaker. It rewrites the bookmaker name and the page address, keeping only
 * the source URL's fragment. AutoSurfData holds string ids and a completion flag used to reach the
 * odds again.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Unibet:BookmakerBase
    {
        #region Base members

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Unibet; }
        }

        public override BookmakerEnum CloneOf
        {
            get { return BookmakerEnum.UnibetUk; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/unibet"; }
        }

        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                                                    {
                                                        new DomainInformation {Domain = "www.unibet.com"}
                                                    };

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("GMT"); }
        }

        #endregion

        public override OddsEntityLight CloneOdds(OddsEntityLight odd, MatchEntityLight match)
        {
            // odd.Url must be an absolute URI; a null or relative value makes the Uri constructor
            // throw.
            Uri uri = new Uri(odd.Url);
            // Copies the source record and sets Bookmaker to this class's enum name. Fragment
            // keeps its leading "#" and is empty when the URL has none. Example: a source URL
            // ending in "#/event/42" gives the betting path followed by "#/event/42".
            OddsEntityLight clon = new OddsEntityLight(odd)
                                       {
                                           Bookmaker = NameEnum.ToString(),
                                           Url = "https://www.unibet.com/betting/" + uri.Fragment
                                       };
            return clon;
        }
        

        /// <summary>
        /// Ids kept as strings for returning to an event, match and odds entry, with a Complete
        /// flag.
        /// </summary>
        public class AutoSurfData
        {
            public bool Complete { get; set; }

            public string EventId { get; set; }

            public string MatchId { get; set; }

            public string OddsId { get; set; }
        }
    }
}
