/*
 * Configures a football-only bookmaker with an empty cookie string, a Brazil/East time zone and an
 * affiliate link taken from DefaultDomainComplete. Its game length rule gives concrete answers
 * only for tennis, football and basketball three-outcome markets. Other named sports break into an
 * attached debugger, log an audit entry and return "Unknown". Its interruption rule logs for
 * tennis and baseball but never breaks into the debugger.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Bookmaker.OddsProvider;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using System.Diagnostics;

namespace ValnoLor.Bookmaker
{
    public class Esportesdasorte1 : BookmakerBase
    {
        /// <summary>
        /// KnownDomains returns this same instance rather than a copy.
        /// </summary>
        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
        {
            new DomainInformation() { Domain = "esportesdasorte1.com"}
        };

        public override BookmakerEnum NameEnum
        {
            get
            {
                return BookmakerEnum.Esportesdasorte1;
            }
        }

        public override string AffiliateURL
        {
            get
            {
                return this.DefaultDomainComplete;
            }
        }

        public override List<DomainInformation> KnownDomains
        {
            get
            {
                return this._knownDomains;
            }
        }

        public override string Cookies
        {
            get
            {
                return string.Empty;
            }
        }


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
                return new List<SportEnum>()
                {
                    SportEnum.Football,
                };
            }
        }

        /// <summary>
        /// description is never read, so the rule depends only on the sport and odds type.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Football:
                    return GameLengthRuleEnum.RegularTime.ToString();

                case SportEnum.Basketball:
                    // Basketball is only resolved when OddsType.HasThreeOutcomes is true, giving
                    // regular time. Any other basketball odds type returns "Unknown" without
                    // logging, unlike the sports in the next group.
                    if (OddsType.HasThreeOutcomes(oddsType))
                        return GameLengthRuleEnum.RegularTime.ToString();
                    else
                        return GameLengthRuleEnum.Unknown.ToString();

                case SportEnum.Boxing:
                case SportEnum.Cricket:
                case SportEnum.IceHockey:
                case SportEnum.MMA:
                case SportEnum.Baseball:
                case SportEnum.RugbyLeague:
                    if (Debugger.IsAttached)
                        Debugger.Break();

                    LogEngine.Log(string.Format("Check gamelength rule for {0}", sport), LogLevel.Audit);

                    return GameLengthRuleEnum.Unknown.ToString();

                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        /// <summary>
        /// Both tennis and baseball write an audit entry and return the name of
        /// TennisRuleEnum.Locked, which is "Locked". All other sports return null without logging.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis || sport == SportEnum.Baseball)
            {
                LogEngine.Log(string.Format("Check interruption rule for {0}", sport), LogLevel.Audit);
                return TennisRuleEnum.Locked.ToString();
            }
            else
                return null;
        }
    }
}
