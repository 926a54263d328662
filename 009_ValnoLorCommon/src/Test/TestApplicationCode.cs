/*
 * Checks that every code in ApplicationCode.All yields a full name without throwing, and that the
 * VB code enables Soccer but not HorseRacing. Before each test, SetUp sets both the current
 * culture and the UI culture to en-US, in addition to the fixture's SetCulture attribute.
 */
using System.Linq;
using System.Threading;
using System.Globalization;

using NUnit.Framework;

using ValnoLor.Common.Constants;

namespace ValnoLor.Common.Test
{
    [TestFixture, SetCulture("en-US")]
    public class TestApplicationCode
    {
        [SetUp]
        public void SetUp()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
        }

        [Test]
        public void AllCodesHasFullName()
        {
            ApplicationCode.All.ToList().ForEach(code => {
                Assert.DoesNotThrow(() => ApplicationCode.FullName(code));
            });   
        }

        [Test]
        public void SportsEnabledForValueBetting()
        {
            Assert.IsTrue(ApplicationCode.SportEnabled("VB", SportEnum.Soccer));
            Assert.IsFalse(ApplicationCode.SportEnabled("VB", SportEnum.HorseRacing));
        }
    }
}
