/*
 * Describes a bookmaker that CloneOf marks as a clone of another, with one domain, London time and
 * eight supported sports. The game-length rule first obeys wording in info and then uses a default
 * for the sport. Ice hockey and baseball also search the info text for a league name. CloneOdds
 * copies an odds record from the source bookmaker and relabels it with this bookmaker's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.Bookmaker
{
    public class Comeon : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Comeon; } }
        /// <summary>
        /// CloneOf names the bookmaker whose odds CloneOdds turns into this bookmaker's.
        /// </summary>
        public override BookmakerEnum CloneOf { get { return BookmakerEnum.Kungaboll; } }
        public override string AffiliateURL { get { return "http://valnolor.com/comeon"; } }
        

        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
            {
                new DomainInformation { Domain="www.comeon.com" },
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
            // These case-sensitive phrase checks come first and override the sport defaults below.
            // info must not be null.
            if (info.Contains("regular time")) return "RegularTime";
            else if (info.Contains("overtime included")) return "OvertimeIncluded";
            switch (sport)
            {

                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Boxing:
                case SportEnum.MixedMartialArts:
                    return "RegularTime";

                // Volleyball has a case here although it is not in SupportedSports.
                case SportEnum.American_Football:
                case SportEnum.Basketball:
                case SportEnum.Baseball:
                case SportEnum.Volleyball:
                    return "OvertimeIncluded";

                case SportEnum.IceHockey:
                    // Only two-outcome NHL markets include overtime, and OddsType.HasThreeOutcomes
                    // decides which markets are three-way. An NHL three-outcome market, or any
                    // game not mentioning nhl, gives RegularTime.
                    if (info.ToLower().Contains("nhl"))
                    {
                        if (!OddsType.HasThreeOutcomes(oddsType)) return "OvertimeIncluded";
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
                    // Info that mentions "mlb" in any case selects five innings plus five runs,
                    // and all other baseball uses five innings.
                    if (info.ToLower().Contains("mlb")) return BaseballRuleEnum.FiveInningsFiveRuns.ToString();
                    return BaseballRuleEnum.FiveInnings.ToString();
            }
            return null;
        }



        /// <summary>
        /// Copies the source record through OddsEntityLight's copy constructor and changes only
        /// Bookmaker. Every other field is whatever the copy constructor carries over.
        /// </summary>
        public override OddsEntityLight CloneOdds(OddsEntityLight odd, MatchEntityLight match)
        {
            return new OddsEntityLight(odd) { Bookmaker = NameEnum.ToString() };
        }

    }
}
