using System;
using ValnoLor.Common;

namespace ValnoLor.Calculate.Common
{
    /// <summary>
    /// A free bet whose stake is paid back with the winnings: a win pays odds * stake, so the odds
    /// stay as they are. The stake is not the bettor's money; BetBase adds it back to the profits.
    /// </summary>
    [Serializable]
    public class FreeBetStakeReturnedBonusOperation : IOddsOperation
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
