/*
 * Supplies one bookmaker's settings to BookmakerBase: the domains it is recognised on, its
 * affiliate link, time zone and covered sports, plus the rules that decide how its markets settle.
 * Game length depends only on the sport, except for ice hockey, where the market type decides. The
 * interruption rule depends on the market type only for tennis. Every rule comes back as an enum
 * name string.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Getwin : BookmakerBase
    {
        /// <summary>
        /// One list per instance, returned by reference from KnownDomains.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation { Domain = "www.getwin.co" }
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Getwin; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/getwin"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/Oslo"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // A new list on each read, so changes a caller makes are not seen by later reads.
                return new List<SportEnum>
                {
                    SportEnum.AmericanFootball,
                    SportEnum.BeachVolleyball,
                    SportEnum.Baseball,
                    SportEnum.Basketball,
                    SportEnum.HockeyIce,
                    SportEnum.Handball,
                    SportEnum.Volleyball,
                    SportEnum.Football,
                    SportEnum.Tennis
                };
            }
        }


        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                // Baseball is grouped with the sports whose results include overtime.
                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Tennis:
                case SportEnum.Football:
                case SportEnum.Volleyball:
                case SportEnum.Handball:
                case SportEnum.BeachVolleyball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.HockeyIce:
                    // Ice hockey markets of type OddsTypeName.Win include overtime; any other
                    // type, such as a handicap, is settled on regular time.
                    if (oddsType == OddsTypeName.Win)
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    return GameLengthRuleEnum.RegularTime.ToString();
                // Any sport not listed above, including ones absent from SupportedSports, gets
                // Unknown.
                default:
                    //non supported sport
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
            {
                // For tennis, Win markets stand when a player retires, while every other tennis
                // market type returns ForfeitAllBets.
                if (oddsType == OddsTypeName.Win)
                    return TennisRuleEnum.ForfeitOnRetirement.ToString();
                return TennisRuleEnum.ForfeitAllBets.ToString();
            }
            // Baseball always returns Surrender whatever the market; every sport other than tennis
            // and baseball returns null.
            if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.Surrender.ToString();

            return null;
        }
    }
}
