namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// What a handicap or total counts, as the strings markets carry.
    /// </summary>
    public static class GameCountRule
    {
        public const string Unknown = "Unknown";
        public const string Games = "Games";
        public const string Sets = "Sets";
    }
}
