using System;
using ValnoLor.Common;

namespace ValnoLor.Calculate.Common
{
    /// <summary>
    /// A free bet whose stake is not paid back: a win pays only (odds - 1) * stake, so it counts
    /// as odds one lower. The stake is not the bettor's money; BetBase adds it back to the profits.
    /// </summary>
    [Serializable]
    public class FreeBetStakeNotReturnedBonusOperation : IOddsOperation
    {
        public void Operate(IOddsEntity odds)
        {
            odds.OddsForCalculation = odds.OddsForCalculation - Decimal.One;
        }

        public bool IsBonusOperation
        {
            get { return true; }
        }
    }
}
