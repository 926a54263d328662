/*
 * Registers one bookmaker with a single host, Berlin time zone and sport list, and reports no
 * specific rules. Every game-length query returns Unknown, and every interruption query returns
 * null.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using System.Text;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Wobets : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation> {
            new DomainInformation{ Domain = "www.valnolor.com" }
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Wobets; }
        }

        public override String AffiliateURL { get { return "http://about:blank"; } }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override Encoding Encoding
        {
            // Overrides the base Encoding with ISO-8859-1, looked up by name on each read.
            get { return Encoding.GetEncoding("ISO-8859-1"); }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/Berlin"); }
        }

        public override List<SportEnum> SupportedSports
        {
            // Built anew on each read, so callers may edit their copy freely.
            get { return new List<SportEnum> { SportEnum.Soccer, SportEnum.Tennis, SportEnum.Hockey, SportEnum.Volleyball, SportEnum.AmericanFootball, SportEnum.Baseball}; }
        }


        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Returns Unknown whatever the sport, odds type or description, null arguments
            // included.
            return GameLengthEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            return null;
        }
        
    }
}
