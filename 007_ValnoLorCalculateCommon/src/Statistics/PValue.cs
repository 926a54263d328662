using System;
using ValnoLor.Calculate.Common.Statistics;
using ValnoLor.Logging;

namespace ValnoLor.Calculate.Common.Statistics
{
    /// <summary>
    ///     Calculates the probability that a number of bets with given average odds and resulting yield arose by randomness
    ///     alone, expressed in terms of a z-score and corresponding p-value.
    /// </summary>
    /// <remarks>
    ///     A positive z-score indicates that the target yield is
    ///     greater than the baseline yield, a negative z-score that the baseline yield is greater than the target.
    /// </remarks>
    public class PValue
    {
        public class BettingStrategyResult
        {
            public decimal PValue { get; set; }
            public decimal SValue { get; set; }
            public decimal StandardDeviation { get; set; }
            public decimal TStatistic { get; set; }
            public decimal ZScore { get; set; }
            public int NrBets { get; set; }
        }

       

        /// <summary>
        /// tailed must be 1, 0 or -1, matching GetTTest. Any other value throws.
        /// </summary>
        public decimal PValueOfBettingStrategy(decimal averageOdds, decimal @yield, decimal baselineYield, int nrBets,
            int tailed = 1)
        {
            var result = ResultOfBettingStrategy(averageOdds, yield, baselineYield, nrBets, tailed);
            return result.PValue;
        }

        public BettingStrategyResult ResultOfBettingStrategy(decimal averageOdds, decimal @yield, decimal baselineYield,
            int nrBets, int tailed = 1)
        {
            decimal gain = yield - baselineYield;

            // At least two bets are needed because the t-test uses nrBets - 1 degrees of freedom.
            if (nrBets <= 1)
                throw new ArgumentOutOfRangeException("nrBets", "Number of bets must be higher than 1");

            // calculate standard deviation
            var ss = (1 + gain)*(averageOdds - 1 - gain);
            var sd = Math.Pow((double) ss, 0.5);
            var tStatistic = 0d;
            double zScore = 0;
            double sValue = 0;
            double pValue = 1;
            decimal standardDeviation = 0;

            if (!double.IsNaN(sd))
            {
                standardDeviation = Convert.ToDecimal(sd);

                // t = gain * sqrt(n) / sd. When sd is 0 this is infinite and is replaced by 1
                // below.
                tStatistic = (double) gain*Math.Pow(nrBets, 0.5)/sd;

                if (Double.IsInfinity(tStatistic))
                    tStatistic = 1;

                // use t-distribution
                var zDist = new Statistics().GetTTest(tStatistic, nrBets - 1, tailed);
                pValue = zDist.PValue;

                if (Double.IsNaN(pValue))
                    pValue = 1;

                // z is the standard normal quantile of 1 - p. For example, p = 0.05 gives about
                // 1.645.
                zScore = new Statistics().GetZScore(pValue, tailed != 0);
                sValue = new Statistics().GetSValue(pValue);
            }
            else
            {
                // When sd is NaN the result keeps p = 1 and zeros for every other statistic.
                LogEngine.Log("ResultOfBettingStrategy: standard deviation was N/A", LogLevel.Warning);
            }

            return new BettingStrategyResult()
                {
                    PValue = (decimal) pValue,
                    SValue = ToDecimalSaturated(sValue),
                    StandardDeviation = standardDeviation,
                    TStatistic = (decimal) tStatistic,
                    ZScore = ToDecimalSaturated(zScore),
                    NrBets = nrBets,
                };
        }

        private static decimal ToDecimalSaturated(double value)
        {
            if (double.IsPositiveInfinity(value))
                return decimal.MaxValue;
            if (double.IsNegativeInfinity(value))
                return decimal.MinValue;
            return (decimal) value;
        }
    }
}
