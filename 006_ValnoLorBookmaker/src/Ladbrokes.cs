/*
 * Configures a bookmaker with three domains of differing auto-surf reach, a London time zone, six
 * supported sports and three rule lookups. For hockey, the length rule compares the market's info
 * text against exact market titles. Football is decided after the switch by a first-half marker.
 * Tennis set/game counting is resolved only for markets other than the plain match bet.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class Ladbrokes : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.ladbrokes.com" },
            new DomainInformation { Domain = "www.sportium.es", SupportedToStep = AutoSurfType.GetMyOdds },
            new DomainInformation { Domain = "sports.ladbrokes.be", SupportedToStep = AutoSurfType.None },
        };

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Ladbrokes; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/ladbrokes"; } }
        public override List<DomainInformation> KnownDomains { get { return this._knownDomains; } }
        public override TZ4Net.OlsonTimeZone TimeZone { get { return TZ4Net.OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); } }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                {
                    SportEnum.Football,
                    SportEnum.Tennis,
                    SportEnum.MMA,
                    SportEnum.Basketball,
                    SportEnum.Boxing,
                    SportEnum.Hockey
                };
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Baseball gets a rule even though it is not in SupportedSports.
            if (sport == SportEnum.Tennis) return TennisRuleEnum.Refund.ToString();
            else if (sport == SportEnum.Baseball) return BaseballRuleEnum.RunOfTheGame.ToString();
            else return null;
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Baseball:
                case SportEnum.Boxing:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Basketball:
                case SportEnum.MMA:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Hockey:
                    // Checks run in order: any three-outcome odds type matches first, then exact,
                    // case-sensitive market titles. An unmatched title breaks out and ends as
                    // Unknown, since the football check below does not apply to hockey.
                    if (OddsType.HasThreeOutcomes(oddsType))
                        return GameLengthRuleEnum.RegularTime.ToString();
                    if (info == "60 Minutes Betting")
                        return GameLengthRuleEnum.RegularTime.ToString();
                    if (info == "Money Line")
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    if (info == "Total Goals 2-way")
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    break;
            }
            // Football has no case in the switch, so it always reaches this block. For example,
            // "First-Half Result" lower-cases to contain "first-half" and yields Half1. A null
            // info throws here.
            if (sport == SportEnum.Football)
            {
                info = info.ToLower();
                if (info.Contains("first-half"))
                    return GameLengthRuleEnum.Half1.ToString();
                else
                    return GameLengthRuleEnum.RegularTime.ToString();
            }
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            if (sport != SportEnum.Tennis)
                return null;
            // Only the exact title "Match Betting" returns null. Every other tennis market reports
            // an Unknown count rule, and non-tennis sports get null.
            if (info == "Match Betting")
                return null;
            return SetsGamesEnum.Unknown.ToString();
        }
    }
}
