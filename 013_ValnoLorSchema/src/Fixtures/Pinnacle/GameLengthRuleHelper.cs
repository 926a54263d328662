/*
 * Collapses any game-length rule to "RegularTime" unless it is exactly "OvertimeIncluded", which
 * passes through unchanged.
 */
using ValnoLor.Common.Constants;

namespace ValnoLor.Schema.Fixtures.Pinnacle
{
    public static class GameLengthRuleHelper
    {
        public static string GetFixtureBaseRule(string gameLengthRule)
        {
            return gameLengthRule == "OvertimeIncluded" ? gameLengthRule : "RegularTime";
        }
    }
}
