/*
 * Describes one betting site to the shared bookmaker framework: fixed links, a Pacific time zone,
 * one known domain and five sports, plus two lookups that turn a sport, odds type and free-text
 * event info into a rule name. Game length depends only on the sport, except for ice hockey, where
 * the event info and the odds type decide.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class BookmakerEu : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.BookmakerEu; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/bookmakereu"; } }
        public override string LoginURL { get { return "http://www.bookmaker.eu/"; } }
        /// <summary>
        /// Returns the same list instance on every call, so a change made by one caller is seen by
        /// all later callers; SupportedSports instead builds a new list each time.
        /// </summary>
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override OlsonTimeZone TimeZone 
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("America/Los_Angeles"); } 
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                    {
                        SportEnum.Basketball,
                        SportEnum.AmericanFootball,
                        SportEnum.IceHockey,
                        SportEnum.Soccer,
                        SportEnum.Tennis,
                    };
            }
        }
        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                    {
                        new DomainInformation
                            {
                                Domain = "www.bookmaker.eu",
                            },            
                    };

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Lowercasing makes the keyword tests below case-insensitive; a null info throws here.
            info = info.ToLowerInvariant();
            switch (sport)
            {
                case SportEnum.AmericanFootball:
                case SportEnum.Basketball:
                    return "OvertimeIncluded";

                case SportEnum.IceHockey:
                    // Example: info "NHL Regular Season" with oddsType "Moneyline" gives
                    // OvertimeIncluded, but with "Threeway" gives RegularTime; the oddsType test
                    // is exact and case-sensitive.
                    if ((info.Contains("usa") || info.Contains("nhl")) && oddsType != "Threeway")
                        return "OvertimeIncluded";
                    return "RegularTime";

                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Baseball:
                    return "RegularTime";
                
                default:
                    // Sports not named in the cases above get the literal "Unknown".
                    return "Unknown";
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            info = info.ToLowerInvariant();
            if (sport == SportEnum.Tennis)
            {
                return TennisRuleEnum.AllBetsStand.ToString();
            }

            if (sport == SportEnum.Baseball)
            {
                return BaseballRuleEnum.DoubleHeaderIn9Innings.ToString();
            }

            // Any sport other than tennis and baseball gets null, meaning no interruption rule.
            return null;
        }
    }
}
