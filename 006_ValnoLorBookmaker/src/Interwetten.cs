/*
 * Configures a bookmaker with four regional domains, three of which map the English sportsbook
 * path onto a local path and three of which have login pages. Supported sports come from the
 * shared server sport list rather than a fixed set. Only the interruption rule is overridden:
 * tennis continues, baseball runs by the game, and other sports get null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class Interwetten : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.interwetten.com", LoginUrl = "https://www.interwetten.com/en/sportsbook/default.aspx" },
            new DomainInformation { Domain = "www.interwetten.es", PathOperations = new PathOperations().AddStraightReplacement("/en/SportsBook/", "/es/apuestas-deportivas/"), LoginUrl = "https://www.interwetten.es/es/apuestas-deportivas/default.aspx" },
            new DomainInformation { Domain = "www.interwetten.gr", PathOperations = new PathOperations().AddStraightReplacement("/en/SportsBook/", "/el/αθλητικό-στοίχημα/"), LoginUrl = "https://www.interwetten.gr/en/sportsbook/default.aspx" },
            new DomainInformation { Domain = "www.interwetten.se", PathOperations = new PathOperations().AddStraightReplacement("/en/", "/se/") },
        };

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Interwetten; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/interwetten"; } }
        public override bool AffiliateDeal { get { return true; } }
        public override List<DomainInformation> KnownDomains { get { return this._knownDomains; } }
        public override TZ4Net.OlsonTimeZone TimeZone { get { return TZ4Net.OlsonTimeZone.GetInstanceFromOlsonName("Europe/Malta"); } }
        /// <summary>
        /// ToList runs on each read, so each caller gets its own list.
        /// </summary>
        public override List<SportEnum> SupportedSports { get { return SportUtil.GetValuesForServer().ToList(); } }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis) return TennisRuleEnum.Continue.ToString();
            else if (sport == SportEnum.Baseball) return BaseballRuleEnum.RunOfTheGame.ToString();
            else return null;
        }
    } 
}
