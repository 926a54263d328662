/*
 * Presents another odds source as a bookmaker with no affiliate deal, fixed to UTC, supporting
 * every sport the server-side sport list yields. Game length is taken mainly from English text in
 * the description. Half and first-set markets are found before any sport check, and then the odds
 * type and the sport choose between regular time and overtime. Baseball interruption depends on
 * whether the info text mentions mlb, and a games count rule applies only to tennis total and
 * games markets.
 */
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using TZ4Net;

namespace ValnoLor.Bookmaker.OddsProvider.BetsApi
{
    public class BetsApiBase : BookmakerBase
    {
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>()
        {
            new DomainInformation() { Domain = "www.google.com" }
        };

        public override BookmakerEnum NameEnum
        {
            get { return BookmakerEnum.ThisBookmakerDoesNotHaveRealAffiliateDealsAndIsUsedInOtherDataProviders; }
        }

        public override string AffiliateURL
        {
            get { return "https://www.valnolor.com"; }
        }

        public override List<DomainInformation> KnownDomains
        {
            get { return _knownDomains; }
        }

        // +0 no dst
        public override OlsonTimeZone TimeZone
        {
            get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); }
        }

        public override List<SportEnum> SupportedSports
        {
            // Turned into a list with ToList on each read, so it follows whatever SportUtil
            // reports for the server.
            get { return SportUtil.GetValuesForServer().ToList(); }
        }

        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            // The text checks run before the sport checks, so a "1st Half " market is Half1 in any
            // sport. The matches are case-sensitive, and the half patterns need the trailing
            // space.
            if (description.Contains("1st Half ") || description.Contains("Half Time "))
                return GameLengthRuleEnum.Half1.ToString();
            else if (description.StartsWith("1st Set") || description.Contains("First Set Winner"))
                return GameLengthRuleEnum.Set1.ToString();
            else if (OddsType.HasThreeOutcomes(oddsType))
                return GameLengthRuleEnum.RegularTime.ToString();
            else if (sport == SportEnum.Soccer)
                return GameLengthRuleEnum.RegularTime.ToString();
            else if (sport == SportEnum.Tennis)
                return GameLengthRuleEnum.RegularTime.ToString();
            else if (sport == SportEnum.Icehockey || sport == SportEnum.Handball)
                return GameLengthRuleEnum.OvertimeIncluded.ToString();
            else if (sport == SportEnum.Baseball)
                return GameLengthRuleEnum.RegularTime.ToString();
            else if (sport == SportEnum.MiscSports)
                return GameLengthRuleEnum.RegularTime.ToString();
            else if (sport == SportEnum.Basketball)
            {
                if (OddsType.HasThreeOutcomes(oddsType))
                    return GameLengthRuleEnum.RegularTime.ToString();
            }

            // A two-outcome basketball market and any sport not listed, such as volleyball, end
            // here as Unknown.
            return GameLengthRuleEnum.Unknown.ToString();
        }

        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Walkover.ToString();

            else if (sport == SportEnum.Baseball)
            {
                // The check ignores case and looks for the text anywhere, so "USA MLB" and "mlb
                // preseason" both give SetOnlyAtStart. A null info throws.
                if (info.ToLower().Contains("mlb"))
                    return BaseballRuleEnum.SetOnlyAtStart.ToString();

                return BaseballRuleEnum.DoestBeSetAtAll.ToString();
            }   

            return null;
        }

        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            // Non-tennis sports get null, meaning no count rule.
            if (sport != SportEnum.Tennis)
                return null;

            // Case-sensitive: "Total Games 22.5" matches, but "total games" does not.
            if (info.Contains("Total Games") ||
                info.Contains("(Games)"))
                return GameCountRuleEnum.Games.ToString();

            return null;
        }
    }
}
