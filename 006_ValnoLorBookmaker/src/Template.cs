/*
 * Defines a minimal bookmaker with one domain, a language cookie and London time, and no supported
 * sports. Its rules are fixed: soccer is regular time and every other sport is Unknown. There is
 * no interruption rule, and only tennis gets a count rule (Unknown); other sports get null.
 */
using System.Collections.Generic;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class Template : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() {
            new DomainInformation() { Domain = "www.google.com"}
        };

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Template; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/bookmakername"; } }
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override string Cookies { get { return "lang=GB;"; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); } }
        /// <summary>
        /// Returns a new empty list on each read, so no sport is declared supported.
        /// </summary>
        public override List<SportEnum> SupportedSports { get { return new List<SportEnum>(); } }
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            if (sport == SportEnum.Soccer) return GameLengthRuleEnum.RegularTime.ToString();
            return GameLengthRuleEnum.Unknown.ToString();
        }
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info) { return null; }
        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            if (sport != SportEnum.Tennis) { return null; }
            return HandicapRuleEnum.Unknown.ToString();
        }
    }
}
