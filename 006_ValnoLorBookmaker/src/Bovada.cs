/*
 * Describes a bookmaker with one domain and a London time zone that supports every sport from
 * SportUtil.GetValues, and translates its market descriptions into the shared rule enums.
 * GetGameLengthRule matches exact description strings per sport and falls back to Unknown; hockey
 * instead decides by whether the odds type has three outcomes. The interruption and count rules
 * are fixed per sport, and null means no rule applies.
 */
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using Newtonsoft.Json;

namespace ValnoLor.Bookmaker
{
    public class Bovada : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Bovada; } }

        public override string AffiliateURL { get { return "https://www.valnolor.com/" + NameEnum.ToString().ToLower(); } }


        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation() { Domain = "www.bovada.lv" },
        };
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override TZ4Net.OlsonTimeZone TimeZone
        {
            get { return TZ4Net.OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            // Builds a fresh list from SportUtil.GetValues on each read.
            get { return SportUtil.GetValues().ToList(); }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Comparisons use == on the raw text, so other casing, other spacing or a null
            // description gives Unknown rather than throwing.
            switch (sport)
            {
                case SportEnum.Tennis:
                    if (description == "Match") return GameLengthRuleEnum.RegularTime.ToString();
                    // Only the first two sets are mapped; a description such as '3rd Set' falls
                    // through to Unknown.
                    if (description == "1st Set") return GameLengthRuleEnum.Set1.ToString();
                    if (description == "2nd Set") return GameLengthRuleEnum.Set2.ToString();
                    return GameLengthRuleEnum.Unknown.ToString();
                case SportEnum.Soccer:
                    if (description == "Regulation Time") return GameLengthRuleEnum.RegularTime.ToString();
                    if (description == "First Half") return GameLengthRuleEnum.Half1.ToString();
                    return GameLengthRuleEnum.Unknown.ToString();
                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
                    if (description == "Game") return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    return GameLengthRuleEnum.Unknown.ToString();
                case SportEnum.Hockey:
                    // Hockey ignores the description: a three-outcome type is regular time, and
                    // anything else includes overtime.
                    if (OddsType.HasThreeOutcomes(oddsType)) return GameLengthRuleEnum.RegularTime.ToString();
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.MMA:
                case SportEnum.Boxing:
                case SportEnum.MartialArts:
                    // Combat sports accept either wording for the full bout.
                    if (description == "Match" || description == "Regulation Time") return GameLengthRuleEnum.RegularTime.ToString();
                    return GameLengthRuleEnum.Unknown.ToString();
                case SportEnum.Baseball:
                case SportEnum.Cricket:
                case SportEnum.Darts:
                    // These sports always return RegularTime, whatever the description or odds
                    // type.
                    return GameLengthRuleEnum.RegularTime.ToString();
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.ContinueNextDay.ToString();
                case SportEnum.Baseball:
                    // Baseball always gets IncompleteInning, with no check of the info text.
                    return BaseballRuleEnum.IncompleteInning.ToString();
            }

            return null;
        }

        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    // This runs before the Win test, so a 'Win' type whose info is 'Total' still
                    // returns Games.
                    if (info == "Total" || info == "Game Spread")
                        return SportGameCountEnum.Games.ToString();
                    if (oddsType == "Win") return null;
                    // Any other tennis market gives Unknown; every non-tennis sport gives null.
                    return SportGameCountEnum.Unknown.ToString();
            }

            return null;
        }
    }
}
