/*
 * Describes one bookmaker to the shared framework: identity, a referral link taken from the base
 * class, one domain, an English-language cookie, a London time zone and seven supported sports.
 * GetGameLengthRule first looks for overtime or regular-time phrases in the market description and
 * falls back to a per-sport rule only when none match. GetGameInterruptionRule decides baseball
 * from a marker in the info text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class StanJames : BookmakerBase
    {
        #region Base members

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Stanjames; }
        }

        public override string AffiliateURL
        {
            // Uses the base class DefaultDomainComplete value as the referral link.
            get { return DefaultDomainComplete; }
        }

        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                                                    {
                                                        new DomainInformation {Domain = "www.stanjames.com"}
                                                    };

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override string Cookies
        {
            get { return "lang=GB;"; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        #endregion

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                           {
                               SportEnum.Handball,
                               SportEnum.Baseball,
                               SportEnum.Basketball,
                               SportEnum.IceHockey,
                               SportEnum.Rugby,
                               SportEnum.Soccer,
                               SportEnum.Tennis
                           };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // description must not be null, or ToLower throws.
            description = description.ToLower();

            // Phrases decide before the sport, and an overtime marker wins because it is checked
            // first. A description containing both "inc ot" and "regular time" gives
            // OvertimeIncluded, and "80 mins" counts as regular time.
            if (description.Contains("inc ot") || description.Contains("inc o/t") || description.Contains("incl. ot"))
                return GameLengthRule.OvertimeIncluded;
            if (description.Contains("80 mins") || description.Contains("regular time")) return GameLengthRule.RegularTime;

            // Rugby is supported but has no case, so without a matching phrase it yields Unknown.
            // Volleyball, darts and table tennis have cases though they are not in
            // SupportedSports.
            switch (sport)
            {
                case SportEnum.Volleyball:
                    return GameLengthRule.RegularTime;
                case SportEnum.Tennis:
                    return GameLengthRule.RegularTime;
                case SportEnum.Soccer:
                    return GameLengthRule.RegularTime;
                case SportEnum.Baseball:
                    return GameLengthRule.RegularTime;
                case SportEnum.Basketball:
                case SportEnum.Handball:
                case SportEnum.Darts:
                case SportEnum.TableTennis:
                    return GameLengthRule.OvertimeIncluded;
                // Once no phrase matched, ice hockey returns RegularTime for every odds type.
                case SportEnum.IceHockey:
                    if (OddsType.HasThreeOutcomes(oddsType) || description.Contains("draw no bet"))
                    {
                        return GameLengthRule.RegularTime;
                    }
                    return GameLengthRule.RegularTime;
                default:
                    return GameLengthRule.Unknown;
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
            {
                return TennisRuleEnum.MustBeCompleted.ToString();
            }
            else if (sport == SportEnum.Baseball)
            {
                // For baseball, info containing "-us" in any case gives AnyTeamThrows and other
                // text gives MustFinish. info must not be null here.
                if (info.ToLower().Contains("-us"))
                    return BaseballRuleEnum.AnyTeamThrows.ToString();
                else
                    return BaseballRuleEnum.MustFinish.ToString();
            }
            else
                return null;
        }
    }
}
