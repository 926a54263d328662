// Stand-in for Accord.NET's OneSampleHypothesis: the alternative hypothesis of a one-sample test.
namespace Accord.Statistics.Testing
{
    public enum OneSampleHypothesis
    {
        /// <summary>Two-tailed.</summary>
        ValueIsDifferentFromMean,
        /// <summary>Upper tail: the statistic is large.</summary>
        ValueIsGreaterThanMean,
        /// <summary>Lower tail: the statistic is small.</summary>
        ValueIsSmallerThanMean
    }
}
