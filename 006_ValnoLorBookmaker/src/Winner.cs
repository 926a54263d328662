/*
 * Describes a bookmaker that copies odds from the one named by CloneOf and rewrites their URLs to
 * its own host. Its game rules lowercase info first, so info must not be null. For Basketball the
 * length rule combines region words in info with the odds type. CloneOdds builds the clone
 * directly from the source odd instead of going through the base class.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class Winner : BookmakerBase
    {
        #region Private properties

        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
        {
            new DomainInformation {Domain = "www.winner.co.uk"}
        };
        #endregion

        #region Public properties

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.Winner; }
        }

        public override BookmakerEnum CloneOf
        {
            get { return BookmakerEnum.Titanbet; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com/winner"; }
        }

        public override string LoginURL
        {
            get { return "https://www.winner.co.uk/"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            info = info.ToLowerInvariant();

            switch (sport)
            {
                case SportEnum.Football:
                case SportEnum.Hockey:
                    return "OvertimeIncluded";
                case SportEnum.Basketball:
                    // Either "usa" or "nhl" in info, or the "Win" odds type, opens the overtime
                    // branch, but a Threeway market still falls through to RegularTime.
                    if (info.Contains("usa") || info.Contains("nhl") || oddsType == "Win")
                    {
                        if (oddsType != "Threeway")
                            return "OvertimeIncluded";
                    }
                    // Example: oddsType "Win" with info "euroleague" gives OvertimeIncluded;
                    // oddsType "Threeway" with info "usa - nba" gives RegularTime.
                    return "RegularTime";
                case SportEnum.Soccer:
                case SportEnum.Tennis:
                case SportEnum.Baseball:
                    return "RegularTime";
                default:
                    return "Unknown";
            }
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // info is not read here; only the sport decides the rule.
            if (sport == SportEnum.Tennis)
            {
                return TennisRuleEnum.CancelLiveBetsCarryOverSet.ToString();
            }
            else if (sport == SportEnum.Baseball)
            {
                return BaseballRuleEnum.NoRecalculation.ToString();
            }

            return null;
        }

        public override IOddsEntity CloneOdds(IOddsEntity odd, IMatchEntity match)
        {
            // The clone gets this bookmaker's enum name and the source URL with "titanbet.com"
            // swapped for "winner.co.uk"; base.CloneOdds is not called, so none of its processing
            // applies.
            IOddsEntity clone = odd.Clone(NameEnum.ToString(), odd.Url.Replace("titanbet.com", "winner.co.uk"));
            return clone;
        }
        #endregion
    }
}
