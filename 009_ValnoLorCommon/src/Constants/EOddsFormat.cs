namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// The odds format setting; the values are those of OddsFormat (decimal, fractional, American).
    /// </summary>
    public enum EOddsFormat
    {
        DECIMAL = OddsFormat.EU,
        EXTENDED = OddsFormat.UK,
        AMERICAN = OddsFormat.US,
    }
}
