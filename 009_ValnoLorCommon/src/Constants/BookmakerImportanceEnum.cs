namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// How much weight a bookmaker's odds carry.
    /// </summary>
    public enum BookmakerImportanceEnum
    {
        Default, Low, SharpLow, Normal, Medium, High, VeryHigh, Top, A1,
    }
}
