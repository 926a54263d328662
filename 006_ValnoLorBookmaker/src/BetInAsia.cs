/*
 * Bookmaker settings for a UTC-based book: identity, one known domain, supported sports and rule
 * methods that turn a market text into rule names. GetGameLengthRule gives Unknown for every
 * input, so only the baseball interruption rule depends on its arguments.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class BetInAsia : BookmakerBase
    {
        #region Implementation of IBookmakerEntity

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.BetInAsia; } }

        public override string AffiliateURL { get { return "https://www.valnolor.com/betinasia"; } }

        public override bool AffiliateDeal { get { return true; } }

        readonly List<DomainInformation> _knownDomains = new List<DomainInformation> {new DomainInformation {Domain = "black.betinasia.com"} };

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override string Cookies { get { return "lang=GB;"; } }

        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); } }

        public override List<SportEnum> SupportedSports
        {
            // Built anew on each read, so a caller may change the returned list without affecting
            // later reads.
            get { return new List<SportEnum> { SportEnum.Football, SportEnum.Baseball, SportEnum.Hockey, SportEnum.Basketball, SportEnum.MMA, SportEnum.Soccer, SportEnum.Tennis, SportEnum.Boxing }; }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            return GameLengthEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // info containing both "(" and ")" maps to Five, otherwise to Nine. Every other sport,
            // Tennis included, gets null.
            if (sport == SportEnum.Baseball)
            {
                if (info.Contains("(") && info.Contains(")"))
                    return BaseballRuleEnum.Five.ToString();

                return BaseballRuleEnum.Nine.ToString();
            }
            return null;
        }

        public override bool IsSharp { get { return true; } }
        #endregion
    }
}
