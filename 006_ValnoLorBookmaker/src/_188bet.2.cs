/*
 * Describes one bookmaker through fixed BookmakerBase overrides, including a display name and a
 * Caribbean time zone. GetGameLengthRule decides mostly from phrases in the lowercased description
 * and falls back to a per-sport default only when no phrase matches. GetGameInterruptionRule picks
 * the Baseball rule from the odds type rather than from any text.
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
using Newtonsoft.Json;
using ValnoLor.Common.Exceptions;

namespace ValnoLor.Bookmaker
{
    public class _188Bet : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() {
            new DomainInformation(){ Domain = "www.188bet.com"},
            new DomainInformation(){ Domain = "www.188betkr.com"},
        };

        public override string DisplayName
        {
            get { return "188Bet"; }
        }

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum._188Bet; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/188bet"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromOlsonName("America/Barbados"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>() { SportEnum.Boxing, SportEnum.Baseball, SportEnum.Cricket, SportEnum.Football, SportEnum.Darts, SportEnum.MartialArts, SportEnum.Golf, SportEnum.Tennis };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // Lowercasing makes the phrase checks case-insensitive; a null description throws here
            // for every sport.
            description = description.ToLowerInvariant();

            // Order matters: Cricket is settled before any text is read, then the overtime phrases
            // are tried before the regular-time phrases. For example, "Match Winner (Including
            // OT)" contains "including ot" and gives OvertimeIncluded even for Tennis.
            if (sport == SportEnum.Cricket)
                return GameLengthRuleEnum.OvertimeIncluded.ToString();
            else if (description.Contains("including ot") || description.Contains("including overtime") || description.Contains("incl. ot"))
            {
                return GameLengthRuleEnum.OvertimeIncluded.ToString();
            }
            else if (description.Contains("regular time only") || description.Contains("full time"))
            {
                return GameLengthRuleEnum.RegularTime.ToString();
            }
            else
            {
                // Per-sport defaults apply only when no phrase matched; Darts and MartialArts are
                // supported but have no case, so they return "Unknown".
                switch (sport)
                {
                    case SportEnum.Tennis:
                        return GameLengthRuleEnum.RegularTime.ToString();
                    case SportEnum.Football:
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    case SportEnum.Boxing:
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    case SportEnum.Golf:
                        return GameLengthRuleEnum.RegularTime.ToString();
                    case SportEnum.Baseball:
                        return GameLengthRuleEnum.RegularTime.ToString();
                }

                return "Unknown";
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    {
                        return TennisRuleEnum.TeamWithMostSetsWin.ToString();
                    }
                case SportEnum.Baseball:
                    {
                        // Baseball depends only on the odds type: Win gives NineInnings,
                        // AsianHandicap and OverUnder give FiveInnings, and any other type gives
                        // BaseballRuleEnum.Default.
                        if (oddsType == OddsTypeEnum.Win)
                        {
                            return BaseballRuleEnum.NineInnings.ToString();
                        }
                        else if (oddsType == OddsTypeEnum.AsianHandicap || oddsType == OddsTypeEnum.OverUnder)
                        {
                            return BaseballRuleEnum.FiveInnings.ToString();
                        }

                        return BaseballRuleEnum.Default.ToString();
                    }
            }
            // Sports other than Tennis and Baseball get no interruption rule.
            return null;
        }
    }
}
