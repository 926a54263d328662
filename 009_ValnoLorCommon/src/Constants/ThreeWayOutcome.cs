namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Outcomes of a three-way market, counted from 0; Last + 1 is their number.
    /// </summary>
    public enum ThreeWayOutcome
    {
        One, X, Two,
        Last = Two,
    }
}
