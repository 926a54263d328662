/*
 * Sets one bookmaker's identity, affiliate link, single known domain, UTC time zone and eight
 * supported sports. It maps a sport, plus a free-text info string for basketball, to settlement
 * rule names. Only tennis and baseball get a non-null interruption rule.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ValnoLor.Bookmaker.OddsProvider;
using ValnoLor.Common;
using TZ4Net;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class CrownBet : BookmakerBase
    {
        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.CrownBet; }

        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/crownbet"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        /// <summary>
        /// One list per object, returned as the same instance by KnownDomains.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
        {
            new DomainInformation() {Domain = "crownbet.com.au"}
        };

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); }
        }

        public override List<SportEnum> SupportedSports
        {
            // A fresh list is created on each read, so changes a caller makes to it do not
            // persist.
            get { return new List<SportEnum> { SportEnum.Boxing, SportEnum.Baseball, SportEnum.IceHockey, SportEnum.Basketball, SportEnum.Football, SportEnum.Tennis, SportEnum.MMA, SportEnum.Cricket }; }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // info must not be null, because it is lowercased before any sport is checked. This
            // applies even to sports that never read it.
            info = info.ToLower();

            // Cricket and MMA are listed in SupportedSports but have no case below, so they fall
            // to "Unknown".
            switch (sport)
            {
                case SportEnum.IceHockey:
                case SportEnum.Boxing:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();

                case SportEnum.Basketball:
                    // Basketball counts overtime only when the lowercased info contains "inc ot"
                    // or "nba". Otherwise it settles on regular time.
                    if (info.Contains("inc ot"))
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    else if (info.Contains("nba"))
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    else
                        return GameLengthRuleEnum.RegularTime.ToString();

                case SportEnum.Tennis:
                case SportEnum.Football:
                    return GameLengthRuleEnum.RegularTime.ToString();

                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // oddsType and info are ignored. Tennis maps to "Locked", baseball to "Refund", and
            // everything else to null.
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Locked.ToString();
            else if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.Refund.ToString();
            else
                return null;
        }


    }
}
