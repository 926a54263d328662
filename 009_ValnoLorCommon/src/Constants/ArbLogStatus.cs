namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// State of a logged bet.
    /// </summary>
    public enum ArbLogStatus
    {
        New, Pending,
    }
}
