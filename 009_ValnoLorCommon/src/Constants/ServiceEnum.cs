namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// The subscription level of a user, as the feed service reports it.
    /// </summary>
    public enum ServiceEnum
    {
        Undefined, None, Paid, Demo, VBDemo, FreeUser, LiteUser, ArbAlert, Delayed, APIPaid,
        ExcelPaid, ExchangeSurfing,
    }
}
