/*
 * Describes one bookmaker to BookmakerBase: a single known domain, a London time zone, nine
 * supported sports, and two lookups that turn sport, odds type and a description string into rule
 * names. Commission (none), rounding (1) and limiting (true) keep the base defaults. The
 * description is lower-cased once at the top of GetGameLengthRule, so every text match there is
 * case-insensitive, and that method throws if description is null.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Bets10 : BookmakerBase
    {
        #region Properties

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Bets10; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.30bets10.com/en/"; }
        }

        /// <summary>
        /// This one-element list means DefaultDomain and DefaultDomainComplete in the base class
        /// resolve to this entry, and the same instance is returned on every call.
        /// </summary>
        readonly List<DomainInformation> _knownDomains
            = new List<DomainInformation>
                  {
                      new DomainInformation { Domain = "www.44bets10.com"},
                  };

        public override List<DomainInformation> KnownDomains
        {
            get
            {
                return _knownDomains;
            }
        }

        #endregion Properties

        #region Reflected Methods

        /// <summary>
        /// TZOffsetCET is this zone's offset minus CET's: with London at UTC+0 and CET at UTC+1, it
        /// is −1 hour.
        /// </summary>
        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London");
            }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                       {
                           SportEnum.Tennis,
                           SportEnum.Soccer,
                           SportEnum.Handball,
                           SportEnum.Basketball,
                           SportEnum.Icehockey,
                           SportEnum.Volleyball,
                           SportEnum.Fighting,
                           SportEnum.Baseball,
                           SportEnum.Tabletennis
                       };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            description = description.ToLower();
            switch(sport)
            {
                case SportEnum.Tennis:
                    return GameLengthRule.RegularTime.ToString();
                // Soccer descriptions containing "1st half" anywhere, or exactly equal to "half
                // time result", settle on the first half. For example, "1st half - total goals"
                // gives Half1, while "full time result" gives RegularTime.
                case SportEnum.Soccer:
                    if (description.Contains("1st half") || description.Equals("half time result"))
                        return GameLengthRule.Half1.ToString();
                    return GameLengthRule.RegularTime.ToString();
                case SportEnum.Handball:
                    return GameLengthRule.OvertimeIncluded.ToString();
                case SportEnum.Basketball:
                    return GameLengthRule.OvertimeIncluded.ToString();
                case SportEnum.Baseball:
                    return GameLengthRule.RegularTime.ToString();
                case SportEnum.Volleyball:
                    return GameLengthRule.RegularTime.ToString();
                case SportEnum.Fighting:
                    return GameLengthRule.OvertimeIncluded.ToString();
                case SportEnum.Tabletennis:
                    return GameLengthRule.RegularTime.ToString();
                // Matching uses the already lower-cased description. Text containing "incl ot &
                // penalties" counts overtime, as do win odds, and every other ice hockey odds type
                // is regular time.
                case SportEnum.Icehockey:
                    if (description.ToLower().Contains("incl ot & penalties"))
                        return GameLengthRule.OvertimeIncluded.ToString();
                    if (oddsType == OddsType.Win)
                        return GameLengthRule.OvertimeIncluded.ToString();
                    else
                        return GameLengthRule.RegularTime.ToString();

                // Sports outside the switch default to RegularTime here, not Unknown.
                default:
                    return GameLengthRule.RegularTime.ToString();
            }
        }

        /// <summary>
        /// The baseball rule depends only on whether description is empty. "" gives PaidUnlisted,
        /// any other text (even whitespace) gives PaidListed, and a null description throws. Tennis
        /// is always ResultIsValid, and other sports return null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string description)
        {
            if (sport == SportEnum.Baseball)
            {
                //Baseball
                if (description.Length == 0)
                    return BaseballRuleEnum.PaidUnlisted.ToString();
                return BaseballRuleEnum.PaidListed.ToString();
            }
            else if (sport == SportEnum.Tennis)
            {
                //Tennis
                return TennisRuleEnum.ResultIsValid.ToString();
            }

            return null;
        }
        #endregion Reflected Methods
    }
}
