// Stand-in for Accord.NET's Accord.Math.Normal: the standard normal distribution's inverse CDF,
// computed by MathNet.Numerics.
namespace Accord.Math
{
    public static class Normal
    {
        /// <summary>The z with P(Z &lt;= z) = p, e.g. 0.95 gives about 1.645.</summary>
        public static double Inverse(double p)
        {
            return MathNet.Numerics.Distributions.Normal.InvCDF(0, 1, p);
        }
    }
}
