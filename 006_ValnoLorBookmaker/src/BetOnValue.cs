/*
 * Describes one bookmaker to BookmakerBase: its identity, display name, Stockholm time zone, one
 * known domain and seven supported sports. GetGameLengthRule decides purely by sport, odds type
 * and case-sensitive league tags in the description, with no generic text markers.
 * GetGameInterruptionRule ignores its info argument. BetOnValueAutoSurfData turns an event id and
 * an odds id into a coupon URL and round-trips through JSON.
 */
using System;
using System.Collections.Generic;

using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;

using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class BetOnValue : BookmakerBase
    {
        #region Static header
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.BetOnValue; }
        }

        /// <summary>
        /// Replaces the base default, which would return NameEnum.ToString().
        /// </summary>
        public override String DisplayName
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

        /// <summary>
        /// This is the same zone as BookmakerBase.ReferenceTimeZone, so TZOffsetCET works out to
        /// zero all year.
        /// </summary>
        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/Stockholm"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>()
                {
                    SportEnum.Handball,
                    SportEnum.Baseball,
                    SportEnum.Basketball,
                    SportEnum.IceHockey,
                    SportEnum.Soccer,
                    SportEnum.Tennis,
                    SportEnum.FieldHockey
                };
            }
        }

        #endregion

        #region Odds related methods

        /// <summary>
        /// Matching is case-sensitive ("NBA", "NHL"), and description is only dereferenced in the
        /// basketball and ice hockey branches, so a null description throws only there.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, String oddsType, String description)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    // Tennis-> Regular time
                    return GameLengthRule.RegularTime;
                case SportEnum.Soccer:
                    // Soccer-> Regular time
                    return GameLengthRule.RegularTime;
                // League tags win over odds type, so an NBA Threeway market is OvertimeIncluded.
                // Without a tag, Threeway is RegularTime and every other type, OverUnder included,
                // is OvertimeIncluded.
                case SportEnum.Basketball:
                    if (description.Contains("NBA") || description.Contains("NCAA"))
                        return GameLengthRule.OvertimeIncluded;
                    else if (oddsType == OddsType.OverUnder)
                        return GameLengthRule.OvertimeIncluded;
                    else if (oddsType == OddsType.Threeway)
                        return GameLengthRule.RegularTime;
  
                    // Basketball-> OT Included
                    return GameLengthRule.OvertimeIncluded;
                case SportEnum.Handball:
                    // Handball-> Varying times
                    return GameLengthRule.OvertimeIncluded;
                // Threeway, DoubleChance and EuropeanHandicap give RegularTime even for NHL. Any
                // other odds type is OvertimeIncluded only when "NHL" appears, otherwise
                // RegularTime.
                case SportEnum.IceHockey:
                    if (oddsType == OddsType.Threeway || oddsType == OddsType.DoubleChance || oddsType == OddsType.EuropeanHandicap)
                        // This could be wrong if two bookmakers has a NHL match with different OddsType and one with OT and one without, but OT is rare in this case
                        return GameLengthRule.RegularTime;
                    else if (description.Contains("NHL"))
                        return GameLengthRule.OvertimeIncluded;
    
                    // Ice Hockey-> NHL OT Included, others regular time
                    return GameLengthRule.RegularTime;
                // TableTennis shares the field hockey branch and gets RegularTime, although it is
                // not in SupportedSports.
                case SportEnum.TableTennis:
                case SportEnum.FieldHockey:
                    // Field Hockey-> 60 minutes
                    return GameLengthRule.RegularTime;
                case SportEnum.Baseball:
                    // Baseball-> 9 innings
                    return GameLengthRule.RegularTime;
                default:
                    return GameLengthRule.Unknown;
            }
        }

        /// <summary>
        /// Fixed per sport: Tennis gives RetirementWin, Baseball gives ReturnsWine, and every other
        /// sport gives null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
            {
                return TennisRuleEnum.RetirementWin.ToString();
            }
            else if (sport == SportEnum.Baseball)
            {
                return BaseballRuleEnum.ReturnsWine.ToString();
            }
            return null;
        }

        #endregion
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>{
            new DomainInformation() { Domain = "www.betonvalue.com" }
        };

        /// <summary>
        /// Url is computed on each read, placing EventId in the event path segment and OddsId after
        /// "single,". Because it has only a getter, Newtonsoft writes it in ToString but sets
        /// nothing from it in FromString.
        /// </summary>
        public class BetOnValueAutoSurfData
        {
            public String EventId { get; set; }
            public string OddsId { get; set; }

            public string Url
            {
                get { return string.Format("http://www.betonvalue.com/#/event/{0}/coupon/single,{1},p,[0]", EventId, OddsId); }
            }

            public override String ToString()
            {
                return Newtonsoft.Json.JsonConvert.SerializeObject(this);
            }
            public static BetOnValueAutoSurfData FromString(string input)
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<BetOnValueAutoSurfData>(input);
            }
        }
    }
}
