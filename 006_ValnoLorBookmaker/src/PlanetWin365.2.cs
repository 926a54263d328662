/*
 * Describes one bookmaker to BookmakerBase: its enum identity, one domain, a GMT zone and six
 * listed sports. GetGameLengthRule chooses regular time or overtime per sport, using the odds type
 * and, for American football, codes found in the info text. GetGameInterruptionRule returns fixed
 * tennis and baseball rules. The nested class holds three ids for one market.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class PlanetWin365 : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.PlanetWin365; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/PlanetWin365"; }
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
                return OlsonTimeZone.GetInstanceFromAbbreviation("GMT"); // +3, but couldn't find olson name
            }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>  {
                        SportEnum.Soccer,
                        SportEnum.Tennis,
                        SportEnum.Basketball,
                        SportEnum.IceHockey,
                        SportEnum.Basketball, // text says they support two sports but only got one rule. Added both for safety.
                        SportEnum.AmericanFootball,
                        };
            }
        }

        /// <summary>
        /// Returned as the same instance on every KnownDomains read.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation> {
            new DomainInformation() { Domain = "PlanetWin365.com" }};

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // A null info becomes an empty string, so the Contains checks below never throw.
            info = info == null ? string.Empty : info.ToLowerInvariant();
            switch (sport)
            {
                case SportEnum.IceHockey:
                case SportEnum.Basketball:
                    // Markets that OddsType.HasThreeOutcomes accepts settle on regular time. For
                    // example, a basketball market it rejects returns OvertimeIncluded.
                    if (OddsType.HasThreeOutcomes(oddsType))
                        return GameLengthRuleEnum.RegularTime.ToString();
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.AmericanFootball:
                    if (OddsType.HasThreeOutcomes(oddsType))
                        return GameLengthRuleEnum.RegularTime.ToString();
                    // For an American football market that is not three-way, only info containing
                    // either code counts overtime; any other text falls back to regular time.
                    if (info.Contains("3347") || info.Contains("3348")) // BetID https://www.planetwin365.com/dk/sportsbook/rules?action=section&section=175 https://www.planetwin365.com/sports/en-gb/sportsbook/rules?action=section&section=175
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Tennis:
                    // Tennis is treated as always played to completion, so regular time.
                    return GameLengthRuleEnum.RegularTime.ToString(); // best of 5
                case SportEnum.Soccer:
                case SportEnum.Baseball:
                case SportEnum.Handball:
                case SportEnum.MMA:
                case SportEnum.Boxing:
                    return GameLengthRuleEnum.RegularTime.ToString();
                // Sports not listed, e.g. Cricket, give Unknown.
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            info = info.ToLowerInvariant();
            // Tennis and baseball each get one fixed rule, regardless of oddsType; other sports
            // get null.
            if (sport == SportEnum.Tennis) // line reversal
                return TennisRuleEnum.RetirementFavoriteRetires.ToString();
            else if (sport == SportEnum.Baseball) // Make Bet Stand
                return BaseballRuleEnum.Inning5Complete.ToString();

            return null;
        }

        /// <summary>
        /// A plain holder of three string ids. It has no serialization helper, unlike the other
        /// payload classes.
        /// </summary>
        public class PlanetWint365AutoSurfData
        {
            public string OddsId { get; set; }
            public string MarketCode { get; set; }

            public string EventId { get; set; }
        }
    }
}
