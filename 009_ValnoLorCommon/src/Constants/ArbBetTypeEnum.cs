using System;

namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// How the stakes of an arb are spread: balanced (0, equal profit on every outcome), or with
    /// the flagged bets at their maximum stake. The names of one value are other spellings of it.
    /// </summary>
    [Flags]
    public enum ArbBetTypeEnum
    {
        Normal = 0, Balanced = 0, FixedStake = 0, MaximizeProfit = 0,
        MaximizeFirst = 1, Max1 = 1, MaximizeBack1 = 1,
        MaximizeSecond = 2, Max2 = 2, MaximizeBack2 = 2,
        MaximizeThird = 4, Max3 = 4, MaximizeBack3 = 4,
        MaximizeFirstAndSecond = MaximizeFirst | MaximizeSecond,
        MaximizeFirstAndThird = MaximizeFirst | MaximizeThird,
        MaximizeSecondAndThird = MaximizeSecond | MaximizeThird,
        Maximized = 8, BetfairOnly = 16, Back = 32, Odds1 = 64, Odds2 = 128, Odds3 = 256,
    }
}
