using System.Collections.Generic;

namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Game length rules as strings, and the ones that count as a whole game.
    /// </summary>
    public static class GameLengthRuleEnum
    {
        public const string Unknown = GameLengthRule.Unknown;
        public const string RegularTime = GameLengthRule.RegularTime;
        public const string OvertimeIncluded = GameLengthRule.OvertimeIncluded;
        public const string Half1 = GameLengthRule.Half1;
        public const string Set1 = GameLengthRule.Set1;
        public const string Set2 = GameLengthRule.Set2;

        /// <summary>
        /// The rules of a whole game (and the unknown one), which filters allow and display hides by
        /// default; partial games (Half1, Set1, Set2) are left out.
        /// </summary>
        public static List<string> GetDefaults()
        {
            return new List<string> { Unknown, RegularTime, OvertimeIncluded };
        }
    }
}
