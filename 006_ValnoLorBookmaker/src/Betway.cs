/*
 * Describes a bookmaker with two known domains and maps its markets to rule strings. A first-half
 * marker wins, three-outcome odds types are regular time, and the remaining cases are fixed per
 * sport. A nested payload class round-trips an odds id and an outcome identifier through JSON:
 * ToString writes it and Deserialize reads it back.
 */
using Newtonsoft.Json;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using System.Collections.Generic;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Betway : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Betway; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/betway"; } }
        /// <summary>
        /// The second domain sets SupportedToStep to Step1, while the first leaves that property at
        /// its default.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation
                {
                    Domain = "sports.betway.com", 
                },
                new DomainInformation
                {
                    Domain = "sports.betway.se",
                    SupportedToStep = AutoSurfType.Step1,
                }
            };
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override string Cookies { get { return "lang=GB;"; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromAbbreviation("CET"); } }
        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                {
                    SportEnum.AmericanFootball,
                    SportEnum.Rugby,
                    SportEnum.Baseball,
                    SportEnum.Basketball,
                    SportEnum.Hockey,
                    SportEnum.Volleyball,
                    SportEnum.Handball,
                    SportEnum.Bandy,
                    SportEnum.Soccer,
                    SportEnum.Tennis,
                };
            }
        }
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // The description must not be null. The test is case-sensitive, so '1st-half' must
            // appear exactly in that form.
            if (description.Contains("1st-half"))
                return GameLengthRule.Half1;

            // This check runs before the sport switch, so a three-outcome market is regular time
            // even for basketball or American football.
            if (OddsType.HasThreeOutcomes(oddsType))
                return GameLengthRule.RegularTime;

            switch (sport)
            {
                case SportEnum.Soccer:
                case SportEnum.Tennis:
                case SportEnum.Handball:
                case SportEnum.Rugby:
                case SportEnum.Baseball:
                case SportEnum.Bandy:
                case SportEnum.Volleyball:
                    return GameLengthRule.RegularTime;
                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
                    // Any basketball or American football market that is not three-outcome returns
                    // OvertimeIncluded.
                    return GameLengthRule.OvertimeIncluded;
                case SportEnum.Hockey:
                    return GameLengthRule.RegularTime;
            }

            return GameLengthRule.Unknown;
        }
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Final.ToString();
    
            // Baseball is PPick whatever info holds, and tennis is Final.
            if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.PPick.ToString();

            return null;
        }
        /// <summary>
        /// Small JSON payload for one selection, written by ToString and read back by Deserialize
        /// through Json.NET.
        /// </summary>
        public class AutoSurfData
        {
            /// <summary>
            /// There is no parameterless constructor, so Json.NET builds the object through this
            /// one, matching oddsId and outcomeIdentifier to the JSON properties by name.
            /// </summary>
            public AutoSurfData(string oddsId, string outcomeIdentifier)
            {
                OddsId = oddsId;
                OutcomeIdentifier = outcomeIdentifier;
            }
            
            public string OddsId { get; set; }
            public string OutcomeIdentifier { get; set; }

            public static AutoSurfData Deserialize(string serialized)
            {
                // Round trip: ToString on ('A','B') gives {"OddsId":"A","OutcomeIdentifier":"B"},
                // and this method turns that text back into an equal object.
                return JsonConvert.DeserializeObject<AutoSurfData>(serialized);
            }

            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }
        }
    }
}
