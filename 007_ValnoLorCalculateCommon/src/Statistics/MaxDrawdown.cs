using System.Collections.Generic;

namespace ValnoLor.Calculate.Common.Statistics
{
    public partial class MaxDrawdown
    {
        /// <summary>
        /// The largest fall from a running peak of a series of balances, as an amount and as a
        /// fraction of that peak.
        /// </summary>
        public static DrawDownResult Calculate(IList<double> balances)
        {
            var result = new DrawDownResult();
            double peak = double.MinValue;
            foreach (var balance in balances)
            {
                if (balance > peak) peak = balance;
                if (peak - balance <= result.DrawDown) continue;
                result.DrawDown = peak - balance;
                result.DrawDownPeak = peak;
                result.DrawDownTrough = balance;
                result.DrawDownPercentage = result.DrawDown / peak;
            }
            return result;
        }
    }
}
