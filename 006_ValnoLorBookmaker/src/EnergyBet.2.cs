/*
 * EnergyBet.com
 */

using System;
using System.Collections.Generic;
using System.Text;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    /// <summary>
    /// Bookmaker description with one domain, a London time zone, nine sports and an empty
    /// affiliate URL, so LoginURL in the base also returns an empty string. Commission, rounding
    /// and limiting keep the base defaults. The nested AutosurfData holds sport, category,
    /// tournament and match id, and has no behaviour of its own.
    /// </summary>
    public class EnergyBet : BookmakerBase
    {
        #region Properties

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.EnergyBet; }
        }

        public override string AffiliateURL
        {
            get { return ""; }
        }

        /// <summary>
        /// With a single entry, DefaultDomain and DefaultDomainComplete resolve to it.
        /// </summary>
        readonly List<DomainInformation> _knownDomains
            = new List<DomainInformation>
                  {
                      new DomainInformation {Domain = "www.energybet.com"},
                  };

        public override List<DomainInformation> KnownDomains
        {
            get
            {
                return _knownDomains;
            }
        }

        /// <summary>
        /// Returns the same UTF-8 encoding the base class already returns.
        /// </summary>
        public override Encoding Encoding
        {
            get
            {
                return Encoding.UTF8;
            }
        }

        #endregion Properties

        #region Reflected Methods

        /// <summary>
        /// TZOffsetCET is this zone's offset minus CET's: −1 hour when London is at UTC+0 and CET
        /// at UTC+1.
        /// </summary>
        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London");
            }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                       {
                           SportEnum.Tennis,
                           SportEnum.Soccer,
                           SportEnum.Handball,
                           SportEnum.Basketball,
                           SportEnum.Icehockey,
                           SportEnum.Tabletennis,
                           SportEnum.Fighting,
                           SportEnum.Volleyball,
                           SportEnum.Baseball,
                       };
            }
        }
        /// <summary>
        /// description is never read; only sport and odds type decide.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            switch (sport)
            {
                case SportEnum.Basketball:
                    return GameLengthRule.OvertimeIncluded.ToString();
                // Handball odds that OddsType.HasThreeOutcomes accepts settle on regular time, and
                // all other handball odds include overtime.
                case SportEnum.Handball:
                    if (OddsType.HasThreeOutcomes(oddsType))
                        return GameLengthRule.RegularTime.ToString();
                    return GameLengthRule.OvertimeIncluded.ToString();
                case SportEnum.Baseball:
                    return GameLengthRule.RegularTime.ToString();
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                    return GameLengthRule.RegularTime.ToString();
                // Volleyball counts as OvertimeIncluded for every odds type.
                case SportEnum.Volleyball:
                    return GameLengthRule.OvertimeIncluded.ToString();
                // Ice hockey win odds include overtime, and every other odds type is regular time.
                case SportEnum.Icehockey:
                    if (oddsType == OddsType.Win)
                        return GameLengthRule.OvertimeIncluded.ToString();
                    return GameLengthRule.RegularTime.ToString();
                case SportEnum.Tabletennis:
                    return GameLengthRule.RegularTime.ToString();
                case SportEnum.Fighting:
                    return GameLengthRule.RegularTime.ToString();
                default:
                    return GameLengthRule.Unknown.ToString();
            }
        }

        /// <summary>
        /// Results are fixed: tennis gives MatchSettled, baseball PaidUnlisted, and any other sport
        /// null; oddsType and info are ignored.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.MatchSettled.ToString();
            else if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.PaidUnlisted.ToString();
            return null;
        }

        /// <summary>
        /// Plain data holder with settable properties.
        /// </summary>
        public class AutosurfData
        {
            public string Sport { get; set; }

            public string Category { get; set; }

            public string Tournament { get; set; }

            public int MatchId { get; set; }
        }
        #endregion Reflected Methods
    }
}
