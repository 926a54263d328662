/*
 * Describes one bookmaker with two known domains, a London time zone and its own game rules.
 * GetGameLengthRule first honours explicit "regular time" or "overtime included" wording in info,
 * matched case-sensitively, and then falls back to a default per sport. GetGameInterruptionRule
 * picks a Tennis rule, and for Baseball chooses between two rules by looking for "mlb" in info.
 * info must not be null in either method.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Realdealbet : BookmakerBase
    {
        #region Private properties

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.realdealbet.com"},
            new DomainInformation {Domain = "www.realdealbet.co.uk"}
        };
        #endregion

        #region Public properties

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Realdealbet; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/realdealbet"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>() {
                    SportEnum.Tennis,
                    SportEnum.Soccer,
                    SportEnum.Hockey,
                    SportEnum.Football,
                    SportEnum.Basketball,
                    SportEnum.Baseball,
                    SportEnum.Volleyball,
                    SportEnum.Handball
                };
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The phrase checks run before the sport switch, so "regular time" in info gives
        /// RegularTime even for Football or Hockey.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // If it specifies, then use the specified odds!
            if (info.Contains("regular time")) return "RegularTime";
            else if (info.Contains("overtime included")) return "OvertimeIncluded";

            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Volleyball:
                case SportEnum.Handball:
                    return "RegularTime";
                case SportEnum.Baseball:
                case SportEnum.Football:
                case SportEnum.Hockey:
                case SportEnum.Boxing:
                    return "OvertimeIncluded";
                case SportEnum.Basketball:
                    // Only here is info lowercased, so "NHL" or "nhl" anywhere in the text gives
                    // OvertimeIncluded; all other Basketball odds are regular time.
                    if (info.ToLower().Contains("nhl"))
                        return "OvertimeIncluded";

                    return "RegularTime";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Sports other than Tennis and Baseball fall out of the switch to the final null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.CancelLiveBetsCarryOverSet.ToString();
                case SportEnum.Baseball:
                    // Example: info "MLB - Yankees" lowercases to contain "mlb" and gives
                    // NoRecalculation; any other Baseball info gives
                    // NoRecalculationOrEarlyStarting.
                    if (info.ToLower().Contains("mlb"))
                        return BaseballRuleEnum.NoRecalculation.ToString();

                    return BaseballRuleEnum.NoRecalculationOrEarlyStarting.ToString();
            }

            return null;
        }
        #endregion
    }
}
