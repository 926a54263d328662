/*
 * Describes one soccer-only bookmaker to BookmakerBase: its enum identity, one known domain, no
 * cookies and a CET time zone. GetGameLengthRule settles soccer on regular time. For other major
 * sports it pauses an attached debugger, logs an error and answers Unknown.
 * GetGameInterruptionRule always answers null, flagging tennis and baseball the same way.
 */
using System.Collections.Generic;
using System.Diagnostics;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Marjosports : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Marjosports; }
        }

        public override string AffiliateURL
        {
            // The affiliate link is the base class's complete default domain.
            get { return DefaultDomainComplete; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override string Cookies
        {
            get { return string.Empty; }
        }

        public override OlsonTimeZone TimeZone
        {
            get
            {
                // Resolved from the CET abbreviation rather than an Olson name, and looked up
                // again on every read.
                return OlsonTimeZone.GetInstanceFromAbbreviation("CET");
            }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // A fresh one-element list on each call.
                return new List<SportEnum>  {
                        SportEnum.Soccer,
                        };
            }
        }

        /// <summary>
        /// The same list instance is returned by KnownDomains every time.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation> {
            new DomainInformation() { Domain = "www.marjosports.com" }};

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            switch (sport)
            {
                // For example, sport Soccer returns the string "RegularTime".
                case SportEnum.Soccer:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Tennis:
                case SportEnum.Basketball:
                case SportEnum.IceHockey:
                case SportEnum.AmericanFootball:
                case SportEnum.Handball:
                case SportEnum.MMA:
                case SportEnum.Boxing:
                case SportEnum.Baseball:
                    // This sport has no confirmed rule: under a debugger execution stops here,
                    // otherwise an error-level entry is logged before Unknown is returned.
                    if (Debugger.IsAttached)
                        Debugger.Break();
                    LogEngine.Log($"Check gamelength rule for {sport}", LogLevel.Errors);
                    return GameLengthRuleEnum.Unknown.ToString();
                // Any sport not listed gives Unknown without logging.
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // The check only adds a debugger stop and a log entry; the result is null for every
            // sport.
            if (sport == SportEnum.Tennis || sport == SportEnum.Baseball)
            {
                if (Debugger.IsAttached)
                    Debugger.Break();
                LogEngine.Log($"Check interruption rule for {sport}", LogLevel.Errors);
            }

            return null;
        }

    }
}
