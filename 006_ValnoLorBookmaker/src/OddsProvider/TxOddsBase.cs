/*
 * Presents an odds source as a low-importance CET bookmaker with no affiliate deal, three-decimal
 * odds and six supported sports. Game length first checks the lower-cased description for a "- ht"
 * suffix, whatever the sport, and then picks by sport. Basketball is narrowed further by odds type
 * and by "friend" in the text. Baseball interruption differs only for an info equal to MLB, and
 * tennis always uses the walkover rule.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker.OddsProvider
{
    public class TxOddsBase : BookmakerBase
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

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override string OddsFormat
        {
            get { return Format.ODDSFORMAT_3DECIMALS; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("CET"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>()
                {
                    SportEnum.Handball,
                    SportEnum.Baseball,
                    SportEnum.Icehockey,
                    SportEnum.Basketball,
                    SportEnum.Soccer,
                    SportEnum.Tennis,
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Lower-casing means "Match Result - HT" ends with "- ht". A trailing space after HT
            // defeats the suffix test, and a null description throws.
            description = description.ToLower();

            if (description.EndsWith("- ht"))
                return GameLengthRuleEnum.Half1.ToString();

            switch (sport)
            {
                case SportEnum.Tennis:
                    {
                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
                case SportEnum.Soccer:
                    {
                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
                case SportEnum.Icehockey:
                    {
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    }
                case SportEnum.Handball:
                    {
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    }
                case SportEnum.Basketball:
                    {
                        // A three-outcome basketball market is RegularTime. Otherwise, a
                        // description containing "friend", such as "club friendlies", also gives
                        // RegularTime, and any other market includes overtime.
                        if (OddsType.HasThreeOutcomes(oddsType))
                            return GameLengthRuleEnum.RegularTime.ToString();
                        else if (description.ToLower().Contains("friend"))
                            return GameLengthRuleEnum.RegularTime.ToString();

                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    }
                case SportEnum.Baseball:
                    {
                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
            }

            // Reached for sports outside the switch, for example volleyball or MiscSports.
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Walkover.ToString();
            else if (sport == SportEnum.Baseball)
            {
                // Exact, case-sensitive comparison: "MLB" gives SetOnlyAtStart, but "mlb" or "USA
                // MLB" give DoestBeSetAtAll.
                if (info == "MLB")
                    return BaseballRuleEnum.SetOnlyAtStart.ToString();

                return BaseballRuleEnum.DoestBeSetAtAll.ToString();
            }

            return null;
        }

        /// <summary>
        /// Marks this source as low importance; the other classes shown keep whatever importance
        /// the base class gives.
        /// </summary>
        public override BookmakerImportanceEnum Importance
        {
            get
            {
                return BookmakerImportanceEnum.Low;
            }
        }
    }
}
