/*
 * Describes a clone bookmaker with no supported sports, so its rule methods give only Unknown and
 * null. CloneOdds copies a source odds record and shifts the id stored in its OddsInfo string.
 */
using System;
using System.Collections.Generic;
using TZ4Net;
using ValnoLor.Common.Constants;
using ValnoLor.Common;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.Bookmaker
{
    public class Jetbull : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Jetbull; } }
        public override BookmakerEnum CloneOf { get { return BookmakerEnum.Noxwin; } }
        public override string AffiliateURL { get { return "http://valnolor.com/jetbull"; } }

        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
            {
                new DomainInformation { Domain="www.jetbull.com" },
            };

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override string Cookies { get { return ""; } }
        public override TZ4Net.OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); } }


        public override List<SportEnum> SupportedSports
        {
            get
            {
                // The list is empty, so no sport is listed for this bookmaker.
                return new List<SportEnum>{};
            }
        }


        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            return "Unknown";
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            return null;
        }


        /// <summary>
        /// odd.OddsInfo must hold JSON in the OddsInfo format of the CloneOf bookmaker, with a
        /// numeric OddsId, or Int64.Parse throws. The id is shifted by 23, so "1000" becomes
        /// "1023". The result is serialized into the clone's OddsInfo, and odd.OddsInfo itself is
        /// never reassigned.
        /// </summary>
        public override OddsEntityLight CloneOdds(OddsEntityLight odd, MatchEntityLight match)
        {
            OddsEntityLight clonedOdd = new OddsEntityLight(odd) { Bookmaker = NameEnum.ToString() };
            Noxwin.OddsInfo previousOddsAndAdditionalInfo = Noxwin.OddsInfo.FromString(odd.OddsInfo);
            long oldId = Int64.Parse(previousOddsAndAdditionalInfo.OddsId);
            previousOddsAndAdditionalInfo.OddsId = (oldId + 23).ToString();
            clonedOdd.OddsInfo = previousOddsAndAdditionalInfo.ToString();
            return clonedOdd;
        }

    }
}
