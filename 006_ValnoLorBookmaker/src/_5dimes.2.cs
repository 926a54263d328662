/*
 * Describes one bookmaker through fixed BookmakerBase overrides, including a login page, a
 * three-decimal odds format and a US Eastern time zone. It also overrides GetGameCountRule, which
 * the other bookmakers here do not. All three rule methods lowercase their text argument first, so
 * a null argument throws in each of them. GetGameLengthRule reads Football from the description
 * prefix and bracketed phrases. The count and interruption rules compare info against fixed
 * phrases or whole values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Odds;
using ValnoLor.Common.Sports;
using ValnoLor.Logging;

using TZ4Net;
using ValnoLor.Bookmaker.Base;

namespace ValnoLor.Bookmaker
{
    public class _5Dimes : BookmakerBase
    {
        /// <summary>
        /// Holds only auto-properties with no logic; the Serializable attribute lets instances go
        /// through .NET runtime serialisation.
        /// </summary>
        [Serializable]
        public class _5DimesOddsInfo
        {
            public string SportType { get; set; }
            public string SportSubType { get; set; }
            public int RotationNumber { get; set; }
            public bool Reduced { get; set; }
            public bool AmericanSport { get; set; }
        }

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() {
            new DomainInformation(){ Domain = "www.5dimes.eu", LoginUrl = "http://www.5dimes.eu/loginFrame.asp"},
        };

        public override string DisplayName
        {
            get { return "5Dimes"; }
        }

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum._5Dimes; }
        }

        public override string AffiliateURL
        {
            get { return "http://affiliates.5dimes.com/tracking/Affiliate.asp?AffID=AFFILIATE_ID&mediaTypeID=220&AffUrlID=3217"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override string OddsFormat
        {
            get { return ValnoLor.Common.Constants.Format.ODDSFORMAT_3DECIMALS; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("America/New_York"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>() { SportEnum.Boxing, SportEnum.Baseball, SportEnum.Cricket, SportEnum.Football, SportEnum.Golf, SportEnum.Tennis };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Makes the prefix and phrase checks case-insensitive; a null description throws here
            // for every sport.
            description = description.ToLowerInvariant();

            switch (sport)
            {
                case SportEnum.Boxing:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Cricket:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Football:
                    // Descriptions starting with "nhl" or "ncaa" include overtime unless they
                    // contain "(1st 60 min)"; for example, "NHL - Boston (1st 60 min)" becomes
                    // "nhl - boston (1st 60 min)" and gives RegularTime.
                    if (description.StartsWith("nhl") || description.StartsWith("ncaa"))
                    {
                        if (description.Contains("(1st 60 min)"))
                        {
                            return GameLengthRuleEnum.RegularTime.ToString();
                        }
                        else
                        {
                            return GameLengthRuleEnum.OvertimeIncluded.ToString();
                        }
                    }
                    else
                    {
                        // Any other football description is regular time unless both tests hold:
                        // it mentions "iihf" or "international", and it also contains "(outright)"
                        // or "(advances)".
                        if (description.Contains("iihf") || description.Contains("international"))
                        {
                            if (description.Contains("(outright)") || description.Contains("(advances)"))
                            {
                                return GameLengthRuleEnum.OvertimeIncluded.ToString();
                            }
                        }

                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
                case SportEnum.Golf:
                    if (oddsType == OddsTypeEnum.Win) return GameLengthRuleEnum.OvertimeIncluded.ToString(); // 5DIMES has a 2nd column "(including OT)" 
                    // Every golf odds type other than Win is regular time.
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Tennis:
                    return GameLengthRuleEnum.RegularTime.ToString();
            }
            return "Unknown";
        }

        /// <summary>
        /// Only Tennis is classified, and "games won" is tested before "sets won", so text
        /// containing both gives Games; every other case returns null.
        /// </summary>
        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            info = info.ToLowerInvariant();

            switch (sport)
            {
                case SportEnum.Tennis:
                    if (info.Contains("games won")) return GameCountRuleEnum.Games.ToString();
                    else if (info.Contains("sets won")) return GameCountRuleEnum.Sets.ToString();
                    else
                    {
                        return null;
                    }
            }

            return null;
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Values are compared whole with Equals after lowercasing, so "MLB" matches but "mlb
            // playoffs" does not and gets NineInnings.
            info = info.ToLowerInvariant();

            switch (sport)
            {
                case SportEnum.Baseball:
                    if (info.Equals("mlb") || info.Equals("ncaa") || info.Equals("college")) return BaseballRuleEnum.FiveInnings.ToString();
                    return BaseballRuleEnum.NineInnings.ToString();
                case SportEnum.Tennis:
                    // Tennis maps to WalkOver, unlike the TeamWithMostSetsWin rule the other
                    // bookmakers here return.
                    return TennisRuleEnum.WalkOver.ToString();
            }

            // Sports other than Baseball and Tennis get no interruption rule, though info is still
            // lowercased first.
            return null;
        }
    }
}
