namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Which part of the game a market settles on.
    /// </summary>
    public enum GameLengthEnum
    {
        Unknown, RegularTime, OvertimeIncluded, Half1, Set1, Set2,
    }
}
