/*
 * Terminal AutoSurf step: its StartType is DontRun, RequiredUrl never matches, and GetNextStep
 * returns null. If Run is called anyway, it only logs a message and returns Failed.
 */
using ValnoLor.Common;
using ValnoLor.Logging;

namespace ValnoLor.AutoSurf
{
    internal class AutoSurfFinished : AutoSurfStep
    {
        public override string ToString()
        {
            return "Finished";
        }

        public override StartType StartType { get { return StartType.DontRun; } }

        public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
            return false;
        }

        public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
        {
            Gecko.Printer.Log("The Finished AutoRun Step should never be run");
            return AutoSurfResult.Failed;
        }

        public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
        {
            // Null means no step follows this one.
            return null;
        }
    }
}
