/*
 * Bookmaker profile that reads rules from an encoded info string: 'key=value' segments joined by
 * '@@@', where the value of the first segment is an event-type code. Hockey and tennis game length
 * and tennis game count take that code. For tennis both methods look it up in one shared table of
 * count-and-length pairs, so they agree on each code. The name, link and domain report Unknown and
 * about:blank.
 */
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using System.Collections.Generic;
using TZ4Net;

namespace ValnoLor.Bookmaker
{
    public class SbTechBase : BookmakerBase
    {
        public override BookmakerEnum NameEnum { get { return BookmakerEnum.Unknown; } }
        public override string AffiliateURL { get { return "about:blank"; } }
        private readonly List<DomainInformation> _knownDomains = new List<DomainInformation>
            {
                new DomainInformation
                {
                    Domain = "about:blank",
                }
            };
        public override List<DomainInformation> KnownDomains { get { return _knownDomains; } }
        public override OlsonTimeZone TimeZone { get { return OlsonTimeZone.GetInstanceFromAbbreviation("UTC"); } }
        public override List<SportEnum> SupportedSports
        {
            get
            {
                return new List<SportEnum>
                {
                    SportEnum.AmericanFootball,
                    SportEnum.Baseball,
                    SportEnum.Basketball,
                    SportEnum.Hockey,
                    SportEnum.Volleyball,
                    SportEnum.Soccer,
                    SportEnum.Tennis,
                    SportEnum.Futsal,
                };
            }
        }
        /// <summary>
        /// Keyed by event-type code; each entry pairs a count rule (null when there is none) with a
        /// length rule. For example, '743' gives Games and Set1, and '740' gives no count rule and
        /// Set1. Codes missing from the table give Unknown in both methods.
        /// </summary>
        private readonly Dictionary<string, GameCountAndLength> _gameCountRuleMap = new Dictionary<string, GameCountAndLength>
            {
                {"0", new GameCountAndLength{ GameCountRule = null,     GameLengthRule  = GameLengthRule.RegularTime}},
                {"738", new GameCountAndLength{ GameCountRule = GameCountRule.Games,  GameLengthRule  = GameLengthRule.RegularTime}},
                {"740", new GameCountAndLength{ GameCountRule = null,   GameLengthRule =   GameLengthRule.Set1}},
                {"741", new GameCountAndLength{ GameCountRule = null,   GameLengthRule =   GameLengthRule.Set2}},
                {"743", new GameCountAndLength{ GameCountRule = GameCountRule.Games,   GameLengthRule =   GameLengthRule.Set1}},
                {"1659", new GameCountAndLength{ GameCountRule = GameCountRule.Sets,  GameLengthRule  = GameLengthRule.RegularTime}},
                {"113", new GameCountAndLength{ GameCountRule = GameCountRule.Sets ,  GameLengthRule  = GameLengthRule.RegularTime}},
            };

        /// <summary>
        /// Pair of rule strings for one event-type code.
        /// </summary>
        private class GameCountAndLength
        {
            public string GameCountRule { get; set; }
            public string GameLengthRule { get; set; }
        }
        public override string GetGameLengthRule(SportEnum sport, string oddsType, string info)
        {
            // Lowercasing only affects the text tests, because numeric codes are unchanged. Info
            // must not be null.
            info = info.ToLowerInvariant();
            switch (sport)
            {
                case SportEnum.Basketball:
                case SportEnum.AmericanFootball:
                    return GameLengthRule.OvertimeIncluded;
                case SportEnum.Hockey:
                    // Takes the text after the first '=' in the part before '@@@', so
                    // 'eventtype=1254@@@...' gives '1254' and hence OvertimeIncluded. The first
                    // segment must contain '='.
                    var eventTypeLengthE = info.Split(new[] { "@@@" }, System.StringSplitOptions.None)[0].Split('=')[1];
                    switch (eventTypeLengthE)
                    {
                        case "0":
                            // For code '0', info containing the token tested here gives
                            // OvertimeIncluded, and anything else gives RegularTime.
                            if (info.Contains("nhl")) return GameLengthRule.OvertimeIncluded;
                            else return GameLengthRule.RegularTime;
                        case "1205":
                        case "1222":
                        case "1232":
                        case "1236":
                            return GameLengthRule.RegularTime;
                        case "1254":
                        case "1262":
                            return GameLengthRule.OvertimeIncluded;
                        default:
                            return GameLengthRule.Unknown;
                    }
                case SportEnum.Soccer:
                    // The trailing '@' anchors each code, so 'eventtype=1@' does not match
                    // 'eventtype=12@'. These codes give Half1, and every other soccer market gives
                    // RegularTime.
                    if (info.Contains("eventtype=1@") || info.Contains("eventtype=201@") || info.Contains("eventtype=271@") || info.Contains("eventtype=145@"))
                        return GameLengthRule.Half1;

                    return GameLengthRule.RegularTime;

                case SportEnum.Tennis:
                    // Uses index 1 after splitting on '=', where GetGameCountRule takes the last
                    // part. For 'eventtype=741' both read '741', which gives Set2 here.
                    var eventTypeZ = info.Split(new[] { "@@@" }, System.StringSplitOptions.None)[0].Split('=')[1];
                    if (_gameCountRuleMap.ContainsKey(eventTypeZ)) return _gameCountRuleMap[eventTypeZ].GameLengthRule;

                    return GameLengthRule.Unknown;

                case SportEnum.Handball:
                case SportEnum.Rugby:
                case SportEnum.Baseball:
                case SportEnum.Bandy:
                case SportEnum.Futsal:
                    return GameLengthRule.RegularTime;
            }

            return GameLengthRule.Unknown;
        }
        public override string GetGameInterruptionRule(SportEnum sport, string oddsType, string info)
        {
            // Info must not be null, even for sports that return without using it. Baseball is
            // PPick when the lowercased info contains the token below and PStarter otherwise.
            info = info.ToLowerInvariant();
            if (sport == SportEnum.Tennis)
                return TennisRuleEnum.Final.ToString();

            if (sport == SportEnum.Baseball)
            {
                return info.Contains("mlb") ? BaseballRuleEnum.PPick.ToString() : BaseballRuleEnum.PStarter.ToString();
            }
            return null;
        }
        public override string GetGameCountRule(SportEnum sport, string oddsType, string info)
        {
            // Only tennis has count rules, so every other sport gets null.
            if (sport != SportEnum.Tennis) return null;

            // As in GetGameLengthRule, the code is the value of the first "key=value" segment
            // before "@@@"; a bare code, e.g. "738", is used as is. It is not lowercased.
            var eventTypeParts = info.Split(new[] { "@@@" }, System.StringSplitOptions.None)[0].Split('=');
            var eventTypeC = eventTypeParts[eventTypeParts.Length - 1];
            // A code in the table may still give null, as '0' or '740' do, meaning no count rule.
            // That differs from the Unknown returned for codes not in the table.
            if (_gameCountRuleMap.ContainsKey(eventTypeC)) return _gameCountRuleMap[eventTypeC].GameCountRule;
            else return GameCountRule.Unknown;
        }
    }
}
