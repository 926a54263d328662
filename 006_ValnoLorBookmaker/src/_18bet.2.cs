/*
 * Describes one bookmaker through fixed BookmakerBase overrides, with a UTC time zone and six
 * supported sports. GetGameLengthRule reads info only for Football; the other supported sports map
 * straight to a rule. GetGameInterruptionRule ignores oddsType and info.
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
    public class _18bet : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() {
            new DomainInformation(){ Domain = "www.18bet.com"},
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum._18bet; }
        }

        public override string DisplayName
        {
            get { return "18bet"; }
        }

        public override string AffiliateURL
        {
            get { return "http://valnolor.com/18bet"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            // Resolved by abbreviation rather than by Olson name.
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); }
        }

        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>() { SportEnum.Boxing, SportEnum.Baseball, SportEnum.Cricket, SportEnum.Football, SportEnum.Golf, SportEnum.Tennis };
            }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            switch (sport)
            {
                // Baseball includes overtime here, grouped with Boxing and Cricket.
                case SportEnum.Boxing:
                case SportEnum.Cricket:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.Football:
                    // Only the phrase "including ot", in any case, selects overtime; info is read
                    // only in this branch, so a null info throws only for Football.
                    if (info.ToLower().Contains("including ot"))
                    {
                        return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    }
                    else
                    {
                        return GameLengthRuleEnum.RegularTime.ToString();
                    }
                case SportEnum.Tennis:
                case SportEnum.Golf:
                    return GameLengthRuleEnum.RegularTime.ToString();
            }

            // All six supported sports have a case, so only other sports return "Unknown".
            return "Unknown";
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
            {
                return TennisRuleEnum.TeamWithMostSetsWin.ToString();
            }
            else if (sport == SportEnum.Baseball) 
            { 
                // Baseball gets NineInnings whatever oddsType or info hold.
                return BaseballRuleEnum.NineInnings.ToString(); 
            }
            else return null;
        }
    }
}
