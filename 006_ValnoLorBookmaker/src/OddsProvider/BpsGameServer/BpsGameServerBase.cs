/*
 * Presents an odds source as a UTC bookmaker that reports an affiliate deal, with six supported
 * sports. Game length is decided in stages. First, the lower-cased and trimmed description is
 * searched for half, overtime and regular-time phrases, in that order. Only if none of these match
 * does the sport decide, and tennis set-winner markets map to single sets. A sport missing from
 * the switch falls back to RegularTime, not Unknown. Tennis games-count markets are recognised by
 * exact names, and baseball interruption depends on whether the description is empty.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;
using System;

namespace ValnoLor.Bookmaker.OddsProvider.BpsGameServer
{
    public class BpsGameServerBase : BookmakerBase
    {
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

        /// <summary>
        /// Reports an affiliate deal for this source; of the classes shown, only this one overrides
        /// AffiliateDeal.
        /// </summary>
        public override bool AffiliateDeal
        {
            get { return true; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); }    
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                {
                    SportEnum.Tennis,
                    SportEnum.Soccer,
                    SportEnum.Icehockey,
                    SportEnum.Handball,
                    SportEnum.Basketball,
                    SportEnum.MiscSports,
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Trimming and lower-casing let the exact tennis comparisons match despite case or
            // padding: "  Set 1 Winner " becomes "set 1 winner".
            description = description.ToLower().Trim();
            
            // Order matters: "halftime result including overtime" is Half1, because the half check
            // runs before the overtime check.
            if (description.Contains("halftime") || description.Contains("1st half"))
                return GameLengthRuleEnum.Half1.ToString();

            // Explicit overtime wording overrides the sport default, so "Total inc OT & Pen" gives
            // OvertimeIncluded even for soccer, whose default is RegularTime.
            if (description.Contains("including overtime") || description.Contains("inc ot & pen"))
                return GameLengthRuleEnum.OvertimeIncluded.ToString();

            if (description.Contains("excluding overtime") || description.Contains("regular time"))
                return GameLengthRuleEnum.RegularTime.ToString();

            switch (sport)
            {
                case SportEnum.Tennis:
                    {
                        // Exact match only: "set 3 winner" or "set 1 winner live" fall through to
                        // RegularTime.
                        if (description == "set 1 winner")
                            return GameLengthRuleEnum.Set1.ToString();

                        if (description == "set 2 winner")
                            return GameLengthRuleEnum.Set2.ToString();

                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
                case SportEnum.Soccer:
                    {
                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
                case SportEnum.Basketball:
                case SportEnum.Icehockey:
                case SportEnum.Handball:
                    {
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    }
                case SportEnum.Baseball:
                    {
                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
                case SportEnum.Tabletennis:
                    {
                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
                case SportEnum.Americanfootball:
                    {
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    }
                case SportEnum.Volleyball:
                    {
                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
                case SportEnum.MiscSports:
                    {
                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
            }

            // Any sport value not handled in the switch still gets RegularTime here, unlike the
            // Unknown default of the other sources.
            return GameLengthRuleEnum.RegularTime.ToString();
        }

        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            if (sport != SportEnum.Tennis)
                return null;

            // Lower-casing lets "Games Handicap" match, but the comparisons are exact, so extra
            // words or surrounding spaces stop a match.
            info = info.ToLower();

            if (info == "games handicap" ||
                info == "total games played")
                return GameCountRuleEnum.Games.ToString();

            return null;
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string description)
        {
            if (sport == SportEnum.Baseball)
            {
                // Any non-empty description, even a single space, selects SetOnlyAtStart. A null
                // description throws.
                if (description.Length == 0)
                    return BaseballRuleEnum.DoestBeSetAtAll.ToString();
                else
                    return BaseballRuleEnum.SetOnlyAtStart.ToString();
            }
            else if (sport == SportEnum.Tennis)
            {
                // Tennis always gets OneSetCompleted here, whatever the odds type or description.
                return TennisRuleEnum.OneSetCompleted.ToString();
            }

            return null;
        }
    }
}
