namespace ValnoLor.Common.Constants
{
    public static class CommissionState
    {
        /// <summary>
        /// Marks a commission that is not set, so the default one applies.
        /// </summary>
        public const decimal NotSet = -1m;
    }
}
