namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// The bet that carries a bonus; same values as BetNumberEnum.
    /// </summary>
    public enum BonusSideEnum
    {
        None = -1,
        First = 0,
        Second = 1,
        Third = 2,
        All = 3,
    }
}
