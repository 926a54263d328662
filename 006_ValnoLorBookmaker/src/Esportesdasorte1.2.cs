/*
 * Describes one bookmaker to BookmakerBase: a single domain that also forms its affiliate URL, a
 * Brazil/East time zone, and soccer as the only supported sport. The rule lookups still handle
 * other sports. Most of them yield Unknown, and several log a Trace message asking for a check,
 * breaking into an attached debugger first. Commission, rounding and limiting keep the base
 * defaults.
 */
using System.Collections.Generic;
using System.Diagnostics;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Esportesdasorte1 : BookmakerBase
    {
        #region array
        readonly List<DomainInformation> _knownDomains
        = new List<DomainInformation>
                  {
                      new DomainInformation { Domain = "esportesdasorte1.com" },
                  };

        public Esportesdasorte1()
        {
        }

        #endregion array

        #region Properties

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Esportesdasorte1; }
        }

        public override string AffiliateURL
        {
            get { return DefaultDomainComplete; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get
            {
                return _knownDomains;
            }
        }

        /// <summary>
        /// The same empty string the base class returns.
        /// </summary>
        public override string Cookies { get { return string.Empty; } }

        #endregion Properties

        #region Reflected Methods

        /// <summary>
        /// TZOffsetCET subtracts CET's offset from this zone's, so UTC−3 against UTC+1 gives −4
        /// hours.
        /// </summary>
        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromOlsonName("Brazil/East");
            }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                       {
                           SportEnum.Soccer,
                       };
            }
        }
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                    return GameLengthRule.RegularTime.ToString();
                // Ice hockey odds that OddsType.HasThreeOutcomes accepts are regular time, and
                // anything else is Unknown.
                case SportEnum.Icehockey:
                    if (OddsType.HasThreeOutcomes(oddsType))
                        return GameLengthRule.RegularTime.ToString();
                    return GameLengthRule.Unknown.ToString();
                case SportEnum.Handball:
                case SportEnum.Basketball:
                case SportEnum.Tabletennis:
                case SportEnum.Fighting:
                case SportEnum.Volleyball:
                case SportEnum.Baseball:
                    // Debugger.Break runs only when a debugger is attached, so in normal runs
                    // these sports just log at Trace level and return Unknown.
                    if (Debugger.IsAttached) Debugger.Break();
                    LogEngine.Log($"Check gamelength rule for {sport}", LogLevel.Trace);
                    return GameLengthRule.Unknown.ToString();
                default:
                    return GameLengthRule.Unknown.ToString();
            }
        }

        /// <summary>
        /// Tennis and baseball both return TennisRuleEnum.MatchSettled after a Trace log, and other
        /// sports return null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis || sport == SportEnum.Baseball)
            {
                LogEngine.Log($"Check interruption rule for {sport}", LogLevel.Trace);
                return TennisRuleEnum.MatchSettled.ToString();
            }
            return null;
        }
        #endregion Reflected Methods
    }
}
