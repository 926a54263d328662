/*
 * Configures a bookmaker with two domains, preference cookies, a Dublin time zone and five
 * supported sports. The length lookup applies text and odds-type checks before looking at the
 * sport. So a market labelled regular-time-only, or any three-outcome market, resolves to regular
 * time whatever the sport. Tennis interruptions refund, and baseball gets NoAction.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class PaddyPower : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.paddypower.com" },
            new DomainInformation { Domain = "www.paddypower.it", LoginUrl="http://www.paddypower.it/scommesse", SupportedToStep = AutoSurfType.GetMyOdds}
        };

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.PaddyPower; } }
        public override string AffiliateURL { get { return "http://media.paddypower.com/redirect.aspx?pid=10051289&bid=1896"; } }
        public override bool AffiliateDeal { get { return true; } }
        public override List<DomainInformation> KnownDomains { get { return this._knownDomains; } }
        public override string Cookies { get { return "P_PREFS=LANG=en|PRICE_TYPE=ODDS;"; } }
        public override TZ4Net.OlsonTimeZone TimeZone { get { return TZ4Net.OlsonTimeZone.GetInstanceFromOlsonName("Europe/Dublin"); } }
        public override List<SportEnum> SupportedSports { get { return new List<SportEnum> { SportEnum.Football, SportEnum.Basketball, SportEnum.Tennis, SportEnum.Hockey, SportEnum.Baseball }; } }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Lower-casing makes the text checks case-insensitive, and it means info must not be
            // null.
            info = info.ToLower();

            if (info.Contains("regular time only"))
                return GameLengthRuleEnum.RegularTime.ToString();

            // This check runs before the sport switch, so a three-outcome odds type settles on
            // regular time for every sport.
            if (OddsType.HasThreeOutcomes(oddsType))
                return GameLengthRuleEnum.RegularTime.ToString();
            
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Football:
                case SportEnum.Baseball: return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Hockey:
                    // Example: info "NHL Money Line" contains "nhl" and gives OvertimeIncluded
                    // before the odds type is looked at. Otherwise handicap, over/under and win
                    // markets include overtime, and any other type breaks to Unknown.
                    if (info.Contains("nhl"))
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    if (oddsType == OddsType.AsianHandicap || oddsType == OddsType.OverUnder || oddsType == OddsType.Win)
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    if (oddsType == OddsType.Threeway)
                        return GameLengthRuleEnum.RegularTime.ToString();
                    break;
                case SportEnum.Basketball:
                // MMA shares the basketball branch even though it is not in SupportedSports.
                case SportEnum.MMA:
                    if (oddsType == OddsType.AsianHandicap || oddsType == OddsType.OverUnder || oddsType == OddsType.Win)
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    if (oddsType == OddsType.Threeway)
                        return GameLengthRuleEnum.RegularTime.ToString();
                    break;
                case SportEnum.ESports:
                    return GameLengthRuleEnum.RegularTime.ToString();
            }
            // Reached by hockey, basketball or MMA markets with unlisted odds types, and by sports
            // outside the switch.
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // The result is fixed per sport; oddsType and info are ignored.
            if (sport == SportEnum.Tennis) return TennisRuleEnum.Refund.ToString();
            else if (sport == SportEnum.Baseball) return BaseballRuleEnum.NoAction.ToString();
            else return null;
        }
    }
}
