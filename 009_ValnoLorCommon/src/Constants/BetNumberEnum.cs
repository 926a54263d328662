namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// A bet of an arb by its index (the names of one index are equal values), or none/all of them
    /// as BonusHelper.GetBonusSide gives.
    /// </summary>
    public enum BetNumberEnum
    {
        None = -1, NA = -1,
        One = 0, BET_1 = 0, FirstBet = 0,
        Two = 1, BET_2 = 1, SecondBet = 1,
        Three = 2, BET_3 = 2, ThirdBet = 2,
        All = 3, AllBonusBet = 3,
        PESIMISTIC = 4, OPTIMISTIC = 5,
    }
}
