/*
 * Configures a bookmaker with a display name distinct from its identifier, a language cookie, a
 * Europe/London time zone and six supported sports. Its game length rule tolerates a null info
 * string. It first looks for an overtime phrase in any case. It then decides by sport, using odds
 * type and an uppercase "OT" marker for ice hockey, boxing and basketball.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Bookmaker.OddsProvider;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class _1xStavka : BookmakerBase
    {
        /// <summary>
        /// KnownDomains returns this same list instance on every read.
        /// </summary>
        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
        {
            new DomainInformation() { Domain = "www._1xStavka.ru" }
        };

        #region Implementation of BookmakerBase

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum._1xStavka; }
        }

        /// <summary>
        /// Overrides the name shown to users, since the class name has a leading underscore.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return "1xStavka";
            }
        }

        public override string AffiliateURL
        {
            get { return this.DefaultDomainComplete; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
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
                return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London");
            }
        }

        public override List<SportEnum> SupportedSports
        {
            get 
            {
                return new List<SportEnum>() {
                    SportEnum.Boxing,
                    SportEnum.Baseball,
                    SportEnum.IceHockey,
                    SportEnum.Basketball,
                    SportEnum.Football,
                    SportEnum.Tennis
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            //bookmaker could have included no "depth" rule info
            string sInfo = info == null ? string.Empty : info.ToLowerInvariant();

            // Lowercasing makes this phrase match case-insensitive. A match returns before the
            // sport is examined, so it overrides every sport rule below.
            if (sInfo.Contains("including overtime"))
                return GameLengthRuleEnum.OvertimeIncluded.ToString();

            switch (sport)
            {
                case SportEnum.IceHockey:
                case SportEnum.Boxing:
                case SportEnum.Basketball:
                    // Three-outcome markets always settle on regular time. Otherwise the
                    // original-case info is searched, so "Winner OT" counts overtime, while
                    // "Winner ot" does not and gives RegularTime.
                    if (OddsType.HasThreeOutcomes(oddsType))
                        return GameLengthRuleEnum.RegularTime.ToString();
                    else if (info != null && info.Contains("OT"))
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    else
                        return GameLengthRuleEnum.RegularTime.ToString();


                // Cricket, MMA and rugby league get a rule here even though they are not in
                // SupportedSports.
                case SportEnum.Tennis:
                case SportEnum.Football:
                case SportEnum.Cricket:
                case SportEnum.MMA:
                case SportEnum.RugbyLeague:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();

                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }
        }

        /// <summary>
        /// Tennis maps to "Action" and baseball to "BaseSixtyNine". Any other sport gives null.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Action.ToString();
            else if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.BaseSixtyNine.ToString();
            else
                return null;
        }

        #endregion
    }
}
