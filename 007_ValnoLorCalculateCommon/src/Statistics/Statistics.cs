/*
 * Groups small statistics helpers. Static methods take geometric means of raw values or of
 * percentage returns. Instance methods wrap Accord.NET: they turn a p-value into a z-score through
 * the inverse normal distribution, build a t-test from a statistic, degrees of freedom and a tail
 * code, and express a p-value as bits of surprise.
 */
using System;
using Accord.Statistics.Testing;

namespace ValnoLor.Calculate.Common.Statistics
{
    public class Statistics
    {
        public static double GeometricMean(double[] values)
        {
            double result = 1;
            for (int i = 0; i < values.Length; i++)
                result *= values[i];
            return Math.Pow(result, 1.0/values.Length);
        }

        public static double GeometricMeanFromPercentages(double[] values)
        {
            double result = 1;
            // Each rate is turned into a growth factor before multiplying. For {0.1, -0.1} the
            // product is 0.99, its square root is about 0.995, and the result is about -0.005.
            for (int i = 0; i < values.Length; i++) result *= (values[i] + 1);
            return Math.Pow(result, 1.0/values.Length) - 1;
        }

        public double GetZScore(double pValue, bool oneTailed)
        {
            // In two-tailed mode the p-value is halved first, so p 0.05 gives about 1.645
            // one-tailed and about 1.96 two-tailed.
            return Accord.Math.Normal.Inverse(1 - (oneTailed ? pValue : pValue / 2));
        }

        public Accord.Statistics.Testing.TTest GetTTest(double x, int degreesOfFreedom, int tailed)
        {
            TTest tTest;

            // Tail code 1 tests for greater, 0 for different and -1 for smaller. Any other value
            // throws.
            if (tailed == 1)
                tTest = new TTest(x, degreesOfFreedom, OneSampleHypothesis.ValueIsGreaterThanMean);
            else if (tailed == 0)
                tTest = new TTest(x, degreesOfFreedom, OneSampleHypothesis.ValueIsDifferentFromMean);
            else if (tailed == -1)
                tTest = new TTest(x, degreesOfFreedom, OneSampleHypothesis.ValueIsSmallerThanMean);
            else throw new ArgumentException("invalid tail");

            return tTest;
        }

        public double GetSValue(double pValue)
        {
            // Expresses the p-value in bits, e.g. p 0.25 gives 2 and p 1 gives 0.
            return -Math.Log(pValue, 2);
        }
    }
}
