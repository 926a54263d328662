/*
 * Tests for NumericHelper.GetNumber, which is expected to pull a decimal out of text that may
 * carry a sign, whitespace or surrounding words.
 */
using ValnoLor.Common;
using NUnit.Framework;
using System.Threading;
using System.Globalization;

namespace ValnoLor.Common.Test
{
	[TestFixture, SetCulture("en-US")]
	public class TestNumericHelper
	{

        [SetUp]
        public void SetUp()
        {
            // Both cultures are set to en-US here as well as through the SetCulture attribute, so
            // parsing does not depend on the machine's regional settings.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
        }

		[Test]
		public void TestInteger()
		{
			Assert.AreEqual(15M, NumericHelper.GetNumber("15"));
			Assert.AreEqual(-15M, NumericHelper.GetNumber("-15"));

			Assert.AreEqual(15M, NumericHelper.GetNumber(" 15"));
			Assert.AreEqual(-15M, NumericHelper.GetNumber(" -15"));

			// An explicit plus sign and spaces on both sides must still give 15.
			Assert.AreEqual(15M, NumericHelper.GetNumber(" +15 "));
			Assert.AreEqual(-15M, NumericHelper.GetNumber(" -15 "));
		}

		[Test]
		public void TestDecimalPoint()
		{
			Assert.AreEqual(NumericHelper.GetNumber("15.75"),15.75);
			Assert.AreEqual(NumericHelper.GetNumber("-15.75"),-15.75);
		}

		[Test]
		public void TestDecimalComma()
		{
			// The comma must act as the decimal separator even under en-US, where it is normally a
			// group separator, so 15,75 gives 15.75 and not 1575.
			Assert.AreEqual(NumericHelper.GetNumber("15,75"),15.75);
			Assert.AreEqual(NumericHelper.GetNumber("-15,75"),-15.75);
		}

		[Test]
		public void TestDecimalBuriedInShit()
		{
			Assert.AreEqual(3.25M, NumericHelper.GetNumber("Over 3.25"));
			Assert.AreEqual(1.75M, NumericHelper.GetNumber("Under 1.75"));

			// Newlines, tabs and the word Over or Under around the number must all be skipped.
			Assert.AreEqual(3.25M, NumericHelper.GetNumber("\n\n\n\n      \n\n    \t\t  Over\n\t\n\t   \n\t    3.25\t\n\n\n\n\n"));
			Assert.AreEqual(1.75M, NumericHelper.GetNumber("\n\n\n\n      \n\n    \t\t Under\n\t\n\t   \n\t    1,75\t\n\n\n\n\n"));
		}
	}
}
