namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// The kind of application reporting statistics.
    /// </summary>
    public enum ApplicationEnum
    {
        Unknown,
    }
}
