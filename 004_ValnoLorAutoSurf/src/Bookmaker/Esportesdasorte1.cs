/*
 * Provides a one-step sequence: whatever type is requested, GetStep returns a step that runs
 * immediately on any URL, navigates the browser to the sports page and then ends the sequence with
 * AutoSurfFinished. Odds rows are never highlighted.
 */
#region
using ValnoLor.AutoSurf.Bookmaker;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

#endregion

namespace ValnoLor.AutoSurf.Bookmaker {
  class Esportesdasorte1 : AutoSurfBookmaker {
    public Esportesdasorte1() : base(new ValnoLor.Bookmaker.Esportesdasorte1()) {
      AutoSurfSupported = true;
    }

    public override AutoSurfStep GetStep(AutoSurfType autoSurfType) {
      return new MainPage();
    }

    public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success) {
    }

    #region Autosurd Steps

    private class MainPage : AutoSurfStep {

      public override StartType StartType {
        get { return StartType.RunImmediately; }
      }

      public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
        return true;
      }

      /// <summary>
      /// Reports Success as soon as navigation starts, without waiting for the page to load.
      /// </summary>
      public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
        browser.Navigate(@"http://esportesdasorte1.com/sports/");
        return AutoSurfResult.Success;
      }
      public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
        return new AutoSurfFinished(); }
    }

    #endregion
  }
}
