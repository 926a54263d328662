namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Outcomes of a two-way market, counted from 0; Last + 1 is their number.
    /// </summary>
    public enum TwoWayOutcome
    {
        One, Two,
        Last = Two,
    }
}
