namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Edit masks (regular expressions) for stakes with two, one or no decimals.
    /// </summary>
    public static class StakeFormat
    {
        public const string RegExStakeTwoDecimals = @"\d+([.,]\d{0,2})?";
        public const string RegExStakeOneDecimals = @"\d+([.,]\d?)?";
        public const string RegExStakeNoDecimals = @"\d+";
    }
}
