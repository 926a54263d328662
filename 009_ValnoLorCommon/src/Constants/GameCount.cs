/*
 * Repeats GameCountRule's Unknown and Games strings, so either class's constants compare equal.
 */
namespace ValnoLor.Common.Constants
{
    public static class GameCount
    {
        public const string Unknown = GameCountRule.Unknown;
        public const string Games = GameCountRule.Games;
    }
}
