/*
 * Configures one bookmaker with a UTF-8 text encoding, a Europe/London time zone, one known
 * domain, an empty affiliate link and nine supported sports. It maps a sport and odds type to
 * settlement rule names. Ice hockey and basketball are the only sports where the odds type changes
 * the game length rule. The nested AutosurfData class is a plain property bag with no behaviour of
 * its own.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ValnoLor.Bookmaker.OddsProvider;
using ValnoLor.Common;
using TZ4Net;
using Newtonsoft.Json;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class EnergyBet : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.EnergyBet; }
        }

        public override string AffiliateURL
        {
            get { return ""; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        /// <summary>
        /// Overrides the encoding from BookmakerBase with UTF-8 for this bookmaker.
        /// </summary>
        public override Encoding Encoding
        {
            get
            {
                return Encoding.UTF8;
            }
        }

        /// <summary>
        /// KnownDomains hands out this same list instance on every read.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
        {
            new DomainInformation() { Domain = "www.energybet.com" }
        };

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get { return new List<SportEnum> { SportEnum.Tennis, SportEnum.Football, SportEnum.IceHockey, SportEnum.Boxing, SportEnum.Basketball, SportEnum.Cricket, SportEnum.MMA, SportEnum.RugbyLeague, SportEnum.Baseball }; }
        }

        /// <summary>
        /// description is never read. Every supported sport has an explicit case, and any other
        /// sport falls to "Unknown".
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            switch (sport)
            {
                case SportEnum.Boxing:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();

                case SportEnum.IceHockey:
                    // If OddsType.HasThreeOutcomes returns true for the odds type, the market is
                    // settled on regular time. Otherwise overtime counts, so the same ice hockey
                    // game can carry two different rules depending on the market.
                    if (OddsType.HasThreeOutcomes(oddsType))
                        return GameLengthRuleEnum.RegularTime.ToString();
                    else
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();

                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();

                case SportEnum.Tennis:
                case SportEnum.Football:
                    return GameLengthRuleEnum.RegularTime.ToString();

                // Rugby league is the only team sport here, apart from ice hockey's
                // non-three-outcome markets and basketball Win, that counts overtime
                // unconditionally.
                case SportEnum.RugbyLeague:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();

                case SportEnum.Basketball:
                    if (oddsType == OddsType.Win)
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    else
                        return GameLengthRuleEnum.RegularTime.ToString();

                case SportEnum.Cricket:
                    return GameLengthRuleEnum.RegularTime.ToString();

                case SportEnum.MMA:
                    return GameLengthRuleEnum.RegularTime.ToString();

                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Tennis maps to "Locked" and baseball to "BaseSixtyNine". Every other sport returns
            // null.
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Locked.ToString();
            else if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.BaseSixtyNine.ToString();
            else
                return null;
        }


        /// <summary>
        /// Holds sport, category and tournament names plus an integer match id. It has no methods
        /// of its own.
        /// </summary>
        public class AutosurfData
        {
            public string Sport { get; set; }
            public string Category { get; set; }
            public string Tournament { get; set; }
            public int MatchId { get; set; }
        }
    }
}
