/*
 * Gives the framework this bookmaker's fixed settings and its settlement rules through
 * BookmakerBase overrides. The time zone is built from the Olson name "CET", not from an
 * abbreviation. GetGameLengthRule decides by sport and by the exact info code, which is matched
 * with EqualsAny against fixed code lists. GetGameInterruptionRule returns rule names for tennis
 * and baseball/softball only.
 */
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;
using System;
using System.Collections.Generic;
using ValnoLor.Logging;
using System.Timers;
using Newtonsoft.Json;
using ValnoLor.Bookmaker;
using ValnoLor.LightWeightModel;

namespace ValnoLor.Bookmaker
{
    public class Mybet : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Mybet; }
        }

        public override string DisplayName
        {
            get { return "Mybet"; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/mybet"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromOlsonName("CET");
            }
        }

        /// <summary>
        /// A new list is built on each read, so callers cannot change the set seen by later
        /// callers.
        /// </summary>
        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum> {SportEnum.BaseballSoftball, SportEnum.Basketball, SportEnum.Hockey, SportEnum.Soccer, SportEnum.Tennis};
            }
        }

        /// <summary>
        /// Each sport has a default that a short list of info codes reverses. For baseball, the
        /// listed codes give OvertimeIncluded and all others give RegularTime. For basketball and
        /// hockey, the listed codes give RegularTime and all others give OvertimeIncluded. For
        /// soccer, the listed codes give Half1. For example, basketball with info "BA3W" gives
        /// RegularTime, and any code not in the list gives OvertimeIncluded. info is not lowercased
        /// here, unlike the other bookmakers.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.AmericanFootball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.BaseballSoftball:
                    if (info.EqualsAny("BBTS", "BBPS"))
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    else
                        return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Basketball:
                    if (info.EqualsAny("BA3W", "BAEH"))
                        return GameLengthRuleEnum.RegularTime.ToString();
                    else
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Hockey:
                    if (info.EqualsAny("IHDN", "IHDC", "IHMR", "IHTG", "IHTS"))
                        return GameLengthRuleEnum.RegularTime.ToString();
                    else
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Soccer:
                    if (info.EqualsAny("H1RS", "1DNOB", "1DBLC", "OUH1"))
                        return GameLengthRuleEnum.Half1.ToString();
                    else
                        return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Tennis:
                    return GameLengthRuleEnum.RegularTime.ToString();
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        /// <summary>
        /// There is no default case, so every sport other than the two handled leaves the switch
        /// and reaches the null return.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.COMPLETED_MATCHES.ToString();
                case SportEnum.BaseballSoftball:
                    return BaseballRuleEnum.DO_NOT_RESKIN.ToString();
            }
            return null;
        }

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.mybet.com"}
        };
    }
}
