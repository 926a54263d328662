/*
 * Describes one bookmaker to BookmakerBase: its enum identity, display name, GMT zone and seven
 * sports. GetGameLengthRule checks the info text for an overtime phrase first, then applies
 * per-sport defaults that depend on the odds type and an "OT" marker. GetGameInterruptionRule
 * returns fixed tennis and baseball rules. The nested AutosurfData holds four string ids.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class _1xBet : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum._1xBet; }
        }

        public override string DisplayName
        {
            get { return "1xBet"; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/1xBet"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get
            {
                // Resolved from the GMT abbreviation, and looked up again on every read.
                return OlsonTimeZone.GetInstanceFromAbbreviation("GMT"); // same as inplay... and German site
            }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // Cricket is listed here, but GetGameLengthRule has no case for it and returns
                // Unknown.
                return new List<SportEnum>  {
                    SportEnum.IceHockey,
                    SportEnum.Basketball,
                    SportEnum.AmericanFootball,
                    SportEnum.Soccer,
                    SportEnum.Tennis,
                    SportEnum.Cricket,
                    SportEnum.Baseball,
                    };
            }
        }

        /// <summary>
        /// Returned as the same instance on every KnownDomains read.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation> {
            new DomainInformation() { Domain = "www.1xBet.com" }};

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Lowercases a null-safe copy; info itself keeps its case for the "OT" test below.
            string eventName = info == null ? string.Empty : info.ToLowerInvariant();
            // This phrase wins before the sport is considered, so even a soccer market whose text
            // contains it gives OvertimeIncluded.
            if (eventName.Contains("including overtime"))// betid = 174, 2142
                return GameLengthRuleEnum.OvertimeIncluded.ToString();
            switch (sport)
            {
                case SportEnum.IceHockey:
                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
                    // Markets that OddsType.HasThreeOutcomes accepts settle on regular time. For
                    // the rest, the original info is searched case-sensitively for "OT":
                    // "Moneyline OT" gives OvertimeIncluded, "ot" does not, and as a plain
                    // substring test "TOTAL" also matches.
                    if (OddsType.HasThreeOutcomes(oddsType))
                        return GameLengthRuleEnum.RegularTime.ToString();
                    if (info != null && info.Contains("OT"))
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Tennis:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Soccer:
                case SportEnum.Baseball:
                case SportEnum.Handball:
                case SportEnum.MMA:
                case SportEnum.Boxing:
                    return GameLengthRuleEnum.RegularTime.ToString();
                // Cricket and any other sport not listed end here as Unknown.
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Tennis and baseball get fixed rules; all other sports get null.
            if (sport == SportEnum.Tennis) // line reversal
                return TennisRuleEnum.RetirementFavoriteRetires.ToString();
            else if (sport == SportEnum.Baseball) // Make Bet Stand
                return BaseballRuleEnum.Inning5Complete.ToString();

            return null;
        }

        /// <summary>
        /// A plain holder of four string ids with no serialization helper.
        /// </summary>
        public class AutosurfData
        {
            public string SportId { get; set; }
            public string EventId { get; set; }
            public string MatchId { get; set; }
            public string OddsId { get; set; }
        }
    }
}
