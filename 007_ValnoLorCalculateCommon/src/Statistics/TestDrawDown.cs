/*
 * NUnit tests of MaxDrawdown.Calculate on short value series. They assert the absolute drawdown,
 * its fraction of the peak and, in one case, the peak and trough. The series check that the
 * deepest decline wins over earlier shallower ones, whether later peaks are lower or higher than
 * earlier ones.
 */
using System.Collections.Generic;
using NUnit.Framework;

namespace ValnoLor.Calculate.Common.Statistics
{
    [TestFixture]
    public class TestDrawDown
    {
        [Test]
        public void TestMaxDDPercentage()
        {
            var list = new List<double>() {100, 90};
            var result = MaxDrawdown.Calculate(list);
            Assert.That(result.DrawDown, Is.EqualTo(10D));
            Assert.That(result.DrawDownPercentage, Is.EqualTo(10 / 100D));
        }

        [Test]
        public void TestDecreasingPeaks()
        {
            // The dip from 100 to 70 recovers only to 90, and the final slide from 100 down to 50
            // is the deepest, giving 50, or 0.5 of the peak.
            var list = new List<double>() { 10, 50, 100, 90, 80, 70, 80, 90, 80, 70, 60, 50};
            var result = MaxDrawdown.Calculate(list);
            Assert.That(result.DrawDown, Is.EqualTo(50D));
            Assert.That(result.DrawDownPercentage, Is.EqualTo(50 / 100D));
        }

        [Test]
        public void TestIncreasingPeaks()
        {
            // The first decline, 60 to 20, is 40. The later one, 100 to 50, is 50, so the later
            // peak and trough are expected.
            var list = new List<double>() { 10, 20, 30, 40, 50, 60, 50, 40, 30, 20, 30, 40, 50, 60, 70, 80, 90, 100, 90, 80, 70, 60, 50 };
            var result = MaxDrawdown.Calculate(list);
            Assert.That(result.DrawDown, Is.EqualTo(50D));
            Assert.That(result.DrawDownPercentage, Is.EqualTo(50 / 100D));
            Assert.That(result.DrawDownPeak, Is.EqualTo(100));
            Assert.That(result.DrawDownTrough, Is.EqualTo(50));
        }

    }
}
