/*
 * Describes one bookmaker to the shared framework: identity, referral link, one domain, a CET time
 * zone and eight supported sports. GetGameLengthRule gives most sports a fixed rule. For ice
 * hockey it walks an ordered series of event-name and odds-type checks. GetGameInterruptionRule
 * depends on the sport alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class TheGreek : BookmakerBase
    {
        #region Base members

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.TheGreek; }
        }

        public override string AffiliateURL
        {
            get { return "http://www.thegreek.com/dw/sportsbook.asp?ap=A134490"; }
        }

        /// <summary>
        /// The same list instance is returned by every KnownDomains call.
        /// </summary>
        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                                                    {
                                                        new DomainInformation {Domain = "thegreek.com"}
                                                    };

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }
      

        public override OlsonTimeZone TimeZone
        {
            // Event times use the CET abbreviation rather than an Olson region name.
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("CET"); }
        }

        #endregion

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                           {
                               SportEnum.Tennis,
                               SportEnum.Soccer,
                               SportEnum.IceHockey,
                               SportEnum.Basketball,
                               SportEnum.Baseball,
                               SportEnum.Handball,
                               SportEnum.Darts,
                               SportEnum.TableTennis
                           };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string eventName)
        {
            // eventName must not be null, or ToLower throws.
            eventName = eventName.ToLower();
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Darts:
                case SportEnum.TableTennis:
                case SportEnum.Volleyball:
                case SportEnum.Baseball:
                    return GameLengthRule.RegularTime;

                case SportEnum.Basketball:
                    return GameLengthRule.OvertimeIncluded;
                
                // Ice hockey checks run in order and the first match wins: the "includes overtime"
                // phrase, then "regulation time", then a three-way odds type, then an NHL or AHL
                // name. Example: "NHL regulation time" gives RegularTime because that phrase is
                // tested before the league. With no match, the code breaks and returns Unknown.
                case SportEnum.IceHockey:
                    if (eventName.Contains("includes overtime")) return GameLengthRule.OvertimeIncluded;
                    if (eventName.Contains("regulation time")) return GameLengthRule.RegularTime;
                    if (oddsType == OddsType.Threeway) return GameLengthRule.RegularTime;
                    if (eventName.Contains("nhl") || eventName.Contains("ahl")) return GameLengthRule.OvertimeIncluded;
                    break;
                case SportEnum.Handball:
                    return GameLengthRule.OvertimeIncluded;
                 default:
                    return GameLengthRule.Unknown;
            }
            return GameLengthRule.Unknown;
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Tennis requires the match to be played and baseball is AnyTeamThrows. oddsType and
            // info are ignored, and other sports get null.
            if (sport == SportEnum.Tennis) return TennisRuleEnum.MustBePlayed.ToString();
            if (sport == SportEnum.Baseball) return BaseballRuleEnum.AnyTeamThrows.ToString();
            return null;
        }
    }
}
