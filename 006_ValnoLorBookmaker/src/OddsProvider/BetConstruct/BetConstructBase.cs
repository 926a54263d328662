/*
 * Presents an odds data source as a bookmaker with no affiliate deal. It has a fixed identity, one
 * known domain, the CET time zone and nine supported sports, plus rules that map a sport, odds
 * type and market text to game-length and interruption rule names. The rules return enum names as
 * strings, and a sport with no interruption rule gets null. A match record holds sport, region,
 * competition and game ids and names with the P1 and P2 strings, and stamps an odds id into itself
 * before it is written as JSON.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker.OddsProvider.BetConstruct
{
    /// <summary>
    /// A flat record of one game's ids and names. Every property is public get/set, so Json.NET
    /// writes all of them as they are.
    /// </summary>
    public class MatchDto
    {
        public SportEnum Sport { get; set; }
        public long SportId { get; set; }
        public string Region { get; set; }
        public long RegionId { get; set; }
        public string Competition { get; set; }
        public long CompetitionId { get; set; }
        public System.DateTime LastBetDate { get; set; }
        public long GameId { get; set; }
        public string P1 { get; set; }
        public string P2 { get; set; }
        public long OddsId { get; set; }

        /// <summary>
        /// Sets OddsId on this instance before serializing, so the change stays on the object and
        /// the JSON always carries the id just passed. For example, CreateOddsInfo(42) gives JSON
        /// with "OddsId":42 next to the other properties.
        /// </summary>
        public string CreateOddsInfo(long oddsId)
        {
            OddsId = oddsId;

            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    }

    public class BetConstructBase : BookmakerBase
    {
        /// <summary>
        /// One list per instance, returned directly by KnownDomains, so every caller gets the same
        /// mutable list.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
        {
            new DomainInformation() { Domain = "about:blank" }
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.ThisBookmakerDoesNotHaveRealAffiliateDealsAndIsUsedInOtherDataProviders; }
        }

        public override string AffiliateURL
        {
            get { return "about:blank"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("CET"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // Built new on each read, so changes a caller makes to the returned list are not
                // kept.
                return new List<SportEnum>
                {
                    SportEnum.Handball,
                    SportEnum.Tabletennis,
                    SportEnum.Baseball,
                    SportEnum.Icehockey,
                    SportEnum.Basketball,
                    SportEnum.Americanfootball,
                    SportEnum.Volleyball,
                    SportEnum.Soccer,
                    SportEnum.Tennis
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Lower-casing first makes the soccer prefix test case-insensitive. A null description
            // throws here before any sport is checked.
            description = description.ToLower();
            
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Baseball:
                    {
                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
                case SportEnum.Soccer:
                    {
                        // Only a description that starts with the text counts: "Halftime Result"
                        // gives Half1, while "Result at halftime" gives RegularTime.
                        if (description.StartsWith("halftime"))
                            return GameLengthRuleEnum.Half1.ToString();

                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
                case SportEnum.Icehockey:
                case SportEnum.Handball:
                    {
                        // In these two sports, three-outcome odds types map to RegularTime and
                        // every other odds type maps to OvertimeIncluded.
                        if (OddsType.HasThreeOutcomes(oddsType))
                            return GameLengthRuleEnum.RegularTime.ToString();

                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    }
                case SportEnum.Basketball:
                    {
                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
                case SportEnum.Tabletennis:
                case SportEnum.Volleyball:
                case SportEnum.Americanfootball:
                    {
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    }
            }

            // Reached for any sport not handled in the switch, for example MiscSports.
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Only tennis and baseball get a rule; every other sport returns null, meaning no
            // interruption rule is attached.
            if (sport == SportEnum.Tennis)
            {
                return TennisRuleEnum.Walkover.ToString();
            }
            else if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.DoestBeSetAtAll.ToString();

            return null;
        }
    }
}
