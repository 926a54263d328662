/*
 * Describes a bookmaker on BookmakerBase with three known domains and login addresses, Manila
 * time, six supported sports, an affiliate deal and the sharp flag. Game length comes first from
 * phrases in the lowercased event name and otherwise from the sport. The interruption rule covers
 * tennis and baseball only.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Dafabet : BookmakerBase
    {
        public override BookmakerEnum NameEnum => BookmakerEnum.DAFABET;
        public override string AffiliateURL => "https://www.valnolor.com/dafabet";

        public override bool AffiliateDeal => true;

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.dafabet.com" , LoginUrl= "www.dafabet.com"},
            new DomainInformation { Domain = "m.dafabet.com" , LoginUrl = "https://m.dafabet.com/en/sports/login" },
            new DomainInformation { Domain = "www.dafa99.com" , LoginUrl = "www.dafa99.com"},
        };

        public override List<DomainInformation> KnownDomains => _knownDomains;

        public override OlsonTimeZone TimeZone => OlsonTimeZone.GetInstanceFromOlsonName("Asia/Manila");

        public override List<SportEnum> SupportedSports => new List<SportEnum>
        {
            SportEnum.American_Football,
            SportEnum.Baseball,
            SportEnum.Basketball,
            SportEnum.Ice_Hockey,
            SportEnum.Soccer,
            SportEnum.Tennis,
        };

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
        {
            // Lowercasing once lets both phrase checks below match any casing. eventName must not
            // be null.
            eventName = eventName.ToLower();
            // This is checked before the overtime phrase, so a name containing both phrases gives
            // RegularTime. Either phrase overrides the sport default: "Hockey (regular time only)"
            // returns RegularTime, although ice hockey otherwise includes overtime.
            if (eventName.Contains("regular time only")) return GameLength.RegularTime;
            if (eventName.Contains("including ot and penalty shootouts")) return GameLength.OvertimeIncluded;

            switch (sport)
            {
                case SportEnum.American_Football:
                    return GameLength.OvertimeIncluded;
                case SportEnum.Baseball:
                    return GameLength.RegularTime;
                case SportEnum.Basketball:
                    return GameLength.OvertimeIncluded;
                case SportEnum.Ice_Hockey:
                    return GameLength.OvertimeIncluded;
                case SportEnum.Soccer:
                    return GameLength.RegularTime;
                case SportEnum.Tennis:
                    return GameLength.RegularTime;
                default:
                    return GameLength.Unknown;
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Tennis settles on Completion and baseball on Innings_9, returned as enum member
            // names; any other sport gets null.
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Completion.ToString();
            if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.Innings_9.ToString();
            return null;
        }

        public override bool IsSharp => true;
    }
}
