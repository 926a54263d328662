/*
 * Describes one bookmaker to the shared BookmakerBase code: its identity, its one known domain and
 * login page, a fixed CET zone for its times, the sports it covers, and per-sport settlement
 * rules. GetGameLengthRule and GetGameInterruptionRule decide by sport alone, and the odds type
 * and info arguments never change their answer.
 */
using System;
using System.Collections.Generic;
using TZ4Net;
using ValnoLor.Common.Constants;
using ValnoLor.Common;

namespace ValnoLor.Bookmaker
{
    public class AdmiralAt : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.AdmiralAt; } }
        public override string AffiliateURL { get { return "http://valnolor.com/admiralat"; } }
        public override string LoginURL { get { return "https://mobile.admiral.at/en/user/system/login"; } }

        /// <summary>
        /// One readonly list is built per instance and KnownDomains returns that same list each
        /// time, so every caller shares it and a change made through one reference is seen by all.
        /// </summary>
        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
        {
            new DomainInformation() {Domain = "mobile.admiral.at"},
        };
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override TZ4Net.OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromAbbreviation("CET"); } } // No dst


        public override List<SportEnum> SupportedSports
        {
            get
            {
                // A new list is built on every read, so a caller can change its copy without
                // affecting later reads.
                return new List<SportEnum>
                    {
                        SportEnum.Basketball,
                        SportEnum.Volleyball,
                        SportEnum.Baseball,
                        SportEnum.American_Football,
                        SportEnum.IceHockey,
                        SportEnum.Soccer,
                        SportEnum.Tennis,
                        SportEnum.MixedMartialArts,
                        SportEnum.Boxing
                    };
            }
        }
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // info must not be null, because it is lowercased before the switch.
            info = info.ToLowerInvariant();
            switch (sport)
            {
                case SportEnum.American_Football:
                case SportEnum.Basketball:
                    return "OvertimeIncluded";
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.IceHockey:
                case SportEnum.Baseball:
                    return "RegularTime";
            }
            // Volleyball, mixed martial arts and boxing are supported but have no case, so they
            // reach this line along with any other sport.
            return "Unknown";
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            info = info.ToLowerInvariant();
            if (sport == SportEnum.Tennis)
            {
                return TennisRuleEnum.SetsOnly.ToString();
            }
            else if (sport == SportEnum.Baseball)
            {
                return BaseballRuleEnum.FiveInningsFiveRuns.ToString();
            }
            // Null means no interruption rule applies, for example to soccer.
            return null;
        }
    }
}
