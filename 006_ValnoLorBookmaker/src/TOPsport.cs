/*
 * Bookmaker settings for a book on Vilnius time, with six supported sports and rule methods. Game
 * length checks the description for explicit time markers first, then three-outcome odds types,
 * then falls back to a per-sport default. The interruption rule depends on the sport alone.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class TOPsport : BookmakerBase
    {
        #region Implementation of IBookmakerEntity

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.TOPsport; } }

        public override string AffiliateURL { get { return "https://www.valnolor.com/topsport"; } }

        readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "en.topsport.lt"},
        };

        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("Europe/Vilnius"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                {
                    SportEnum.Football, SportEnum.Baseball, SportEnum.Hockey, SportEnum.Basketball, SportEnum.Soccer,
                    SportEnum.Tennis
                };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // The description is not lower-cased, so matching is case-sensitive and "Regular Time"
            // does not match here. A null description throws.
            if (description.Contains("regular time") || description.Contains("full time"))
                return GameLengthEnum.RegularTime.ToString();

            // Regular-time markers win over overtime markers when a description holds both.
            if (description.Contains("overtime included") || description.Contains("including ot"))
                return GameLengthEnum.OvertimeIncluded.ToString();


            // Three-outcome odds types are RegularTime for every sport once no marker has matched.
            if (OddsType.HasThreeOutcomes(oddsType))
                return GameLengthEnum.RegularTime.ToString();

            // Defaults when no marker matched. For example, Hockey with an odds type that is not
            // three-outcome and a plain description gives OvertimeIncluded; sports outside the
            // switch give Unknown.
            switch (sport)
            {
                case SportEnum.Tennis:
                case SportEnum.Soccer:
                case SportEnum.Basketball:
                case SportEnum.Baseball:
                    return GameLengthEnum.RegularTime.ToString();

                case SportEnum.Hockey:
                case SportEnum.Football:
                    return GameLengthEnum.OvertimeIncluded.ToString();
            }
            return GameLengthEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Tennis is Partial and Baseball is Nine, whatever the odds type or info. All other
            // sports give null.
            switch (sport)
            {
                case SportEnum.Tennis:
                    return TennisRuleEnum.Partial.ToString();

                case SportEnum.Baseball:
                    return BaseballRuleEnum.Nine.ToString();
            }

            return null;
        }

        #endregion
    }
}
