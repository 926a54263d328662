// Stand-in for Accord.NET's TTest: the p-value of a t statistic under Student's t distribution,
// computed by MathNet.Numerics.
using MathNet.Numerics.Distributions;

namespace Accord.Statistics.Testing
{
    public class TTest
    {
        public TTest(double statistic, int degreesOfFreedom, OneSampleHypothesis hypothesis)
        {
            var cdf = StudentT.CDF(0, 1, degreesOfFreedom, statistic);
            if (hypothesis == OneSampleHypothesis.ValueIsGreaterThanMean)
                PValue = 1 - cdf;
            else if (hypothesis == OneSampleHypothesis.ValueIsSmallerThanMean)
                PValue = cdf;
            else
                PValue = 2 * System.Math.Min(cdf, 1 - cdf);
        }

        public double PValue { get; }
    }
}
