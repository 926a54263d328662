using System;

namespace ValnoLor.Common
{
    /// <summary>
    /// The simplest fraction n/d (d up to a maximum) that comes within a given distance of a value;
    /// without a distance, the closest one.
    /// </summary>
    public class Fraction
    {
        public Fraction(double value, double maxDenominator)
            : this(value, 0, (int)maxDenominator)
        {
        }

        public Fraction(double value, double maxDelta, int maxDenominator)
        {
            double best = double.MaxValue;
            for (long d = 1; d <= Math.Max(1, maxDenominator); d++)
            {
                long n = (long)Math.Round(value * d);
                double error = Math.Abs(value - (double)n / d);
                if (error < best - 1e-12)
                {
                    best = error;
                    Numerator = n;
                    Denominator = d;
                }
                if (error <= maxDelta)
                    break;
            }
        }

        public long Numerator { get; private set; }
        public long Denominator { get; private set; }

        public override string ToString()
        {
            return Numerator + "/" + Denominator;
        }
    }
}
