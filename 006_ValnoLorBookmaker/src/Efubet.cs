/*
 * Configures one bookmaker for the shared BookmakerBase pipeline: one known domain, a time zone,
 * six supported sports, and two rule lookups. Each lookup maps a sport and odds type to a rule
 * name. Both return enum names as strings rather than enum values. The interruption lookup returns
 * null for sports it has no rule for.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class Efubet : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.efubet.com" },
        };

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Efubet; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/efubet"; } }
        public override List<DomainInformation> KnownDomains { get { return this._knownDomains; } }
        /// <summary>
        /// The zone lookup runs again on every read of this property.
        /// </summary>
        public override TZ4Net.OlsonTimeZone TimeZone { get { return TZ4Net.OlsonTimeZone.GetInstanceFromOlsonName("Asia/Yerevan"); } }
        public override List<SportEnum> SupportedSports { get { return new List<SportEnum> { SportEnum.Tennis, SportEnum.Football, SportEnum.Basketball, SportEnum.MMA, SportEnum.Hockey, SportEnum.Baseball }; } }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
        {
            switch (sport)
            {
                case SportEnum.Football:
                case SportEnum.Tennis: 
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Basketball:
                case SportEnum.MMA:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Hockey: 
                    // Hockey splits by market: a Threeway odds type settles on regular time, and
                    // any other value, null included, falls through to overtime included.
                    if (oddsType == OddsType.Threeway)
                        return GameLengthRuleEnum.RegularTime.ToString();
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                // Any sport outside the listed cases, such as Rugby, yields the Unknown name.
                default: return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis) return TennisRuleEnum.Continue.ToString();
            else if (sport == SportEnum.Baseball) return BaseballRuleEnum.RunOfTheGame.ToString();
            else return null;
        }
    }
}
