/*
 * Extension methods that turn any object into a dump string by forwarding to Dump.ToDump. The
 * debugger steps over them.
 */
using System.Diagnostics;

namespace ValnoLor.Calculate.Common
{
    [DebuggerStepThrough]
    public static class DumpExtension
    {
        public static string ToStringDump(this object objectToDump)
        {
            return Dump.ToDump(objectToDump);
        }

        public static string ToStringDump(this object objectToDump, DumpSettings settings)
        {
            return Dump.ToDump(objectToDump, settings);
        }
    }
}
