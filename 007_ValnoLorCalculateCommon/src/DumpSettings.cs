/*
 * Option holder for ToStringDump, defaulting to 50 items, depth 5 and every flag off.
 */
namespace ValnoLor.Calculate.Common
{
    public class DumpSettings
    {
        public int MaxItems = 50;
        public bool DisplayPrivate = false;
        public int MaxDepth = 5;
        public bool UseFullClassNames = false;
        public bool WriteHashCode = false;
    }
}
