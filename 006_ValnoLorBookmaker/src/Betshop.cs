/*
 * Gives a bookmaker its identity, affiliate URL, an empty cookie string, a London time zone and
 * eight supported sports. GetGameLengthRule checks two literal phrases in the info text before
 * falling back to sport and odds type. GetGameInterruptionRule maps only tennis and baseball.
 */
using System;
using System.Collections.Generic;

using ValnoLor.Common;
using ValnoLor.Common.Constants;

using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Betshop : BookmakerBase
    {
        #region Static header
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Betshop; }
        }

        public override String AffiliateURL
        {
            get { return "https://www.valnolor.com/betshop"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override string Cookies
        {
            get { return ""; }
        }

        public override OlsonTimeZone TimeZone
        {
            // London is one hour behind the Stockholm reference in both winter and summer, so
            // TZOffsetCET is -1 hour.
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>()
                {
                    SportEnum.Handball, SportEnum.Tennis, SportEnum.Soccer, SportEnum.Basketball, SportEnum.Baseball, SportEnum.Volleyball, SportEnum.IceHockey, SportEnum.TableTennis,
                };
            }
        }
        #endregion

        #region Odds related methods

        /// <summary>
        /// The phrases are matched case-sensitively and in lower case, with "regular time" tested
        /// first. A null info throws here.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            if (info.Contains("regular time"))
            {
                return GameLengthRule.RegularTime;
            }
            else if (info.Contains("overtime included"))
            {
                return GameLengthRule.OvertimeIncluded;
            }
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Volleyball:
                    return GameLengthRule.RegularTime;
                // Basketball markets with three outcomes (which may settle as a draw) are
                // RegularTime, and all other basketball markets are OvertimeIncluded.
                case SportEnum.Basketball:
                    if (OddsType.HasThreeOutcomes(oddsType))
                        return GameLengthRule.RegularTime;
                    else
                        return GameLengthRule.OvertimeIncluded;
                // Handball and Baseball default to OvertimeIncluded.
                case SportEnum.Handball:
                case SportEnum.Baseball:
                    return GameLengthRule.OvertimeIncluded;
            }
            // IceHockey and TableTennis are supported but have no case, so they end here as
            // Unknown unless the info phrases matched.
            return GameLengthRule.Unknown;
        }

        /// <summary>
        /// Returns an enum member name, or null for every sport other than tennis and baseball.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.RetirementWin.ToString();
                case SportEnum.Baseball:
                    return BaseballRuleEnum.ReturnsOnly7InnnigsPlay.ToString();
            }
            return null;
        }

        #endregion

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>{
            new DomainInformation() { Domain = "www.betshop.com" }
        };
    }
}
