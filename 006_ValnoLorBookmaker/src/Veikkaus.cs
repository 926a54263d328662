/*
 * Bookmaker settings on Stockholm time that support only soccer, with two domain entries for one
 * host, plus rule methods matched on exact market codes. Game length and game count compare
 * description or info with fixed upper-case codes using Equals, so matching is exact and
 * case-sensitive. The odds type decides the fallback for several team sports. The interruption
 * rule depends on the sport alone.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Veikkaus : BookmakerBase
    {
        #region Implementation of IBookmakerEntity

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Veikkaus; } }

        public override string AffiliateURL { get { return "https://www.valnolor.com/veikkaus"; } }

        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation
            {
                // Both entries share one host and differ by display name. The second adds a path
                // operation that replaces "/fi/" with "/sv/".
                DisplayName = "Finnish",
                Domain = "www.veikkaus.fi",
            },
            new DomainInformation
            {
                DisplayName = "Swedish",
                Domain = "www.veikkaus.fi",
                PathOperations = new PathOperations().AddStraightReplacement("/fi/","/sv/"),
            },
        };

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override string Cookies { get { return "lang=GB;"; } }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/Stockholm"); }
        }

        /// <summary>
        /// Only Soccer is returned; the rule methods below still answer for the other sports they
        /// switch on.
        /// </summary>
        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                {
                    SportEnum.Soccer
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    // Only the first-set winner and total codes give Set1; any other tennis
                    // description is RegularTime. description must not be null for Tennis, Soccer
                    // or Boxing, since Equals is called on it.
                    if (description.Equals("SET_1_WINNER") || 
                        description.Equals("SET_1_TOTAL"))
                        return GameLengthEnum.Set1.ToString();

                    return GameLengthEnum.RegularTime.ToString();

                case SportEnum.Soccer:
                    // Only the exact code HALFTIME_1X2 gives Half1; every other soccer market is
                    // RegularTime.
                    if (description.Equals("HALFTIME_1X2"))
                        return GameLengthEnum.Half1.ToString();

                    return GameLengthEnum.RegularTime.ToString();

                case SportEnum.Hockey:
                case SportEnum.Football:
                case SportEnum.Basketball:
                case SportEnum.Volleyball:
                    // Three-outcome and over/under odds types are settled on regular time, and any
                    // other odds type includes overtime.
                    if (OddsType.HasThreeOutcomes(oddsType))
                        return GameLengthEnum.RegularTime.ToString();

                    if (oddsType == OddsTypeEnum.OverUnder.ToString())
                        return GameLengthEnum.RegularTime.ToString();

                    return GameLengthEnum.OvertimeIncluded.ToString();

                case SportEnum.Baseball:
                    return GameLengthEnum.RegularTime.ToString();

                case SportEnum.Boxing:
                    // Boxing is RegularTime only for the exact description "12"; otherwise it
                    // falls to Unknown, as do sports not in the switch.
                    if (description.Equals("12"))
                        return GameLengthEnum.RegularTime.ToString();
                    break;
            }
            return GameLengthEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Tennis gets None and Baseball gets Nine, whatever the odds type or info.
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.None.ToString();

            if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.Nine.ToString();

            return null;            
        }

        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            if (sport != SportEnum.Tennis)
                return null;

            // SET_1_TOTAL counts games here, while GetGameLengthRule maps the same code to Set1,
            // so one market receives both rules. SET_HANDICAP gives Sets and any other code gives
            // null.
            if (info.Equals("TOTAL_NUMBER_OF_GAMES") || info.Equals("SET_1_TOTAL"))
                return "Games";
                
            if (info.Equals("SET_HANDICAP"))
                return "Sets";

            return null;
        }

        #endregion

    }
}
