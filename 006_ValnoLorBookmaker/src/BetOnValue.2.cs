/*
 * Configures one bookmaker for the shared base class and adds a nested record carrying the event
 * and odds ids needed to build a direct bet-slip link. The record converts to and from JSON text
 * through Json.NET, so it can travel as one string and be turned back into ids and a URL. The rule
 * lookups choose game-length and interruption rules from the sport, the odds type and the
 * description.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class BetOnValue : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
                                                                     {
                                                                         new DomainInformation
                                                                             {Domain = "www.betonvalue.com"}
                                                                     };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.BetOnValue; }
        }

        public override string DisplayName
        {
            get { return "BetOnValue"; }
        }

        public override string AffiliateURL
        {
            get { return "http://www.betonvalue.com"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override TZ4Net.OlsonTimeZone TimeZone
        {
            get { return TZ4Net.OlsonTimeZone.GetInstanceFromOlsonName("Europe/Stockholm"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                // A fresh list on each call. Golf is included here, and the length rule maps it to
                // RegularTime.
                return new List<SportEnum>
                           {
                               SportEnum.Volleyball,
                               SportEnum.Baseball,
                               SportEnum.Basketball,
                               SportEnum.Hockey,
                               SportEnum.Football,
                               SportEnum.Tennis,
                               SportEnum.Golf
                           };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    return GameLengthRuleEnum.RegularTime;

                case SportEnum.Football:
                    return GameLengthRuleEnum.RegularTime;

                case SportEnum.Basketball:
                    // This test is case-sensitive, runs on the raw description, and comes before
                    // the odds type, so an "NBA" three-way line still gives OvertimeIncluded.
                    // Without a league match, over/under gives OvertimeIncluded, three-way gives
                    // RegularTime and anything else gives OvertimeIncluded. The description must
                    // be non-null for basketball and hockey.
                    if (description.Contains("NBA") || description.Contains("NCAA"))
                        return GameLengthRuleEnum.OvertimeIncluded;
                    if (oddsType == OddsType.OverUnder)
                        return GameLengthRuleEnum.OvertimeIncluded;
                    if (oddsType == OddsType.Threeway)
                        return GameLengthRuleEnum.RegularTime;
                    return GameLengthRuleEnum.OvertimeIncluded;

                case SportEnum.Volleyball:
                    return GameLengthRuleEnum.OvertimeIncluded;

                case SportEnum.Hockey:
                    // The odds type is tested first: three-way, double-chance and
                    // European-handicap lines are regular time even for "NHL" events. Other hockey
                    // lines need the case-sensitive "NHL" text to get OvertimeIncluded.
                    if (oddsType == OddsType.Threeway || oddsType == OddsType.DoubleChance ||
                        oddsType == OddsType.EuropeanHandicap)
                        return GameLengthRuleEnum.RegularTime;
                    if (description.Contains("NHL"))
                        return GameLengthRuleEnum.OvertimeIncluded;
                    return GameLengthRuleEnum.RegularTime;

                case SportEnum.TableTennis:
                case SportEnum.Golf:
                    return GameLengthRuleEnum.RegularTime;

                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime;
            }

            return GameLengthRuleEnum.Unknown;
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // The info and odds type are not read; tennis and baseball each get one fixed rule.
            if (sport == SportEnum.Tennis) return TennisRuleEnum.AlwaysSettled.ToString();
            if (sport == SportEnum.Baseball) return BaseballRuleEnum.InterruptionRule.ToString();
            return null;
        }

        public class BetOnValueAutoSurfData
        {
            public string EventId { get; set; }
            public string OddsId { get; set; }

            /// <summary>
            /// Built from the two ids on each read. For example, EventId "123" and OddsId "456"
            /// give .../#/event/123/coupon/single,456,p,[0]. A null id leaves its slot empty.
            /// </summary>
            public string Url
            {
                get { return string.Format("http://www.betonvalue.com/#/event/{0}/coupon/single,{1},p,[0]", EventId, OddsId); }
            }

            public override string ToString()
            {
                // Json.NET writes the readable public properties, so the output holds EventId,
                // OddsId and the computed Url.
                return JsonConvert.SerializeObject(this);
            }

            public static BetOnValueAutoSurfData FromString(string input)
            {
                // Reads back text produced by ToString. Url has no setter, so any Url in the input
                // is ignored and recomputed from the ids.
                return JsonConvert.DeserializeObject<BetOnValueAutoSurfData>(input);
            }
        }
    }
}
