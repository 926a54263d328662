namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// The rule string of a market whose rule is not known.
    /// </summary>
    public static class Rule
    {
        public const string Unknown = "Unknown";
    }
}
