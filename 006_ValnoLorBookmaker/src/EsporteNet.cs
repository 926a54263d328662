/*
 * Configures a bookmaker with two supported sports, football and ice hockey, an empty cookie
 * string, a Brazil/East time zone, and an affiliate link taken from the base class's
 * DefaultDomainComplete. Only football has a concrete game length rule. Every other named sport
 * takes a "check" path: it pauses an attached debugger, writes an audit log entry, then returns
 * "Unknown". The nested AutoSurfData serializes a match id and odds id to JSON.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ValnoLor.Bookmaker.OddsProvider;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using System.Diagnostics;

namespace ValnoLor.Bookmaker
{
    public class EsporteNet : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get
            {
                return BookmakerEnum.EsporteNet;
            }
        }

        public override string AffiliateURL
        {
            get
            {
                // The affiliate link is the complete default domain computed by BookmakerBase
                // rather than a fixed string.
                return this.DefaultDomainComplete;
            }
        }

        /// <summary>
        /// This single list is shared by every KnownDomains read.
        /// </summary>
        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
        {
            new DomainInformation() { Domain = "esportenet.net"}
        };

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
                    SportEnum.IceHockey,
                };
            }
        }

        /// <summary>
        /// description is never read, so the rule depends only on the sport.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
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
                    // Ice hockey is a supported sport, yet it also lands here. Debugger.Break only
                    // fires when a debugger is attached, so an unattended run goes straight to the
                    // audit log and returns "Unknown".
                    if (Debugger.IsAttached)
                        Debugger.Break();

                    LogEngine.Log(string.Format("Check gamelength rule for {0}", sport), LogLevel.Audit);

                    return GameLengthRuleEnum.Unknown.ToString();

                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        /// <summary>
        /// This always returns null. For tennis and baseball it first breaks into an attached
        /// debugger and writes an audit log entry.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis || sport == SportEnum.Baseball)
            {
                if (Debugger.IsAttached)
                    Debugger.Break();

                LogEngine.Log(string.Format("Check interruption rule for {0}", sport), LogLevel.Audit);
            }

            return null;
        }

        public class AutoSurfData
        {
            public string MatchId { get; set; }
            public string OddsId { get; set; }

            /// <summary>
            /// This is an overload, not an override of object.ToString. It stores the given odds id
            /// on the instance before serializing, so the object keeps that id afterwards and the
            /// JSON carries both MatchId and the new OddsId.
            /// </summary>
            public string ToString(string oddsId)
            {
                this.OddsId = oddsId;
                return JsonConvert.SerializeObject(this);
            }
        }
    }
}
