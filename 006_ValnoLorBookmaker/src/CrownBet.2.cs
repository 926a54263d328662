/*
 * Describes one bookmaker to BookmakerBase with a single domain, a UTC time zone and eight
 * supported sports, keeping the base defaults for commission, rounding and limiting.
 * GetGameLengthRule lower-cases the info string first, so its text checks are case-insensitive and
 * a null info throws for every sport. Tennis and baseball have fixed interruption rules, and other
 * sports get null.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class CrownBet : BookmakerBase
    {
        #region array
        /// <summary>
        /// With a single entry, DefaultDomain in the base class resolves to it.
        /// </summary>
        readonly List<DomainInformation> _knownDomains
            = new List<DomainInformation>
                  {
                      new DomainInformation { Domain = "crownbet.com.au" },
                  };

        public CrownBet()
        {
        }

        #endregion array

        #region Properties

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.CrownBet; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/crownbet"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get
            {
                return _knownDomains;
            }
        }

        #endregion Properties

        #region Reflected Methods

        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromAbbreviation("UTC");
            }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                       {
                           SportEnum.Basketball,
                           SportEnum.Baseball,
                           SportEnum.Handball,
                           SportEnum.Icehockey,
                           SportEnum.Soccer,
                           SportEnum.Tennis,
                           SportEnum.Fighting,
                           SportEnum.Tabletennis,
                       };
            }
        }
        /// <summary>
        /// Handball, basketball and baseball always count overtime here, whatever the odds type.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            info = info.ToLower();
            switch (sport)
            {
                case SportEnum.Handball:
                case SportEnum.Basketball:
                case SportEnum.Baseball:
                    return GameLengthRule.OvertimeIncluded.ToString();

                // For ice hockey, "inc ot" or "nhl" anywhere in the lower-cased info gives
                // OvertimeIncluded; "NHL - Money Line" matches through "nhl". Otherwise the result
                // is RegularTime regardless of odds type.
                case SportEnum.Icehockey:
                    if (info.Contains("inc ot"))
                        return GameLengthRule.OvertimeIncluded.ToString();
                    if (info.Contains("nhl")) //SP80396512
                        return GameLengthRule.OvertimeIncluded.ToString();
                    return GameLengthRule.RegularTime.ToString();

                case SportEnum.Soccer:
                case SportEnum.Tennis:
                    return GameLengthRule.RegularTime.ToString();

                // Sports without a case, including fighting and table tennis, yield Unknown.
                default:
                    return GameLengthRule.Unknown.ToString();
            }
        }

        /// <summary>
        /// oddsType and info are not read; only the sport decides.
        /// </summary>
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.MatchSettled.ToString();
            else if (sport == SportEnum.Baseball)
            {
                return BaseballRuleEnum.FirstPitch.ToString();
            }

            return null;
        }
        #endregion Reflected Methods
    }
}
