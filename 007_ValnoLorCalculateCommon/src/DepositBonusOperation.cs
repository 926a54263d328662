using System;
using ValnoLor.Common;

namespace ValnoLor.Calculate.Common
{
    /// <summary>
    /// A bet staked with deposit bonus money: a win pays the full odds * stake, so the odds stay
    /// as they are. The stake is the bookmaker's bonus; BetBase adds it back to the profits.
    /// </summary>
    [Serializable]
    public class DepositBonusOperation : IOddsOperation
    {
        public void Operate(IOddsEntity odds)
        {
        }

        public bool IsBonusOperation
        {
            get { return true; }
        }
    }
}
