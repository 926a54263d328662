/*
 * Turns a warning string such as "Same_bookie, Short_handed" into display texts: Parse splits it
 * into known warnings, and GetNames or GetDescriptions map each one through the resource lookups
 * and join the results with commas or line breaks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common.Properties;

namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Warnings an arb can carry; the Warning field holds their names separated by spaces or
    /// commas. Texts come from the resources (Warning_name, Warning_name_Description).
    /// </summary>
    public static class Warning
    {
        public enum WarningEnum
        {
            Same_bookie, Different_gambeling_rule, Match_book_on_ice_hockey, Potential_stake_kidnapper, Short_handed,
            SetOrGameDifference, AtleastOneDifferentTennisGameRule, BetfairSupportNotActivated, NotLoggedIntoBetfair,
        }

        public static string GetName(WarningEnum warning)
        {
            return strings.Text("Warning_" + warning, warning.ToString());
        }

        public static string GetDescription(WarningEnum warning)
        {
            // Falls back to the name, so a warning without a description still shows its name.
            return strings.Text("Warning_" + warning + "_Description", GetName(warning));
        }

        public static string GetNames(string warnings)
        {
            return string.Join(", ", Parse(warnings).Select(GetName));
        }

        public static string GetDescriptions(string warnings)
        {
            return string.Join(Environment.NewLine, Parse(warnings).Select(GetDescription));
        }

        private static IEnumerable<WarningEnum> Parse(string warnings)
        {
            // A null string counts as empty and gives no warnings; separators in a row give no
            // empty tokens.
            foreach (string name in (warnings ?? string.Empty).Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                WarningEnum w;
                // Tokens that match no warning name (case counts) are dropped without error.
                if (Enum.TryParse(name, out w)) yield return w;
            }
        }
    }
}
