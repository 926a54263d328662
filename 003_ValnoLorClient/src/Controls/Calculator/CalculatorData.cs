/*
 * Holds calculator state as plain settable properties with no logic: overall stake totals and
 * flags plus arrays of values.
 */
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Controls.Calculator
{
    public class CalculatorData
    {
        public decimal TotalStake { get; set; }
        public decimal TotalStakeRounded { get; set; }
        public bool AutoAdjustStakes { get; set; }
        public ArbBetTypeEnum MaxMode { get; set; }
        /// <summary>
        /// The arrays are null until assigned, and nothing here sizes them or keeps their lengths
        /// equal.
        /// </summary>
        public decimal[] Rounding { get; set; }
        public decimal[] Stake { get; set; }
        public decimal[] Liability { get; set; }
        public bool[] Maximized { get; set; }
    }
}
