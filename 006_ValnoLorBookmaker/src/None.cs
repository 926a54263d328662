/*
 * Describes the placeholder bookmaker for the NONE enum value. It has a blank display name, an
 * empty affiliate link, no supported sports and GMT time, and for every input it returns Unknown
 * game length and a null interruption rule.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class None : BookmakerBase
    {
        public override string DisplayName => " ";
        public override BookmakerEnum NameEnum => BookmakerEnum.NONE;

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.valnolor.com" },
        };

        public override List<DomainInformation> KnownDomains => _knownDomains;

        public override string AffiliateURL => "";

        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromAbbreviation("GMT");

        /// <summary>
        /// The list is empty, so any check of support through this property finds no sport.
        /// </summary>
        public override List<SportEnum> SupportedSports => new List<SportEnum>
        {
        };

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            return GameLength.Unknown;
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            return null;
        }
    }
}
