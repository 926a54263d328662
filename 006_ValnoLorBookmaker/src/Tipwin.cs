/*
 * Describes a bookmaker reachable on two domains, on UTC with a language cookie, supporting five
 * sports. It supplies no settlement detail: game length is Unknown for every sport and market, and
 * the interruption rule is null throughout.
 */
using System;
using System.Collections.Generic;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class Tipwin : BookmakerBase
    {
        /// <summary>
        /// Both hosts map to this one bookmaker; the list is built once per instance and returned
        /// as is by KnownDomains.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() {
            new DomainInformation() { Domain = "www.tipwin.com"},
            new DomainInformation() { Domain = "www.tipwin.dk"}
        };

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Tipwin; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/tipwin"; } }
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override string Cookies { get { return "lang=GB;"; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); } }
        public override List<SportEnum> SupportedSports { get { return new List<SportEnum>() { SportEnum.IceHockey, SportEnum.Basketball, SportEnum.AmericanFootball, SportEnum.Soccer, SportEnum.Tennis }; } }
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            return GameLengthRuleEnum.Unknown.ToString();
        }
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info) { return null; }
    }
}
