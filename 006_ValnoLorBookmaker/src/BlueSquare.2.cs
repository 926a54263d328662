/*
 * Describes this bookmaker: identity, affiliate link, domain, time zone, covered sports and a
 * fixed cookie string, plus rule lookups. The game-length lookup settles basketball and ice hockey
 * markets from both the odds type and league names in the description. The interruption lookup
 * ignores the description.
 */
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;
using System.Collections.Generic;

namespace ValnoLor.Bookmaker
{
    public class BlueSquare : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get
            {
                return BookmakerEnum.BlueSquare;
            }
        }

        public override string AffiliateURL
        {
            get
            {
                return "http://ads.bluesq.com/redirect.aspx?pid=PARTNER_ID&bid=BANNER_ID";
            }
        }

        /// <summary>
        /// KnownDomains hands out this one list object on every read, so edits by a caller persist
        /// for all later readers.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
        {
            new DomainInformation()
            {
                Domain = "www.bluesq.com"
            }
        };

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override string Cookies
        {
            get
            {
                // One fixed string of semicolon-separated name=value pairs in Cookie header form;
                // it does not vary by sport or page.
                return "FLAGS=bluesquare; IBSXLLANG=en; VIEW_ID=default; PRICE_TYPE=DECIMAL;";
            }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // A new list per read; Volleyball and BeachVolleyball are absent here although
                // GetGameLengthRule has a case for them.
                return new List<SportEnum>(){
                    SportEnum.Tennis,
                    SportEnum.Soccer,
                    SportEnum.BasketBall,
                    SportEnum.AmericanFootball,
                    SportEnum.IceHockey,
                    SportEnum.Baseball
                };
            }

        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Soccer:
                    return GameLengthRuleEnum.RegularTime.ToString();

                case SportEnum.BasketBall:
                    // The league check is case-sensitive because the description is not
                    // lowercased, so "nba" misses it; a null description throws here and in the
                    // hockey branch.
                    if (description.Contains("NBA") || description.Contains("NCAA"))
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();

                    // Without a league match, over/under counts overtime and three-way does not: a
                    // "Euroleague" three-way market gives RegularTime, its over/under gives
                    // OvertimeIncluded, and any other odds type falls to OvertimeIncluded.
                    if (oddsType == ValnoLor.Common.Constants.OddsType.OverUnder)
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();

                    if (oddsType == ValnoLor.Common.Constants.OddsType.Threeway)
                        return GameLengthRuleEnum.RegularTime.ToString();
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();

                case SportEnum.AmericanFootball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();

                case SportEnum.IceHockey:
                    // The odds-type test comes first, so an NHL three-way, double-chance or
                    // European handicap market is still RegularTime; only other NHL markets count
                    // overtime.
                    if (oddsType == ValnoLor.Common.Constants.OddsType.Threeway ||
                        oddsType == ValnoLor.Common.Constants.OddsType.DoubleChance ||
                        oddsType == ValnoLor.Common.Constants.OddsType.EuropeanHandicap)
                        return GameLengthRuleEnum.RegularTime.ToString();
                    if (description.Contains("NHL"))
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    else
                        return GameLengthRuleEnum.RegularTime.ToString();

                case SportEnum.BeachVolleyball:
                case SportEnum.Volleyball:

                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Baseball:

                    return GameLengthRuleEnum.RegularTime.ToString();
                default:
                    // Sports without a case, such as Boxing, give Unknown rather than a guessed
                    // rule.
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // The info argument is never read; tennis and baseball always get Action and every
            // other sport gets null.
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Action.ToString();
            else if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.Action.ToString();
            else
                return null;
        }
    }
}
