/*
 * Describes a sharp bookmaker on Manila time whose known domain carries extra data through a
 * subclass of DomainInformation. Game length is decided first from phrases in the lowercased event
 * name, then from a per-sport default. Interruption rules depend on sport only.
 */
using System.Collections.Generic;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class _12Bet : BookmakerBase
    {
        /// <summary>
        /// Adds a Euro flag to the common domain record. KnownDomains is typed as the base list, so
        /// a caller must cast an entry to this type to read the flag.
        /// </summary>
        [System.Serializable]
        public class DomainInformation12Bet : ValnoLor.Common.DomainInformation
        {
            public bool Euro { get; set; }
        }

        /// <summary>
        /// The single entry sets a login page and Euro false alongside the host.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() {
            new DomainInformation12Bet() { Domain = "www.12bet.com", LoginUrl = "http://www.12bet.com/index.aspx?lang=en&act=sports&type=4", Euro = false }
        };
        public override string DisplayName { get { return "12Bet"; } }
        public override BookmakerEnum NameEnum { get { return BookmakerEnum._12Bet; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/12bet"; } }
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromOlsonName("Asia/Manila"); } }
        public override List<SportEnum> SupportedSports { get { return new List<SportEnum>() { SportEnum.IceHockey, SportEnum.Baseball, SportEnum.Basketball, SportEnum.AmericanFootball, SportEnum.Soccer, SportEnum.Tennis }; } }
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
        {
            // eventName must not be null because it is lowercased before any check. The phrase
            // checks run before the sport switch, so 'Regular Time Only' overrides even an
            // overtime sport default. When both phrases are present, the regular-time one is
            // tested first and decides.
            eventName = eventName.ToLower();
            if (eventName.Contains("regular time only")) return GameLengthRuleEnum.RegularTime.ToString();
            if (eventName.Contains("including ot and penalty shootouts")) return GameLengthRuleEnum.OvertimeIncluded.ToString();
            switch (sport)
            {
                case SportEnum.IceHockey:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Basketball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.AmericanFootball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Soccer:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Tennis:
                    return GameLengthRuleEnum.RegularTime.ToString();
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }            
        }
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Tennis retirement counts the retired player as the winner, baseball bets void on any
            // reason, and other sports return null.
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.CountRetiredPlayerAsWinner.ToString();
            if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.VoidBetOnAnyReason.ToString();
            return null;
        }
        public override bool IsSharp { get { return true; } }
    }
}
