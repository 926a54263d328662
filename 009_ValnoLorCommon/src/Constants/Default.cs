namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// Defaults of the odds conversions.
    /// </summary>
    public static class Default
    {
        public const int NrDecimals = 3;
        public const int MaxDenominator = 100;
        /// <summary>
        /// Largest error, as a share of the odds, allowed when decimal odds become a fraction.
        /// </summary>
        public const decimal MaxDeltaPercentage = 0.005m;
    }
}
