/*
 * LINQ-style statistics over sequences: population standard deviation and variance of doubles, and
 * a median for any sortable element type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValnoLor.Calculate.Common
{
    public static class StandardDeviationExtension
    {
        /// <summary>
        /// Divides by the count, not count minus one, and enumerates the input twice; Average
        /// throws on an empty sequence.
        /// </summary>
        public static double StandardDeviation(this IEnumerable<double> values)
        {
            double avg = values.Average();
            return Math.Sqrt(values.Average(v => Math.Pow(v - avg, 2)));
        }

        public static double Variance(this IEnumerable<double> values)
        {
            return Math.Pow(values.StandardDeviation(),2);
        }

        public static double? Median<TColl, TValue>(
            this IEnumerable<TColl> source,
            Func<TColl, TValue> selector)
        {
            return source.Select<TColl, TValue>(selector).Median();
        }

        /// <summary>
        /// Nullable elements are dropped, an empty result gives null, and an even count averages
        /// the two middle values. For example, 3,1,4,2 sorts to 1,2,3,4 and gives (2+3)/2 = 2.5.
        /// </summary>
        public static double? Median<T>(
            this IEnumerable<T> source)
        {
            if (Nullable.GetUnderlyingType(typeof(T)) != null)
                source = source.Where(x => x != null);

            int count = source.Count();
            if (count == 0)
                return null;
            source = source.OrderBy(n => n);

            int midpoint = count / 2;
            if (count % 2 == 0)
                return (Convert.ToDouble(source.ElementAt(midpoint - 1)) + Convert.ToDouble(source.ElementAt(midpoint))) / 2.0;
            else
                return Convert.ToDouble(source.ElementAt(midpoint));
        }
    }
}
