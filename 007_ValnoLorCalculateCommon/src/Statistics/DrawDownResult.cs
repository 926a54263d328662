/*
 * Holds what MaxDrawdown.Calculate finds: the largest fall, its fraction of the peak, and both
 * balances.
 */
namespace ValnoLor.Calculate.Common.Statistics
{
    public class DrawDownResult
    {
        public double DrawDown { get; set; }
        public double DrawDownPercentage { get; set; }
        public double DrawDownPeak { get; set; }
        public double DrawDownTrough { get; set; }
    }
}
