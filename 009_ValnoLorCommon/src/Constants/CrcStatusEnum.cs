namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Whether a match's data changed since the last parse (by CRC).
    /// </summary>
    public enum CrcStatusEnum
    {
        Changed, NotChanged, Removed,
    }
}
