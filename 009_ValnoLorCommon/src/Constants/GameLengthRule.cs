namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Game length rules as the strings markets carry.
    /// </summary>
    public static class GameLengthRule
    {
        public const string Unknown = "Unknown";
        public const string RegularTime = "RegularTime";
        public const string OvertimeIncluded = "OvertimeIncluded";
        public const string Half1 = "Half1";
        public const string Set1 = "Set1";
        public const string Set2 = "Set2";
    }
}
