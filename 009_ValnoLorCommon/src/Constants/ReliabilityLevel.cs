namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Minimum reliability of an arb to show it.
    /// </summary>
    public enum ReliabilityLevel
    {
        None,
    }
}
