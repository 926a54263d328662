using NUnit.Framework;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Common.Tests
{
    // Odds typed into the calculator are read through OddsUtil/Odds.
    [TestFixture]
    public class OddsTests
    {
        [Test]
        public void FractionWithDash()
        {
            decimal odds;
            Assert.AreEqual(OddsFormat.UK, Odds.DetectOddsFormat("5-2", out odds));
            Assert.AreEqual(3.5m, odds);
        }
    }
}
