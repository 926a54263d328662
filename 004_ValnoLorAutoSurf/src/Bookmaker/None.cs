/*
 * Gives the None bookmaker a step chain that does nothing. AutoSurfSupported is false, GetStep
 * returns the same single step whatever type is asked for, and that step only writes a log line
 * before AutoSurfFinished.
 */
using ValnoLor.Bookmaker;
using ValnoLor.Common;

namespace ValnoLor.AutoSurf.Bookmaker
{
    internal class None : AutoSurfBookmaker
    {
        public None()
            : base(new ValnoLor.Bookmaker.None())
        {
            AutoSurfSupported = false;
        }

        /// <summary>
        /// Ignores autoSurfType; even a request for EventOdds or Odds gets Dummy.
        /// </summary>
        public override AutoSurfStep GetStep(AutoSurfType autoSurfType)
        {
            return new Dummy();
        }

        /// <summary>
        /// Passes the same highlight parameters as the other bookmakers: "tr" rows, "td" previous
        /// odds, and empty current odds and key.
        /// </summary>
        public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success)
        {
            var oddsSelectionKeyValue = string.Empty;
            var oddsRow = "tr";
            var previousOdds = "td";
            var currentOdds = string.Empty;

            JQuery.HighlightOddsRow(browser, autoSurfInfo, oddsRow, previousOdds, currentOdds, oddsSelectionKeyValue, success);
        }

        public override void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {
        }

        /// <summary>
        /// Runs at once on any URL, logs with the BookieNr, and returns Success.
        /// </summary>
        private class Dummy : AutoSurfStep
        {
            public override string ToString()
            {
                return "Dummy";
            }

            public override StartType StartType
            {
                get { return StartType.RunImmediately; }
            }

            public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo)
            {
                return true;
            }

            public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
            {
                Log(autoSurfInfo.BookieNr, "Dummy. Doing nothing");
                return AutoSurfResult.Success;
            }

            public override AutoSurfType UserRetryStep
            {
                get { return AutoSurfType.EventOdds; }
            }

            public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo)
            {
                return new AutoSurfFinished();
            }
        }
    }
}
