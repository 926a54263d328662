/*
 * Describes a bookmaker that clones no other, with one known domain, London time, a language
 * cookie and a fixed list of ten sports. Its rule methods answer from the sport alone and never
 * read oddsType or the description or info text: football has a regular-time length rule, tennis
 * an unknown game count, and every other case gives "Unknown" or null.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class OddsMatrix : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.google.com"},
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.OddsMatrix; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        /// <summary>
        /// A cookie string setting lang to GB.
        /// </summary>
        public override string Cookies
        {
            get { return "lang=GB;"; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // A new list of ten sports is built on every read.
                return new List<SportEnum>
                           {
                               SportEnum.IceHockey, 
                               SportEnum.Baseball, 
                               SportEnum.Basketball, 
                               SportEnum.FormulaOne, 
                               SportEnum.Volleyball, 
                               SportEnum.Golf, 
                               SportEnum.TableTennis, 
                               SportEnum.Handball, 
                               SportEnum.Football, 
                               SportEnum.Tennis
                           };
            }
        }

        /// <summary>
        /// Example: Football gives "RegularTime"; Tennis, Golf and every other sport give
        /// "Unknown".
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            if (sport == SportEnum.Football)
                return "RegularTime";

            return "Unknown";
        }

        /// <summary>
        /// Null for every input.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            return null;
        }

        /// <summary>
        /// Null for every sport but Tennis, which gets "Unknown", so tennis is the only sport with
        /// a count rule.
        /// </summary>
        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            if (sport != SportEnum.Tennis)
                return null;

            return "Unknown";
        }
    }
}
