/*
 * Represents the absence of a bookmaker, using BookmakerEnum.None. It provides blank display and
 * affiliate values, no supported sports, and answers that carry no rules. Code that needs a
 * BookmakerBase can use it without special cases for a missing bookmaker.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class None : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>{
            new DomainInformation {Domain = "www.valnolor.com"}
        };

        /// <summary>
        /// A single space rather than an empty string, so the name is not empty.
        /// </summary>
        public override string DisplayName
        {
            get { return " "; }
        }

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.None; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override string AffiliateURL
        {
            get { return ""; }
        }

        public override OlsonTimeZone TimeZone
        {
            // Looked up from the "GMT" abbreviation instead of an Olson zone name.
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("GMT"); }
        }

        public override List<SportEnum> SupportedSports
        {
            // An empty list, so this placeholder covers no sport.
            get { return new List<SportEnum>(); }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Every sport and market gets Unknown.
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            return null;
        }
    }
}
