/*
 * Describes one bookmaker to BookmakerBase: its identity, a tracking-placeholder affiliate URL,
 * UTF-8 encoding, Athens time zone and nine supported sports. GetGameLengthRule first looks for
 * explicit regular-time or overtime wording in the lower-cased description. Only when neither
 * appears does it fall back to per-sport defaults, and for ice hockey to the odds type.
 * Interruption rules are fixed per sport.
 */
using System;
using System.Collections.Generic;
using System.Text;

using ValnoLor.Common;
using ValnoLor.Common.Constants;

using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Betoto : BookmakerBase
    {
        #region Static header
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Betoto; }
        }

        public override String AffiliateURL
        {
            get { return "http://adserver.itsfogo.com/click.aspx?zoneid=#{RBTRACKING}#"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        /// <summary>
        /// Same value as the base default.
        /// </summary>
        public override Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }

        public override OlsonTimeZone TimeZone
        {
            // Athens and the Stockholm reference both follow EU summer time, so TZOffsetCET is
            // normally +1 hour.
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/Athens"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>()
                {
                    SportEnum.Tennis,
                    SportEnum.Soccer,
                    SportEnum.Basketball,
                    SportEnum.Handball,
                    SportEnum.IceHockey,
                    SportEnum.Volleyball,
                    SportEnum.TableTennis,
                    SportEnum.FieldHockey,
                    SportEnum.Baseball
                };
            }
        }
        #endregion
        #region Odds related methods

        /// <summary>
        /// A null description throws here, before any sport-specific logic.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, String oddsType, String description)
        {
            String descriptionLock = description.ToLower();

            // "X minutes regular time" beats "X minutes incl. overtime" and "X minutes incl.overtime"
            if (descriptionLock.Contains("regular time"))
            {
                return GameLengthRule.RegularTime;
            }
            else if (descriptionLock.Contains("including overtime") || descriptionLock.Contains("incl. overtime") || descriptionLock.Contains("incl.overtime"))
            {
                return GameLengthRule.OvertimeIncluded;
            }

            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                    return GameLengthRule.RegularTime;
 
                case SportEnum.Basketball:
                case SportEnum.Handball:
                    return GameLengthRule.OvertimeIncluded;
 
                // Ice Hockey-> Overtime is only in some odds types.
                case SportEnum.IceHockey:
                    if (oddsType == OddsType.Threeway) return GameLengthRule.RegularTime;
                    else if (oddsType == OddsType.Win) return GameLengthRule.OvertimeIncluded;
                    else if (oddsType == OddsType.OverUnder) return GameLengthRule.RegularTime;
                    else if (oddsType == OddsType.AsianHandicap) return GameLengthRule.OvertimeIncluded;
                    else if (oddsType == OddsType.DoubleChance) return GameLengthRule.RegularTime;
                    // Any other ice hockey odds type, for example EuropeanHandicap, leaves the
                    // switch and ends at the final Unknown.
                    break;
 
                case SportEnum.Volleyball:
                    return GameLengthRule.OvertimeIncluded;
 
                case SportEnum.TableTennis:
                    return GameLengthRule.OvertimeIncluded;
 
                case SportEnum.FieldHockey:
                    return GameLengthRule.OvertimeIncluded;
 
                // Baseball -> Regular time 9 innings
                case SportEnum.Baseball:
                    return GameLengthRule.RegularTime;

                default:
                    return GameLengthRule.Unknown;
            }
 
            return GameLengthRule.Unknown;
        }

        /// <summary>
        /// Tennis maps to RetirementWin and Baseball to ReturnsOnly7InnnigsPlay whatever the info
        /// says. Every other sport gives null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, String oddsType, String info)
        {
            if (sport == SportEnum.Tennis)
            {
                return TennisRuleEnum.RetirementWin.ToString();
            }
            else if (sport == SportEnum.Baseball)
            {
                return BaseballRuleEnum.ReturnsOnly7InnnigsPlay.ToString();
            }
            return null;
        }
        #endregion
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>{
            new DomainInformation() { Domain = "www.betoto.com" }
        };
    }
}
