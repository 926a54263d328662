namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Kind of data in a live update.
    /// </summary>
    public enum DataTypeEnum
    {
        Unknown,
    }
}
