/*
 * Copies four GameLengthRule strings, so values read from either class compare equal; Set1 and
 * Set2 have no copy here.
 */
namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Game length rules as strings.
    /// </summary>
    public static class GameLength
    {
        public const string Unknown = GameLengthRule.Unknown;
        public const string RegularTime = GameLengthRule.RegularTime;
        public const string OvertimeIncluded = GameLengthRule.OvertimeIncluded;
        public const string Half1 = GameLengthRule.Half1;
    }
}
