/*
 * Describes one bookmaker to the shared framework: identity, referral link, a single known domain,
 * a Sydney time zone and nine supported sports. Both rule methods look only at the sport. Game
 * length comes from a fixed sport-to-rule table. Interruption rules are set for tennis and
 * baseball and null for everything else.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class SportsAlive : BookmakerBase
    {
        #region Base members

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.SportsAlive; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/sportsalive";}
        }

        /// <summary>
        /// The same list instance is returned by every KnownDomains call.
        /// </summary>
        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                                                    {
                                                        new DomainInformation {Domain = "www.sportsalive.com"}
                                                    };

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }


        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Australia/Sydney"); }
        }

        #endregion

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                           {
                               SportEnum.Handball,
                               SportEnum.Basketball,
                               SportEnum.IceHockey,
                               SportEnum.Soccer,
                               SportEnum.Tennis,
                               SportEnum.Baseball,
                               SportEnum.Volleyball,
                               SportEnum.Darts,
                               SportEnum.TableTennis
                           };
            }
        }

        /// <summary>
        /// Only the sport matters, so oddsType and info may be null. Volleyball is in
        /// SupportedSports but has no case here, so it yields Unknown.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.IceHockey:
                case SportEnum.Basketball:
                case SportEnum.Darts:
                case SportEnum.TableTennis:
                case SportEnum.Handball:
                    return GameLengthRule.OvertimeIncluded;
                case SportEnum.Tennis:
                case SportEnum.Baseball:
                case SportEnum.Soccer:
                    return GameLengthRule.RegularTime;
                default:
                    return GameLengthRule.Unknown;
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Tennis needs the match completed, and baseball is always AnyTeamThrows whatever the
            // info text says. Any other sport gets null.
            if (sport == SportEnum.Tennis) return TennisRuleEnum.MustBeCompleted.ToString();
            if (sport == SportEnum.Baseball) return BaseballRuleEnum.AnyTeamThrows.ToString();

            return null;
        }
    }
}
