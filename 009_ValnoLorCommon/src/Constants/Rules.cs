using System;
using System.Linq;
using ValnoLor.Common.Properties;

namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Names and descriptions of settlement rules, in the UI language where the resources have
    /// them (keys Rule_name and Rule_name_Description).
    /// </summary>
    public static class Rules
    {
        public static TennisRuleEnum ParseTennisRule(string rule) { return Parse(rule, TennisRuleEnum.Unknown); }

        public static BaseballRuleEnum ParseBaseballRule(string rule) { return Parse(rule, BaseballRuleEnum.Unknown); }

        public static string GetName(TennisRuleEnum rule) { return strings.Text("Rule_" + rule, rule.ToString()); }

        public static string GetName(BaseballRuleEnum rule) { return strings.Text("Rule_" + rule, rule.ToString()); }

        public static string GetDescription(TennisRuleEnum rule) { return strings.Text("Rule_" + rule + "_Description", GetName(rule)); }

        public static string GetDescription(BaseballRuleEnum rule) { return strings.Text("Rule_" + rule + "_Description", GetName(rule)); }

        public static string GetGameLengthRuleName(string gameLengthRule)
        {
            return string.IsNullOrEmpty(gameLengthRule) ? string.Empty : strings.Text("Rule_" + gameLengthRule, gameLengthRule);
        }

        /// <summary>
        /// Sports whose games can go to overtime, so regular time and overtime markets differ.
        /// </summary>
        public static bool ShowGameLengthRuleForSport(SportEnum sport)
        {
            return new[] { SportEnum.Soccer, SportEnum.Hockey, SportEnum.IceHockey, SportEnum.Basketball, SportEnum.AMFootball,
                SportEnum.AmericanFootball, SportEnum.Handball, SportEnum.AussieRules, SportEnum.RugbyUnion, SportEnum.RugbyLeague }.Contains(sport);
        }

        private static T Parse<T>(string rule, T unknown) where T : struct
        {
            T result;
            return Enum.TryParse(rule, true, out result) ? result : unknown;
        }
    }
}
