namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Kind of a history entry.
    /// </summary>
    public enum HistoryTypeEnum
    {
        Unknown,
    }
}
