using System.Collections.Generic;

namespace ValnoLor.Common
{
    /// <summary>
    /// Named stopwatches that time the parts of a loop; starting a name again adds to its time.
    /// </summary>
    public class StopWatchCollection : Dictionary<string, StopWatch>
    {
        public void StartNew(string name)
        {
            this[name] = StopWatch.StartNew();
        }

        public void Start(string name)
        {
            StopWatch watch;
            if (!TryGetValue(name, out watch))
                this[name] = watch = new StopWatch();
            watch.Start();
        }

        public void Stop(string name)
        {
            StopWatch watch;
            if (TryGetValue(name, out watch))
                watch.Stop();
        }
    }
}
