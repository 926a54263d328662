/*
 * Describes one bookmaker to the BookmakerBase framework: its single domain, affiliate link, UTC
 * clock, every sport SportUtil reports, and text-based rules that map a market description to game
 * length, interruption and count settlement. The three rule methods are independent string
 * classifiers. Each returns an enum name as a string, or null where it has no rule, and callers
 * may invoke them in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TZ4Net;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    public class DanskeSpil : BookmakerBase
    {
        /// <summary>
        /// The list is built once per instance, and KnownDomains returns this same list object each
        /// time.
        /// </summary>
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>() {
            new DomainInformation() { Domain = "danskespil.dk"}
        };

        public override BookmakerEnum NameEnum { get { return BookmakerEnum.DanskeSpil; } }
        public override string AffiliateURL { get { return "https://www.valnolor.com/danskespil"; } }
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override string Cookies { get { return ""; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); } }
        /// <summary>
        /// Built from SportUtil.GetValues on every read, so each call returns a new list, and the
        /// supported set follows whatever that utility yields.
        /// </summary>
        public override List<SportEnum> SupportedSports { get { return SportUtil.GetValues().ToList(); } }
        /// <summary>
        /// Matching is case-sensitive. For example, tennis 'First Set Winner' gives Set1, 'Second
        /// Set Total' gives Set2, and soccer '1st Half Goals' gives Half1. Any other description in
        /// a listed sport falls back to that sport's default.
        /// </summary>
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string description)
        {
            switch (sport)
            {
                case SportEnum.Tennis:
                    if (description.StartsWith("First Set ")) return GameLengthRuleEnum.Set1.ToString();
                    if (description.StartsWith("Second Set ")) return GameLengthRuleEnum.Set2.ToString();
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Volleyball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Soccer:
                    if (description.Contains("1st Half")) return GameLengthRuleEnum.Half1.ToString();
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Cricket:
                case SportEnum.Rugby:
                case SportEnum.HandBall:
                case SportEnum.Baseball:
                    return GameLengthRuleEnum.RegularTime.ToString();
                case SportEnum.Basketball:
                case SportEnum.IceHockey:
                    // Overtime is the default for basketball and ice hockey, so only a '(No OT)'
                    // tag changes their result. For American football below, the default is
                    // regular time, so only '(Inc OT)' changes it.
                    if (description.Contains("(No OT)")) return GameLengthRuleEnum.RegularTime.ToString();
                    if (description.Contains("(Inc OT)")) return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    return GameLengthRuleEnum.OvertimeIncluded.ToString();
                case SportEnum.AmericanFootball:
                    if (description.Contains("(No OT)")) return GameLengthRuleEnum.RegularTime.ToString();
                    if (description.Contains("(Inc OT)")) return GameLengthRuleEnum.OvertimeIncluded.ToString();
                    return GameLengthRuleEnum.RegularTime.ToString();
                default:
                    return GameLengthRuleEnum.Unknown.ToString();
            }            
        }
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.VoidBetOnRetirement.ToString();
            if (sport == SportEnum.Baseball)
                return BaseballRuleEnum.VoidBetOnAnyReason.ToString();
            return null;
        }
        /// <summary>
        /// Only tennis gets a count rule. Info starting with 'Set Handicap ' is settled in sets,
        /// and info containing 'Total Games ' is settled in games. The prefix test runs first, so
        /// it wins when both match. Any other tennis market, and every other sport, yields null.
        /// </summary>
        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            if (sport != SportEnum.Tennis) { return null; }
            if (info.StartsWith("Set Handicap ")) return HandicapRuleEnum.Sets.ToString();
            if (info.Contains("Total Games ")) return HandicapRuleEnum.Games.ToString();
            return null;
        }
    }
}
