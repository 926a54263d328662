/*
 * Describes a bookmaker with one domain and a London time zone that takes its supported sports
 * from SportUtil.GetValuesForServer and defines only a tennis interruption rule; it overrides no
 * URL handling.
 */
using System;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using System.Collections.Generic;
using System.Linq;

namespace ValnoLor.Bookmaker
{
    public class TonyBet : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.TonyBet; } }

        public override string AffiliateURL { get { return "https://www.valnolor.com/" + NameEnum.ToString().ToLower();  } }

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation { Domain = "www.tonybet.com/" },
            };
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override TZ4Net.OlsonTimeZone TimeZone
        {
            get { return TZ4Net.OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // Builds a fresh list from SportUtil.GetValuesForServer on each read.
                return SportUtil.GetValuesForServer().ToList();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Tennis is the only sport given an interruption rule.
            switch(sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.ContinueNextDay.ToString();
            }

            // Every other sport, baseball included, returns null, meaning no interruption rule.
            return null;
        }
    }
}
