/*
 * Supplies this bookmaker's fixed settings to BookmakerBase: domains, display name, affiliate
 * link, CET time zone and supported sports. GetGameLengthRule maps a sport plus an info code or
 * text to a length rule. It checks codes for baseball, basketball and soccer and a phrase for ice
 * hockey. GetGameInterruptionRule gives the tennis and baseball rules and null otherwise. No
 * member changes state; the domain list is the only stored value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ValnoLor.Bookmaker
{
    public class Mybet : BookmakerBase
    {
        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                                                             {
                                                                 new DomainInformation
                                                                     {
                                                                         Domain = "www.mybet.com"
                                                                     }
                                                             };
        #region Overrides of Bookmaker

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Mybet; }
        }

        public override string DisplayName
        {
            get { return "Mybet"; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/mybet"; }
        }

        public override OlsonTimeZone TimeZone
        {
            // Resolved by Olson name each time it is read, not through an abbreviation lookup.
            get { return OlsonTimeZone.GetInstanceFromOlsonName("CET"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // A new list on each read. FootballUSA is absent here even though
                // GetGameLengthRule has a case for it.
                return new List<SportEnum>()
                           {
                               SportEnum.Baseball,
                               SportEnum.Basketball,
                               SportEnum.IceHockey,
                               SportEnum.Soccer,
                               SportEnum.Tennis
                           };
            }
        }

        /// <summary>
        /// info is used as given, without lower-casing. The ice hockey branch calls string.Contains
        /// on it, which is case-sensitive and needs info to be non-null there.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.FootballUSA:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Baseball:


                    // Two info codes switch baseball to OvertimeIncluded. Any other info stays
                    // RegularTime.
                    if (StringHelper.EqualsAny(info, new string[] { "BBTS", "BBPS" }))
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Basketball:
                    // The reverse of baseball: the two listed codes force RegularTime, and
                    // everything else counts overtime.
                    if (StringHelper.EqualsAny(info, new string[] { "BA3W", "BAEH" }))
                        return GameLengthRuleEnum.RegularTime.ToString();
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.IceHockey:

                    // Three-outcome odds are checked before the phrase, so a three-way market is
                    // RegularTime even if info says overtime is included.
                    if (OddsType.HasThreeOutcomes(oddsType))
                        return GameLengthRuleEnum.RegularTime.ToString();
                    if (info.Contains("incl. OT"))
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Soccer:
                    // Any of these codes found in info marks a first-half market and gives Half1.
                    // Otherwise the full match's RegularTime applies.
                    if (StringHelper.ContainsAny(info, new string[] { "H1RS", "1DNOB", "1DBLC", "OUH1" })) //matchinfo like d5:  "H1RS" 1st half result+score" "1DBLC" 1st half betting lines w/ correspond 2nd half lines  "1DNOB" 1st half betting lines w/ no corresponding 2nd half lines  "OUH1" - "1st half," "1st half - corners," "1st half - specials,"
                        return GameLengthRuleEnum.Half1.ToString();
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Tennis:
                    return GameLengthRuleEnum.RegularTime.ToString();

                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        /// <summary>
        /// Only Tennis and Baseball return from inside the switch. Every other sport falls out of
        /// it to null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.MatchResult.ToString();
                case SportEnum.Baseball:
                    return BaseballRuleEnum.FirstPitch.ToString();

            }
            return null;
        }
        #endregion
    }
}
