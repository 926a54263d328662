/*
 * Describes a bookmaker whose pages are decoded as Windows-1252 and whose market descriptions are
 * in the site's own language. Game length checks two overtime phrasings, then the suffixes of the
 * half-time and full-time markets, and otherwise defaults to regular time. Tennis interruption is
 * Final.
 */
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using System.Collections.Generic;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class NorskTipping : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.NorskTipping; } }
        public override string AffiliateURL { get { return DefaultDomainComplete; } }
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation
                {
                    Domain = "www.norsk-tipping.no",
                }
            };
        /// <summary>
        /// Code page 1252 is Windows-1252, and the encoding is fetched anew each time this property
        /// is read.
        /// </summary>
        public override System.Text.Encoding Encoding { get { return System.Text.Encoding.GetEncoding(1252); } }
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); } }
        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                {
                    SportEnum.AmericanFootball,
                    SportEnum.Basketball,
                    SportEnum.Hockey,
                    SportEnum.Soccer,
                    SportEnum.Tennis,
                };
            }
        }
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Culture-sensitive lowercasing of a non-null description, so 'Inkl Overtid' also
            // matches. The overtime test runs first, so a description ending in 'pause' that also
            // names overtime gives OvertimeIncluded.
            description = description.ToLower();
            if (description.Contains("inkl overtid") || description.Contains("inkludert overtid"))
                return GameLengthRule.OvertimeIncluded;
            if (description.EndsWith("pause"))
                return GameLengthRule.Half1;
            // A description ending in '-fulltid' gives RegularTime, the same result as any
            // unmatched description.
            if (description.EndsWith("-fulltid"))
                return GameLengthRule.RegularTime;

            return GameLengthRule.RegularTime;
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Final.ToString();
            return null;
        }
    }
}
