/*
 * Configures a bookmaker and decides its settlement rules by reading the market description text
 * as well as the sport. A general overtime phrase check runs first. Then per-sport phrases pick a
 * first set or first half rule. Sports without a case throw instead of returning "Unknown". The
 * game count rule only ever answers for tennis. Merrybet inherits all three rule methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Bookmaker.OddsProvider;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class NairaBET : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get
            {
                return BookmakerEnum.NairaBet;
            }
        }

        public override string AffiliateURL
        {
            get
            {
                return "https://www.valnolor.com/nairabet";
            }
        }

        /// <summary>
        /// KnownDomains returns this same list instance on every read.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
        {
            new DomainInformation() { Domain = "www.nairabet.com"}
        };

        public override List<DomainInformation> KnownDomains
        {
            get
            {
                return this._knownDomains;
            }
        }

        public override string Cookies
        {
            get
            {
                return "lang=GB;";
            }
        }

        public override OlsonTimeZone TimeZone
        {
            get 
            {
                return OlsonTimeZone.GetInstanceFromAbbreviation("UTC");
            }
        }

        public override List<SportEnum> SupportedSports
        {
            get 
            {
                // Built fresh on each read; these six sports match the cases in GetGameLengthRule,
                // while other sports throw there.
                return new List<SportEnum>
                {
                    SportEnum.Boxing,
                    SportEnum.Baseball,
                    SportEnum.IceHockey,
                    SportEnum.Basketball,
                    SportEnum.Football,
                    SportEnum.Tennis
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // description must not be null. Lowercasing it makes all phrase checks below
            // case-insensitive.
            description = description.ToLower();

            string ruleString;
            // This check runs before the sport switch, so it applies to every sport, including
            // ones the switch would reject. For example, "Winner (Incl. O/T)" becomes "winner
            // (incl. o/t)", which contains "incl" and "o/t", so the result is OvertimeIncluded.
            if (description.Contains("incl") && (description.Contains("o/t") || description.Contains("ot")))
            {
                ruleString = GameLengthRuleEnum.OvertimeIncluded.ToString();
            }
            else
            {
                switch (sport)
                {
                    case SportEnum.Tennis:
                        // "Set 1 Winner" becomes "set 1 winner", which does not contain "1st set",
                        // so it falls back to RegularTime; only the exact phrase selects Set1.
                        if(description.Contains("1st set"))
                            ruleString = GameLengthRuleEnum.Set1.ToString();
                        else
                            ruleString = GameLengthRuleEnum.RegularTime.ToString();
                        break;

                    case SportEnum.Baseball:
                        ruleString = GameLengthRuleEnum.RegularTime.ToString();
                        break;

                    case SportEnum.Football:
                        // Either "half time" or "1st half" in the lowercased text selects the
                        // first-half rule.
                        if (description.Contains("half time") || description.Contains("1st half"))
                            ruleString = GameLengthRuleEnum.Half1.ToString();
                        else
                            ruleString = GameLengthRuleEnum.RegularTime.ToString();
                        break;

                    case SportEnum.IceHockey:
                    case SportEnum.Boxing:
                        // Three-outcome markets, as judged by OddsType.HasThreeOutcomes, settle on
                        // regular time. Other ice hockey and boxing markets count overtime.
                        if (OddsType.HasThreeOutcomes(oddsType))
                        {
                            ruleString = GameLengthRuleEnum.RegularTime.ToString();
                        }
                        else
                        {
                            ruleString = GameLengthRuleEnum.OvertimeIncluded.ToString();
                        }
                        break;
                    case SportEnum.Basketball:
                        // Basketball reaches regular time here only when the overtime phrase check
                        // above did not match.
                        ruleString = GameLengthRuleEnum.RegularTime.ToString();
                        break;

                    default:
                        // Any other sport, such as Cricket, throws unless the overtime phrase
                        // check already returned a rule, so callers must pass only supported
                        // sports.
                        throw new ArgumentOutOfRangeException("sport", sport, null);
                }
            }
            return ruleString;
        }

        /// <summary>
        /// oddsType and info are ignored. Tennis maps to "Locked", baseball to "BaseSixtyNine", and
        /// other sports to null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
            {
                return TennisRuleEnum.Locked.ToString();
            }
            else if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.BaseSixtyNine.ToString();
            else
                return null;
        }

        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            if (sport != SportEnum.Tennis)
                return null;

            // info is not lowercased, so the match is case-sensitive: "Total games" gives "Games"
            // but "Total Games" gives null. For tennis, info must not be null.
            return info.Contains("games") ? GameCountRuleEnum.Games.ToString() : null;
        }
    }
}
