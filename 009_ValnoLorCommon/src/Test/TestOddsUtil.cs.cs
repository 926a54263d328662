/*
 * Tests for OddsUtil: detecting Malay odds and converting between decimal and Malay odds.
 */
using NUnit.Framework;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Common.Test
{
    [TestFixture, SetCulture("en-US")]
    public class TestOddsUtil
    {
        [Test]
        public void VerifyMalayOddsAreDetectedAsDecimalOdds()
        {
            decimal multiplier;
            // Positive, negative and exactly 1.00 values are all expected to be detected as
            // OddsFormat.MY. The multiplier out value is not checked.
            var posFormat = OddsUtil.DetectOddsFormat("0.82", out multiplier, true);
            var negFormat = OddsUtil.DetectOddsFormat("-0.98", out multiplier, true);
            var oneFormat = OddsUtil.DetectOddsFormat("1.00", out multiplier, true);

            Assert.AreEqual(OddsFormat.MY, posFormat);
            Assert.AreEqual(OddsFormat.MY, negFormat);
            Assert.AreEqual(OddsFormat.MY, oneFormat);
        }

        [Test, Ignore("Skit")]
        public void VerifyDetectAndParseMalayToDecimal()
        {
            decimal homeOdds = OddsUtil.NA;
            decimal drawOdds = OddsUtil.NA;
            decimal awayOdds = OddsUtil.NA;

            // The expected results fit converting back to decimal: 0.54 + 1 = 1.54, 1.00 + 1 =
            // 2.00, and -0.50 gives 1 + 1/0.50 = 3.00.
            var result = OddsUtil.TryParseOdds("0.54", "-0.50", "1.00", ref homeOdds, ref drawOdds, ref awayOdds);

            Assert.IsTrue(result);

            Assert.AreEqual(1.54M, homeOdds);
            Assert.AreEqual(3.00M, drawOdds);
            Assert.AreEqual(2.00M, awayOdds);
        }

        [Test]
        public void VerifyFormatMalay()
        {
            // The expected strings fit two rules, each with two decimals. Odds up to 2 become odds
            // minus 1, so 1.76 gives 0.76 and 2 gives 1.00. Odds above 2 become -1/(odds - 1), so
            // 3 gives -0.50.
            var home = OddsUtil.ParseEUToMY(1.76M);
            var away = OddsUtil.ParseEUToMY(2M);
            var draw = OddsUtil.ParseEUToMY(3M);

            Assert.AreEqual("0.76", home);
            Assert.AreEqual("1.00", away);
            Assert.AreEqual("-0.50", draw);
        }
    }
}
