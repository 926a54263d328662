/*
 * Configures one named bookmaker: its domain, an affiliate link, three-decimal odds, an empty
 * cookie string, the Europe/London time zone and eight supported sports. Game length is read first
 * from the info text, looking for explicit regular-time or overtime wording, and falls back to a
 * per-sport default. Tennis interruptions use the retirement rule and baseball always uses the
 * set-at-start rule, whatever the odds type or info.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Youwin : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
        {
            new DomainInformation() { Domain = "www.youwin.com" }
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Youwin; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/youwin"; }
        }

        public override string OddsFormat
        {
            get { return Format.ODDSFORMAT_3DECIMALS; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        /// <summary>
        /// Returns an empty string, not null.
        /// </summary>
        public override string Cookies
        {
            get { return ""; }
        }

        public override OlsonTimeZone TimeZone
        {
            // Europe/London follows UK daylight saving, so its offset from UTC moves by an hour
            // between winter and summer, unlike the UTC sources.
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/London"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>()
                {
                    SportEnum.Tennis,
                    SportEnum.Soccer,
                    SportEnum.Icehockey,
                    SportEnum.Handball,
                    SportEnum.Basketball,
                    SportEnum.Baseball,
                    SportEnum.Americanfootball,
                    SportEnum.Volleyball,
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // These case-sensitive checks run before the sport. So "Handball - regular time" is
            // RegularTime even though handball defaults to OvertimeIncluded, and "Regular Time"
            // with capitals does not match. A null info throws.
            if (info.Contains("regular time"))
                return GameLengthRuleEnum.RegularTime.ToString();
            else if (info.Contains("overtime included"))
                return GameLengthRuleEnum.OvertimeIncluded.ToString();

            switch (sport)
            {
                case SportEnum.Soccer:
                case SportEnum.Tennis:
                case SportEnum.Volleyball:
                case SportEnum.Americanfootball:
                case SportEnum.Baseball:
                    {
                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
                case SportEnum.Icehockey:
                case SportEnum.Handball:
                    {
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    }
                case SportEnum.Basketball:
                    {
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    }
            }

            // Reached for sports outside the switch, for example MiscSports, when the info text
            // named no rule.
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // oddsType and info are ignored; only the sport decides the rule, and other sports get
            // null.
            switch (sport)
            {
                case SportEnum.Tennis:
                    {
                        return TennisRuleEnum.Retirement.ToString();
                    }
                case SportEnum.Baseball:
                    {
                        return BaseballRuleEnum.SetOnlyAtStart.ToString();
                    }
            }

            return null;
        }
    }
}
