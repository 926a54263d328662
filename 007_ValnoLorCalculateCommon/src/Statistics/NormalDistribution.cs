/*
 * Draws normally distributed samples from the uniform doubles of a RandomGenerator owned by each
 * instance. It also draws log-normal samples and computes population statistics of an array.
 * Unbounded draws in NextNormal(mean, stdDev) use the basic Box–Muller transform. Bounded draws
 * use the polar method and redraw until the value falls strictly inside (min, max). Several
 * overloads derive a standard deviation from bounds and delegate to that bounded method.
 */
using System;
using ValnoLor.Calculate.Common.Statistics;

namespace ValnoLor.Calculate.Common.Statistics
{
    public class NormalDistribution
    {
        /// <summary>
        /// Limits the number of redraws when a bounded sample keeps falling outside its range.
        /// </summary>
        private const int MAXTRIES = 1000;

        private RandomGenerator random = new RandomGenerator();

        public double NextNormal(double mean = 0, double stdDev = 1)
        {
            var v1 = random.NextDouble();
            var v2 = random.NextDouble();
            // Only the sine branch of the transform is used, so each call consumes two uniforms
            // for one normal value.
            var randStdNormal = Math.Sqrt(-2.0 * Math.Log(v1)) * Math.Sin(2.0 * Math.PI * v2); //random normal(0,1)
            var randNormal = mean + stdDev * randStdNormal; //random normal(mean,stdDev^2)

            return randNormal;
        }

        public double[] GetNormalDistribution(int count, double expectedMean, double standardDeviation)
        {
            // Passing double.MinValue and double.MaxValue together is what the bounded overload
            // treats as having no cutoff.
            return GetNormalDistribution(count, expectedMean, standardDeviation, double.MinValue, double.MaxValue);
        }

        public double[] GetNormalDistribution(int count, double expectedMean, double standardDeviation, double min,
            double max)
        {
            double[] result = new double[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = NextNormal(expectedMean, standardDeviation, min, max);
            }
            return result;
        }

        public double[] GetLogNormalDistribution(int count, double expectedMean, double standardDeviation)
        {
            double[] result = new double[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = NextLognormal(expectedMean, standardDeviation);
            }
            return result;
        }

        /// <summary>
        /// With expectedMean 10 and min 2, max becomes 22 and stdDev becomes (22-2)/4 = 5, so
        /// samples are redrawn until they lie strictly between 2 and 22.
        /// </summary>
        public double NextNormal(int expectedMean, int min)
        {
            //Normal distribution where the min value is min and the center is at expectedMean.

            int max = expectedMean*2 + min;
            double stdDev = (double) (max - min)/4;

            return NextNormal(expectedMean, stdDev, min, max);
        }

        public double NextNormal(double expectedMean, double standardDeviation, double min = double.MinValue,
            double max = double.MaxValue)
        {
            double result = 0;
            // Cutoff mode is off only when both bounds are left at their defaults. Setting just
            // one bound turns it on, along with the mean-within-bounds checks.
            bool isCutoffValues = !(min == double.MinValue && max == double.MaxValue);

            if (isCutoffValues)
            {
                if (expectedMean < min)
                    throw new ArgumentException("Mean cannot be lower than min cutoff", "min");
                if (expectedMean > max)
                    throw new ArgumentException("Mean cannot be higher than max cutoff", "max");
            }

            bool notInRange = false;
            int breakCheck = 0;
            // The loop ends once notInRange becomes true, which happens when a sample is accepted.
            while (!notInRange)

            {
                // get random distribution using box-muller algorithm

                var x1 = 2 * random.NextDouble() - 1;
                var x2 = 2 * random.NextDouble() - 1;

                var rsq = x1*x1 + x2*x2;
                // Rejection sampling keeps only points inside the unit circle, as the polar method
                // requires.
                while (rsq > 1)
                {
                    x1 = 2*random.NextDouble() - 1;
                    x2 = 2*random.NextDouble() - 1;
                    rsq = x1*x1 + x2*x2;
                }

                // Only x1 is used, so the second normal value the polar method yields is
                // discarded.
                result = Math.Sqrt(-2*Math.Log(rsq)/rsq)*x1*standardDeviation + expectedMean;
                // Both bounds are exclusive, so a sample exactly equal to min or max is redrawn.
                notInRange = !isCutoffValues || (result < max && result > min);

                // The counter is checked after every pass, including one that was accepted, so the
                // 1002nd pass throws whatever it drew.
                if (breakCheck++ > MAXTRIES)
                {
                    throw new Exception(
                        string.Format(
                            "Tried {0} to get a value within {1} and {2} with a mean of {3}, unrealistic input please adjust! Aborting.",
                            MAXTRIES, min, max, expectedMean));
                }
            }

            return result;
        }

        /// <summary>
        /// Treats the bounds as four standard deviations apart, e.g. min 0 and max 20 give stdDev
        /// 5.
        /// </summary>
        internal double NextNormal(double expectedMean, double min, double max)
        {
            //Normal distribution where the min and max are two sigma.
            var stdDev = (max - min)/4;

            return NextNormal(expectedMean, stdDev, min, max);
        }

        public double NextLognormal(double mu, double sigma)
        {
            // mu and sigma are the mean and spread of the underlying log, not of the returned
            // value.
            return Math.Exp(mu + sigma*NextNormal(0.0, 1.0));
        }

        /// <summary>
        /// Divides by the count, not count minus one, so these are population figures. For {1, 3},
        /// mean is 2, variance is 1 and sigma is 1. An empty array yields NaN for all three.
        /// </summary>
        public void CalculateStats(double[] data, out double mean, out double variance, out double sigma)
        {
            double sum = 0;
            mean = 0;
            variance = 0;
            sigma = 0;

            //Calculating Average
            for (int i = 0; i < data.Length; i++)
            {
                sum = sum + data[i];
            }

            mean = sum/data.Length;
            //Finding Sum Of Difference Of X And Average Squared For Each X.
            for (int i = 0; i < data.Length; i++)
            {
                variance = variance + Math.Pow((data[i] - mean), 2);
            }
            //Calculating Variance
            variance = variance/data.Length;
            //Calculating Sigma
            sigma = Math.Sqrt(variance);
        }
    }
}
