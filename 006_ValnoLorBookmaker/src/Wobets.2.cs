/*
 * Registers a bookmaker entry with a single domain, a Berlin time zone, six sports and a Latin-1
 * page encoding, all as fixed overrides of BookmakerBase. Neither rule method inspects its
 * arguments, so every sport and market gets the Unknown game-length rule and a null interruption
 * rule. The domain list field is the only stored state, and KnownDomains returns that same
 * instance.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel;
using ValnoLor.Logging;
using TZ4Net;
using System.Text;

namespace ValnoLor.Bookmaker
{
    public class Wobets : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation{Domain = "www.valnolor.com"}
            };


        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Wobets; }
        }

        public override string AffiliateURL
        {
            get { return "http://about:blank"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        /// <summary>
        /// Resolved by name through Encoding.GetEncoding on each access. ISO-8859-1 maps each byte
        /// to exactly one character.
        /// </summary>
        public override Encoding Encoding
        {
            get { return Encoding.GetEncoding("ISO-8859-1"); }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/Berlin"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                {
                    SportEnum.Soccer,
                    SportEnum.Tennis,
                    SportEnum.WinterSports,
                    SportEnum.Basketball,
                    SportEnum.RugbyLeague,
                    SportEnum.Baseball,
                };
            }
        }

        /// <summary>
        /// Returns Unknown even for the six sports listed in SupportedSports.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            return "Unknown";
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            return null;
        }


    }
}
