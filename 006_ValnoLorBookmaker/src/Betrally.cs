/*
 * Gives a bookmaker its identity, affiliate URL, one domain and a London time zone. It does not
 * override SupportedSports, so the base returns an empty list and Supports is false for every
 * sport. CloneOdds drops odds for MMA matches.
 */
using System;
using System.Collections.Generic;

using ValnoLor.Common;
using ValnoLor.Common.Constants;

using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Betrally : BookmakerBase
    {
        #region Static header
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Betrally; }
        }

        public override String AffiliateURL
        {
            get { return "https://www.valnolor.com/betrally"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }
        #endregion

        /// <summary>
        /// Compares the match's sport string with the MMA enum name and returns null on a match.
        /// Any other sport is cloned under this bookmaker's name exactly as the base does.
        /// </summary>
        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            if (match.Sport == SportEnum.MMA.ToString())
            {
                return null;
            }
            else
            {
                IOddsEntity clone = odd.Clone(this.NameEnum.ToString(), null);
                return clone;
            }
        }

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>{
            new DomainInformation() { Domain = "www.betrally.com" }
        };
    }
}
