/*
 * Describes a bookmaker with an affiliate deal, a London time zone and three domains, two of which
 * need path rewriting and support auto-surfing only up to the odds-finding step. It also maps
 * tennis and baseball to fixed interruption rules.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;


namespace ValnoLor.Bookmaker
{
    public class _888SportUS : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum._888SportUS; }
        }

        public override string DisplayName
        {
            get { return "888sportUS"; }
        }

        public override bool AffiliateDeal { get { return true; } }

        public override string AffiliateURL { get { return "https://www.valnolor.com/888sport"; } }
        
        public override TZ4Net.OlsonTimeZone TimeZone
        {
            get { return TZ4Net.OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }
        
        /// <summary>
        /// On the two alternate domains, PathOperations replaces the '/bet/' segment with a
        /// different one, and SupportedToStep stops auto-surfing at FindOdds; the first domain sets
        /// neither.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation() { Domain = "www.888sport.com" },
                new DomainInformation() { PathOperations = new PathOperations().AddStraightReplacement("/bet/", "/scommesse-sportive/"), SupportedToStep = AutoSurfType.FindOdds, Domain = "www.888sport.it" },
                new DomainInformation() { PathOperations = new PathOperations().AddStraightReplacement("/bet/", "/apuestas-online/"),  SupportedToStep = AutoSurfType.FindOdds, Domain = "www.888sport.es" },
            };

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Tennis and baseball get fixed rules without looking at oddsType or info.
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.ContinueNextDay.ToString();
                case SportEnum.Baseball:
                    return BaseballRuleEnum.IncompleteInning.ToString();
            }

            // Every other sport returns null, meaning no interruption rule.
            return null;
        }
    }
}
