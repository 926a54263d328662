namespace ValnoLor.Calculate.Common
{
    /// <summary>
    /// Defines the type of a certain bonus
    /// </summary>
    public enum BonusTypeEnum
    {
        /// <summary>
        /// There is no bonus and no bonus operation is necessary
        /// </summary>
        None = 0,

        /// <summary>
        /// Freebet, S not returned on Lose
        /// </summary>
        FreeBetSnr = 1,

        /// <summary>
        /// Freebet, S returned on Lose
        /// </summary>
        FreeBetSr = 2,

        /// <summary>
        /// Deposit Bonus
        /// </summary>
        Deposit = 3,

        /// <summary>
        /// Other names of the same values, as the settings and filters read them
        /// </summary>
        NONE = None, NOBONUS = None, Freebet = FreeBetSnr, RevertedFreebet = FreeBetSr
    }
}
