/*
 * Terminal step of an auto-surf chain: it never asks to start, accepts no URL, and returns null as
 * the next step, so the chain ends here.
 */
namespace ValnoLor.AutoSurf
{
    class AutoSurfFinished : AutoSurfStep
    {
        public AutoSurfFinished() { }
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
            // Reaching Run means a caller started this step anyway; it logs that and reports
            // Failed.
            Gecko.Printer.Log("The Finished AutoRun Step should never be run");
            return AutoSurfResult.Failed;
        }

        public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
        {
            return null;
        }
    }
}
