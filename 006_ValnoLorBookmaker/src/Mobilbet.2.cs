/*
 * Describes a bookmaker cloned from another, with one domain, London time and eight supported
 * sports. The game-length rule checks explicit phrases in info and then uses defaults for the
 * sport, with ice hockey depending on "nhl". The baseball interruption rule depends on "mlb".
 * CloneOdds copies source odds under this bookmaker's name, except for golf.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TZ4Net;
using ValnoLor.Common.Constants;
using ValnoLor.Common;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.Bookmaker
{
    public class Mobilbet : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Mobilbet; } }
        /// <summary>
        /// CloneOdds turns this source bookmaker's odds into this bookmaker's.
        /// </summary>
        public override BookmakerEnum CloneOf { get { return BookmakerEnum.Kungaboll; } }
        public override string AffiliateURL { get { return "http://valnolor.com/mobilbet"; } }
        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
            {
                new DomainInformation { Domain="www.mobilbet.com" },
            };

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override TZ4Net.OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); } }


        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                    {
                        SportEnum.Tennis,
                        SportEnum.Soccer,
                        SportEnum.American_Football,
                        SportEnum.Basketball,
                        SportEnum.IceHockey,
                        SportEnum.Baseball,
                        SportEnum.MixedMartialArts,
                        SportEnum.Boxing
                    };
            }
        }


        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // These case-sensitive phrase checks override the sport defaults below. info must not
            // be null.
            if (info.Contains("regular time")) return "RegularTime";
            else if (info.Contains("overtime included")) return "OvertimeIncluded";
            switch (sport)
            {

                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Boxing:
                case SportEnum.MixedMartialArts:
                    return "RegularTime";

                // Baseball is grouped with the sports that include overtime. Volleyball has a
                // default here although it is not in SupportedSports.
                case SportEnum.American_Football:
                case SportEnum.Basketball:
                case SportEnum.Baseball:
                case SportEnum.Volleyball:
                    return "OvertimeIncluded";

                case SportEnum.IceHockey:
                    // Unlike the Comeon rule, the odds type is not checked here. Any market for a
                    // game mentioning nhl counts overtime, three-way markets included.
                    if (info.ToLower().Contains("nhl"))
                    {
                        return "OvertimeIncluded";
                    }
                    return "RegularTime";
            }
            return "Unknown";

        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.SetsOnly.ToString();
                case SportEnum.Baseball:
                    // "mlb" in any case selects five innings plus five runs, and all other
                    // baseball uses five innings.
                    if (info.ToLower().Contains("mlb")) return BaseballRuleEnum.FiveInningsFiveRuns.ToString();
                    return BaseballRuleEnum.FiveInnings.ToString();
            }
            return null;
        }

        public override OddsEntityLight CloneOdds(OddsEntityLight odd, MatchEntityLight match)
        {
            // match must not be null. The sport is compared as the enum's name string, and golf
            // returns null instead of a copy.
            if (match.Sport == SportEnum.Golf.ToString()) return null;
            // For every other sport the copy constructor copies the record, and only Bookmaker is
            // changed.
            return new OddsEntityLight(odd) { Bookmaker = NameEnum.ToString() };
        }

    }
}
