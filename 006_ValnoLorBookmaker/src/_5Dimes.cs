/*
 * Describes one bookmaker on New York time, with one domain and login page, a three-decimal odds
 * format and an affiliate link built from DisplayName. _5DimesOddsInfo is a serializable record of
 * sport type, subtype, rotation number and two flags. Each rule method lower-cases its text
 * argument first and then matches it: game length uses league prefixes and bracketed tags for
 * hockey, game count uses tennis market wording, and interruption uses exact baseball league
 * names.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class _5Dimes : BookmakerBase
    {
        /// <summary>
        /// The attribute lets serialisers that require [Serializable] handle this type; the five
        /// auto-properties are its whole state.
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

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.5dimes.eu", LoginUrl = "http://www.5dimes.eu/loginFrame.asp"}
        };

        public override string DisplayName
        {
            get {
                return "5Dimes";
            }
        }

        public override Common.Constants.BookmakerEnum NameEnum
        {
            get
            {
                return Common.Constants.BookmakerEnum._5Dimes;
            }
        }

        public override string AffiliateURL
        {
            get
            {
                // Built from DisplayName on each read, so the path ends in "5dimes", and changing
                // DisplayName changes the link.
                return "https://www.valnolor.com/" + DisplayName.ToLower();
            }
        }

        public override bool AffiliateDeal
        {
            get
            {
                return true;
            }
        }

        public override List<DomainInformation> KnownDomains
        {
            get
            {
                return _knownDomains;
            }
        }

        public override string OddsFormat
        {
            get
            {
                return Common.Constants.Format.ODDSFORMAT_3DECIMALS;
            }
        }

        public override OlsonTimeZone TimeZone
        {
            get
            {
                return OlsonTimeZone.GetInstanceFromOlsonName("America/New_York");
            }
        }

        public override List<Common.Constants.SportEnum> SupportedSports
        {
            get
            {
                return new List<Common.Constants.SportEnum>
                {
                    Common.Constants.SportEnum.AmericanFootball,
                    Common.Constants.SportEnum.Baseball,
                    Common.Constants.SportEnum.Basketball,
                    Common.Constants.SportEnum.Hockey,
                    Common.Constants.SportEnum.Soccer,
                    Common.Constants.SportEnum.Tennis,
                    Common.Constants.SportEnum.MixedMartialArts
                };
            }
        }

        public override string GetGameLengthRule(Common.Constants.SportEnum sport, string oddsType, string description)
        {
            // Lower-cased first, so a null description throws, and every literal tested below is
            // lower-case.
            description = description.ToLowerInvariant();
            switch (sport)
            {
                case Common.Constants.SportEnum.AmericanFootball:
                    return Common.Constants.HockeyRuleEnum.OvertimeIncluded.ToString();
                case Common.Constants.SportEnum.Baseball:
                    return Common.Constants.BaseballRuleEnum.RegularTime.ToString();
                case Common.Constants.SportEnum.Basketball:
                    return Common.Constants.SoccerRuleEnum.OvertimeIncluded.ToString();
                case Common.Constants.SportEnum.Hockey:
                    // The description must start with one of these league prefixes. After that,
                    // "(1st 60 min)" anywhere picks regular time and anything else includes
                    // overtime, so "nhl - team a (1st 60 min)" gives RegularTime.
                    if (description.StartsWith("nhl") || description.StartsWith("ncaa") ||
                        description.StartsWith("college") || description.StartsWith("ahl") ||
                        description.StartsWith("wcha") || description.StartsWith("ecac"))
                    {
                        if (description.Contains("(1st 60 min)"))
                            return Common.Constants.HockeyRuleEnum.RegularTime.ToString();
                        return Common.Constants.HockeyRuleEnum.OvertimeIncluded.ToString();
                    }
                    // Other hockey descriptions include overtime only when they mention iihf or
                    // international and also carry an (outright) or (advances) tag. Everything
                    // else, including untagged international games, falls through to RegularTime.
                    if (description.Contains("iihf") || description.Contains("international"))
                    {
                        if (description.Contains("(outright)") || description.Contains("(advances)"))
                        {
                            return Common.Constants.HockeyRuleEnum.OvertimeIncluded.ToString();
                        }
                    }
                    return Common.Constants.HockeyRuleEnum.RegularTime.ToString();
                case Common.Constants.SportEnum.Soccer:
                    // For soccer only the Win odds type counts overtime; every other type uses
                    // regular time.
                    if (oddsType == Common.Constants.OddsType.Win) return Common.Constants.HockeyRuleEnum.OvertimeIncluded.ToString();
                    return Common.Constants.HockeyRuleEnum.RegularTime.ToString();
                case Common.Constants.SportEnum.Tennis:
                case Common.Constants.SportEnum.MixedMartialArts:
                    return Common.Constants.TennisRuleEnum.RegularTime.ToString();
                default:
                    return Common.Constants.Rule.Unknown;
            }
        }

        public override string GetGameCountRule(Common.Constants.SportEnum sport, string oddsType, string info)
        {
            // Lower-cased up front, so a null info throws even for non-tennis sports. "games won"
            // is tested before "sets won", so text containing both gives Games.
            info = info.ToLowerInvariant();
            switch (sport)
            {
                case Common.Constants.SportEnum.Tennis:
                    if (info.Contains("games won")) return Common.Constants.TennisRuleEnum.Games.ToString();
                    if (info.Contains("sets won")) return Common.Constants.TennisRuleEnum.Sets.ToString();

                    break;
            }
            return null;
        }

        public override string GetGameInterruptionRule(Common.Constants.SportEnum sport, string oddsType, string info)
        {
            // Lower-cased first, so a null info throws. Baseball then uses whole-string equality:
            // "MLB" matches, but "mlb playoffs" does not and falls to OtherLeagues.
            info = info.ToLowerInvariant();
            switch (sport)
            {
                case Common.Constants.SportEnum.Baseball:
                    if (info.Equals("mlb") || info.Equals("ncaa") || info.Equals("college") )
                        return Common.Constants.BaseballRuleEnum.MajorLeague.ToString();
                    return Common.Constants.BaseballRuleEnum.OtherLeagues.ToString();
                case Common.Constants.SportEnum.Tennis:
                    return Common.Constants.TennisRuleEnum.Unknown.ToString();
            }
            return null;
        }
    }
}
