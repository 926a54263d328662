/*
 * Pins the calling thread's culture and UI culture to en-US so tests format text the same on any
 * machine.
 */
using System.Globalization;
using System.Threading;

namespace ValnoLor.Common
{
    public class TestHelper
    {
        public static void SetUp()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
        }
    }
}
