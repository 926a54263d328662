/*
 * Gives fixed settings for one bookmaker: one host, affiliate link, three-decimal odds format,
 * London time zone and sport list. It picks game-length and interruption rules per sport. Hockey
 * alone depends on the description and odds type, separating NHL markets from others.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class VictorChandler : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation> {
            new DomainInformation{ Domain = "classic.victorchandler.com" }
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.VictorChandler; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/victorchandler"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override string OddsFormat
        {
            get
            {
                // Overrides the base odds format with the three-decimal constant from Format.
                return Format.ODDSFORMAT_3DECIMALS;
            }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get { return new List<SportEnum> { SportEnum.Handball, SportEnum.Baseball, SportEnum.Volleyball, SportEnum.Hockey, SportEnum.Bandy, SportEnum.Soccer, SportEnum.Tennis }; }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Baseball:
                    return GameLengthEnum.RegularTime.ToString();
                case SportEnum.Volleyball:
                case SportEnum.Handball:
                    return GameLengthEnum.OvertimeIncluded.ToString();
                case SportEnum.Hockey:
                    // Case-sensitive test on the raw description: "NHL" matches but "nhl" does
                    // not. A null description throws only in this hockey branch.
                    if (description.Contains("NHL"))
                    {
                        // Within NHL markets, "Threeway" and "EuropeanHandicap" settle on regular
                        // time. For example, oddsType "Threeway" gives RegularTime, while
                        // "Moneyline" gives OvertimeIncluded. Hockey outside the NHL is always
                        // RegularTime.
                        if (oddsType == "Threeway" || oddsType == "EuropeanHandicap")
                            return GameLengthEnum.RegularTime.ToString();
                        else
                            return GameLengthEnum.OvertimeIncluded.ToString();
                    }
                    else return GameLengthEnum.RegularTime.ToString();
                case SportEnum.Bandy:
                    return GameLengthEnum.RegularTime.ToString();
                default:
                    return GameLengthEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Baseball here always uses the lineup rule, whatever info holds; sports other than
            // tennis and baseball get null.
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.AllBetsOnTheMatch.ToString();
            else if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.AllBetsOnGivenLineup.ToString();
            else
                return null;
        }
    }
}
