/*
 * Describes one bookmaker to the shared BookmakerBase framework: its identity, CET time zone,
 * single known domain and soccer as its only supported sport. The two rule methods classify a
 * market first by markers in its lower-cased description text and then by sport. They return
 * GameLengthRule constants or an interruption rule name. BookmakerBase uses TimeZone to derive
 * TZOffsetCET and treats the first KnownDomains entry as DefaultDomain, so _knownDomains must stay
 * non-empty. AutoSurfData carries a market id and a selection id through a JSON round trip.
 */
using System;
using System.Collections.Generic;

using ValnoLor.Common;
using ValnoLor.Common.Constants;

using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class BetOlimp : BookmakerBase
    {
        #region Static header
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.BetOlimp; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/betolimp"; }
        }

        /// <summary>
        /// Returns the same list instance on every call, and BookmakerBase.DefaultDomain reads
        /// index 0 of it.
        /// </summary>
        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        /// <summary>
        /// A fresh instance is looked up on each get. BookmakerBase.getTZOffset subtracts the
        /// Stockholm reference offset from this zone's offset at the current moment.
        /// </summary>
        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("CET"); }
        }

        /// <summary>
        /// A new list is built per call, so Supports(sport) is true only for Soccer.
        /// </summary>
        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>()
                {
                    SportEnum.Soccer
                };
            }
        }
        #endregion

        /// <summary>
        /// ToString and FromString are inverse Newtonsoft calls over the two string properties, so
        /// a value written by one reads back with the same MarketId and SelectionId.
        /// </summary>
        public class AutoSurfData
        {
            public String MarketId
            {
                get;
                set;
            }
            public String SelectionId
            {
                get;
                set;
            }
            public override String ToString()
            {
                return Newtonsoft.Json.JsonConvert.SerializeObject(this);
            }
            public static AutoSurfData FromString(String json)
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<AutoSurfData>(json);
            }
        }

        #region Odds related methods

        /// <summary>
        /// Lower-casing makes the marker checks case-insensitive, but a null description throws
        /// before any sport is looked at. Example: "NHL inc OT" becomes "nhl inc ot" and returns
        /// OvertimeIncluded before the switch is reached.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            description = description.ToLower();
            // Overtime markers are tested before regular-time markers, so a description carrying
            // both yields OvertimeIncluded.
            if (description.Contains("inc ot") || description.Contains("inc o/t") || description.Contains("incl. ot"))
                return GameLengthRule.OvertimeIncluded;
            if (description.Contains("80 mins") || description.Contains("regular time"))
                return GameLengthRule.RegularTime;

            switch (sport)
            {
                case SportEnum.FieldHockey:
                    return GameLengthRule.RegularTime;
                case SportEnum.Tennis:
                    return GameLengthRule.RegularTime;
                case SportEnum.Soccer:
                    return GameLengthRule.RegularTime;
                case SportEnum.Baseball:
                    return GameLengthRule.RegularTime;

                case SportEnum.Basketball:
                case SportEnum.Volleyball:
                case SportEnum.Handball:
                case SportEnum.TableTennis:
                    return GameLengthRule.OvertimeIncluded;

                // Three-outcome odds types and "draw no bet" force RegularTime even for NHL text.
                // Only after that do the US league tags select OvertimeIncluded, and every other
                // ice hockey market is RegularTime.
                case SportEnum.IceHockey:
                    if (OddsType.HasThreeOutcomes(oddsType) || description.Contains("draw no bet"))
                    {
                        return GameLengthRule.RegularTime;
                    }
                    else if (description.Contains("nhl") || description.Contains("ice hockey-us") || description.Contains("ice hockey usa"))
                    {
                        return GameLengthRule.OvertimeIncluded;
                    }
                    return GameLengthRule.RegularTime;
            }
            // Reached by any sport not listed in the switch.
            return GameLengthRule.Unknown;
        }

        /// <summary>
        /// Returns an enum member name as a string, or null for sports without a rule. For
        /// baseball, "-us" anywhere in the lower-cased info picks ReturnsWine, and a null info
        /// throws.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
            {
                return TennisRuleEnum.RetirementLose.ToString();
            }
            else if (sport == SportEnum.Baseball)
            {
                if (info.ToLower().Contains("-us"))
                    return BaseballRuleEnum.ReturnsWine.ToString();
                else
                    return BaseballRuleEnum.ReturnsOnly7InnnigsPlay.ToString();
            }
            return null;
        }

        #endregion
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>{
            new DomainInformation() { Domain = "www.betolimp.com" }
        };
    }
}
