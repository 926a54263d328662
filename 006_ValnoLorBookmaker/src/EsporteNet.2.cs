/*
 * Describes one bookmaker to the shared BookmakerBase machinery: its enum identity, a single known
 * domain, an empty cookie string, the Brazil/East time zone, and soccer and basketball as its
 * sports. The two rule methods turn a sport into a rule name. Sports with no settled rule pause an
 * attached debugger and write an error-level log entry, so the missing rule shows up at run time.
 * The nested AutoSurfData is a small JSON payload holding a match id and an odds id.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class EsporteNet : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.EsporteNet; }
        }

        public override string AffiliateURL
        {
            // Reuses the base class's complete default domain, so no separate affiliate link is
            // stored.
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
                // The zone is looked up again on every read; nothing is cached here.
                return OlsonTimeZone.GetInstanceFromOlsonName("Brazil/East");
            }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // A new list is built on each call, so a caller that changes it does not affect
                // later reads.
                return new List<SportEnum>  {
                        SportEnum.Soccer, SportEnum.Basketball,
                        };
            }
        }

        /// <summary>
        /// Backs KnownDomains, which returns this same instance every time, so changes made through
        /// the property last for this object.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation> {
            new DomainInformation() { Domain = "esportenet.net" }};

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            switch (sport)
            {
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
                    // This sport has no confirmed rule. Under a debugger execution stops here;
                    // otherwise an error is logged and Unknown is returned.
                    if (Debugger.IsAttached)
                        Debugger.Break();
                    LogEngine.Log($"Check gamelength rule for {sport}", LogLevel.Errors);
                    return GameLengthRuleEnum.Unknown.ToString();
                // Sports not listed, such as Cricket, also give Unknown, but nothing is logged.
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Only tennis and baseball are flagged. Every sport returns null, meaning no
            // interruption rule is known.
            if (sport == SportEnum.Tennis || sport == SportEnum.Baseball)
            {
                if (Debugger.IsAttached)
                    Debugger.Break();
                LogEngine.Log($"Check interruption rule for {sport}", LogLevel.Errors);
            }

            return null;
        }

        public class AutoSurfData
        {
            public string MatchId { get; set; }
            public string OddsId { get; set; }

            /// <summary>
            /// Stores oddsId on this instance before serializing, so the object keeps that id
            /// afterwards. The output is JSON with MatchId and OddsId.
            /// </summary>
            public string ToString(string oddsId)
            {
                OddsId = oddsId;
                return JsonConvert.SerializeObject(this);
            }
        }

    }
}
