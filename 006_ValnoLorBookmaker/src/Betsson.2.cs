/*
 * Describes one bookmaker: fixed identity, affiliate link, site domain, time zone and covered
 * sports, plus two lookups that map a sport, odds type and market description to rule names.
 * GetGameLengthRule picks regular time, first half or overtime included, and
 * GetGameInterruptionRule answers only for baseball and tennis. Both return enum member names as
 * strings.
 */
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;
using System.Collections.Generic;

namespace ValnoLor.Bookmaker
{
    public class Betsson : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get
            {
                return BookmakerEnum.Betsson;
            }
        }

        public override string AffiliateURL
        {
            get
            {
                return "http://record.affiliatelounge.com/AFFILIATE_ID/1";
            }
        }

        /// <summary>
        /// KnownDomains returns this same list object on every read, so a caller that edits the
        /// list changes it for every later reader of this instance.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
        {
            new DomainInformation()
            {
                Domain = "www.betsson.com"
            }
        };

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // Built anew on each read, so a caller may change the returned list without
                // affecting later reads.
                return new List<SportEnum>(){
                    SportEnum.Tennis,
                    SportEnum.Soccer,
                    SportEnum.BasketBall,
                    SportEnum.AmericanFootball,
                    SportEnum.IceHockey,
                    SportEnum.Volleyball,
                    SportEnum.BeachVolleyball,
                    SportEnum.Baseball,
                    SportEnum.Boxing
                };
            }
            
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Lowercasing first lets the soccer and hockey text checks ignore case; a null
            // description throws here for every sport.
            description = description.ToLower();

            switch(sport)
            {
                case SportEnum.Tennis:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Soccer:
                    // For example "1st Half Winner" becomes "1st half winner" and yields Half1,
                    // while "Half Time Result - Draw" fails the exact match and falls through to
                    // RegularTime.
                    if (description.Contains("1st half") || description.Equals("half time result"))
                        return GameLengthRuleEnum.Half1.ToString();
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.BasketBall:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.AmericanFootball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Volleyball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.BeachVolleyball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Boxing:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.IceHockey:
                    if (description.ToLower().Contains("incl ot & penalties"))
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    // Hockey win markets count overtime even when the description does not say so;
                    // other hockey odds types without that phrase are settled on regular time.
                    if (oddsType == ValnoLor.Common.Constants.OddsType.Win)
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    return GameLengthRuleEnum.RegularTime.ToString();
                default:
                    return GameLengthRuleEnum.RegularTime.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string description)
        {
            switch (sport)
            {
                case SportEnum.Baseball:
                    // Only an empty description gives AllPlay; any other text, even a single
                    // space, gives Action, and a null description throws.
                    if (description.Length == 0)
                        return BaseballRuleEnum.AllPlay.ToString();
                    else
                        return BaseballRuleEnum.Action.ToString();
                case SportEnum.Tennis:
                    return TennisRuleEnum.OneSetCompleted.ToString();
                default:
                    // Sports without an interruption rule get null, so callers must handle a
                    // missing rule.
                    return null;
            }
        }
    }
}
