/*
 * Describes one bookmaker to BookmakerBase: its identity, a tracking-placeholder affiliate URL,
 * session cookies, a London time zone and six supported sports. GetGameLengthRule decides by
 * sport, odds type and case-sensitive league tags in the description. GetGameInterruptionRule
 * fixes one rule for tennis and one for baseball, and null otherwise.
 */
using System;
using System.Collections.Generic;

using ValnoLor.Common;
using ValnoLor.Common.Constants;

using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class BlueSquare : BookmakerBase
    {
        #region Static header
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.BlueSquare; }
        }

        public override String AffiliateURL
        {
            get { return "http://ads.bluesq.com/redirect.aspx?pid=#{RBTRACKING}#&bid=#{RBTRACKING}#"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        /// <summary>
        /// One semicolon-separated string holding language, view and decimal price settings,
        /// returned unchanged on every call.
        /// </summary>
        public override string Cookies
        {
            get { return "FLAGS=bluesquare; IBSXLLANG=en; VIEW_ID=default; PRICE_TYPE=DECIMAL;"; }
        }

        public override OlsonTimeZone TimeZone
        {
            // London trails the Stockholm reference by one hour all year, so TZOffsetCET is -1
            // hour.
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>()
                {
                    SportEnum.Tennis, SportEnum.Soccer, SportEnum.Basketball,SportEnum.Handball, SportEnum.IceHockey,SportEnum.Baseball
                };
            }
        }
        #endregion

        #region Odds related methods

        /// <summary>
        /// Only the basketball and ice hockey branches read description, so a null description
        /// throws only for those sports. League tags are matched case-sensitively.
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
                // "NBA" or "NCAA" in the text wins over odds type. Example: an NCAA Threeway
                // market returns OvertimeIncluded. Without a tag, Threeway alone is RegularTime
                // and every other type is OvertimeIncluded.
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
                // Threeway, DoubleChance and EuropeanHandicap are RegularTime even when the text
                // says NHL. Other odds types are OvertimeIncluded only with the "NHL" tag.
                case SportEnum.IceHockey:
                    if (oddsType == OddsType.Threeway || oddsType == OddsType.DoubleChance || oddsType == OddsType.EuropeanHandicap)
                        // This could be wrong if two bookmakers has a NHL match with different OddsType and one with OT and one without, but OT is rare in this case
                        return GameLengthRule.RegularTime;
                    else if (description.Contains("NHL"))
                        return GameLengthRule.OvertimeIncluded;
    
                    // Ice Hockey-> NHL OT Included, others regular time
                    return GameLengthRule.RegularTime;
                // TableTennis falls into the field hockey branch and returns RegularTime, even
                // though it is absent from SupportedSports.
                case SportEnum.TableTennis:
                case SportEnum.FieldHockey:
                    // Field Hockey-> 60 minutes
                    return GameLengthRule.RegularTime;
                case SportEnum.Baseball:
                    // Baseball-> 9 innings
                    return GameLengthRule.RegularTime;
                // Any sport without a case, such as Volleyball, yields Unknown.
                default:
                    return GameLengthRule.Unknown;
            }
        }

        /// <summary>
        /// Tennis gives RetirementWin and Baseball gives ReturnsWine whatever the odds type or
        /// info. Every other sport gives null.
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
        /// <summary>
        /// The single entry doubles as DefaultDomain, and DefaultDomainComplete builds an http URL
        /// from it.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>{
            new DomainInformation() { Domain = "www.bluesq.com" }
        };
    }
}
