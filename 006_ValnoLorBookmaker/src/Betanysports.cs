/*
 * Bookmaker settings with an EST time zone and six supported sports, plus rule methods keyed on
 * the sport and on a lower-cased market label. Game length is resolved only for the labels "game"
 * and, for soccer alone, "1st half"; every other label gives Unknown. Cookies and AffiliateDeal
 * are not overridden here, so they come from the base class.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Betanysports : BookmakerBase
    {
        #region Implementation of IBookmakerEntity

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Betanysports; } }

        public override string AffiliateURL { get { return "https://www.valnolor.com/betanysports"; } }

        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.betanysports.eu"},
        };

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromAbbreviation("EST"); } }

        public override List<SportEnum> SupportedSports
        {
            get { return new List<SportEnum> { SportEnum.Soccer, SportEnum.Tennis, SportEnum.Hockey, SportEnum.Football, SportEnum.Basketball, SportEnum.Baseball }; }
        }
        
        /// <summary>
        /// Tennis gets None and Baseball gets Nine whatever the market; every other sport gets
        /// null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.None.ToString();

            if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.Nine.ToString();

            return null;           
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Lower-casing first makes the label checks below case-insensitive. A null info throws
            // here.
            info = info.ToLower();
            if (info != "1st half" && info != "game")
                return GameLengthEnum.Unknown.ToString();

            // Past the previous check, info is either "game" or "1st half", and this step drops
            // "1st half" for every sport but Soccer. For example, Hockey with "1st Half" ends here
            // as Unknown, while Soccer with "1st Half" reaches the switch and gives Half1.
            if (sport != SportEnum.Soccer && info != "game")
            {
                return GameLengthEnum.Unknown.ToString();
            }

            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Hockey:
                case SportEnum.Football:
                case SportEnum.Baseball:
                    return GameLengthEnum.RegularTime.ToString();

                case SportEnum.Soccer:
                    if (info == "1st half")
                        return GameLengthEnum.Half1.ToString();
                    return GameLengthEnum.RegularTime.ToString();
                // Basketball leaves the switch and falls through to the final Unknown.
                case SportEnum.Basketball:
                    break;
                default:
                    return GameLengthEnum.Unknown.ToString();
            }
            return GameLengthEnum.Unknown.ToString();
        }
        #endregion
    }
}
