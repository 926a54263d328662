/*
 * Describes one bookmaker to the shared BookmakerBase code: its enum identity, affiliate link, one
 * known domain, a language cookie, the Europe/Stockholm time zone and seven supported sports. The
 * rule methods turn a sport into the name of a settlement rule as a string, such as "RegularTime",
 * by calling ToString on the enum member. For basketball the odds type also decides the rule. The
 * game count rule passes straight through to the base class.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Bookmaker.OddsProvider;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class Bet9ja : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get
            {
                return BookmakerEnum.Bet9ja;
            }
        }

        public override string AffiliateURL
        {
            get
            {
                return "https://www.valnolor.com/bet9ja";
            }
        }

        /// <summary>
        /// Each object holds a single list, and KnownDomains returns this same instance on every
        /// read, so an entry a caller adds stays visible to later reads.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
        {
            new DomainInformation() { Domain = "www.bet9ja.com"}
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
                return OlsonTimeZone.GetInstanceFromOlsonName("Europe/Stockholm");
            }
        }

        public override List<SportEnum> SupportedSports
        {
            get 
            {
                // A new list is built on every read, so a caller that edits the result does not
                // change what the next read returns.
                return new List<SportEnum>
                {
                    SportEnum.Boxing,
                    SportEnum.Baseball,
                    SportEnum.IceHockey,
                    SportEnum.Basketball,
                    SportEnum.Football,
                    SportEnum.Tennis,
                    SportEnum.RugbyUnion
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // The description argument is ignored. Any sport without a case here, including ones
            // missing from SupportedSports, gets "Unknown".
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Football:
                case SportEnum.Baseball:
                case SportEnum.RugbyUnion:
                    return GameLengthRuleEnum.RegularTime.ToString();

                case SportEnum.IceHockey:
                case SportEnum.Boxing:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();

                case SportEnum.Basketball:
                    // Only the Win odds type counts overtime for basketball. Every other odds type
                    // for the same game is settled on regular time.
                    if (oddsType == OddsType.Win)
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    else
                        return GameLengthRuleEnum.RegularTime.ToString();

                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Only tennis and baseball have an interruption rule. Every other sport returns null,
            // which callers must treat as having no rule.
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.Start.ToString();

                case SportEnum.Baseball:
                    return BaseballRuleEnum.Action.ToString();

                default:
                    return null;
            }
        }

        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            // Adds no behaviour, so the result is whatever BookmakerBase computes for these
            // arguments.
            return base.GetGameCountRule(sport, oddsType, info);
        }
    }
}
