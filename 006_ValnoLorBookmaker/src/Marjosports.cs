/*
 * Configures a football-only bookmaker with a CET time zone taken from the abbreviation, an empty
 * cookie string and an affiliate link from DefaultDomainComplete. Football settles on regular
 * time. Every other named sport breaks into an attached debugger, writes an audit log entry and
 * returns "Unknown". The interruption rule is always null, and tennis and baseball also take the
 * debugger-and-log path.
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
    public class Marjosports : BookmakerBase
    {
        /// <summary>
        /// A single list that KnownDomains returns unchanged on every read.
        /// </summary>
        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
        {
            new DomainInformation() { Domain = "www.marjosports.com"}
        };

        public override BookmakerEnum NameEnum
        {
            get
            {
                return BookmakerEnum.Marjosports;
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
                return OlsonTimeZone.GetInstanceFromAbbreviation("CET");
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

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // description and oddsType are not read, so only the sport decides the result.
            switch (sport)
            {
                case SportEnum.Football:
                    return GameLengthRuleEnum.RegularTime.ToString();

                case SportEnum.Basketball:
                case SportEnum.Boxing:
                case SportEnum.Cricket:
                case SportEnum.IceHockey:
                case SportEnum.MMA:
                case SportEnum.Tennis:
                case SportEnum.Baseball:
                case SportEnum.RugbyLeague:
                    // Without an attached debugger this line does nothing, and execution continues
                    // to the audit log.
                    if (Debugger.IsAttached)
                        Debugger.Break();

                    LogEngine.Log(string.Format("Check gamelength rule for {0}", sport), LogLevel.Audit);

                    return GameLengthRuleEnum.Unknown.ToString();

                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // The result is null for every sport. The branch only adds the debugger break and
            // audit entry for tennis and baseball.
            if (sport == SportEnum.Tennis || sport == SportEnum.Baseball)
            {
                if (Debugger.IsAttached)
                    Debugger.Break();

                LogEngine.Log(string.Format("Check interruption rule for {0}", sport), LogLevel.Audit);
            }

            return null;
        }
    }
}
