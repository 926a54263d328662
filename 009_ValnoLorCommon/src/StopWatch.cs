using System.Diagnostics;

namespace ValnoLor.Common
{
    /// <summary>
    /// A Stopwatch under the program's name; StartNew returns a running one.
    /// </summary>
    public class StopWatch : Stopwatch
    {
        public new static StopWatch StartNew()
        {
            var watch = new StopWatch();
            watch.Start();
            return watch;
        }

        public string ElapsedSecondsThreeDecimals
        {
            get { return Elapsed.TotalSeconds.ToString("0.000"); }
        }
    }
}
