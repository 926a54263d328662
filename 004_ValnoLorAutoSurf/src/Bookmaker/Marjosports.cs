/*
 * Logs into the bookmaker by browsing. Every request type starts with PreLogin, which navigates to
 * the home dashboard and then either ends the sequence or, when AutoSurfInfo.DoLogin is set, moves
 * to Login. Login waits for the next completed page load, fills the username and password fields
 * and clicks the login button through generated jQuery scripts, then finishes.
 */
#region
using System;
using System.Web;
using ValnoLor.AutoSurf.Bookmaker;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

#endregion

namespace ValnoLor.AutoSurf.Bookmaker {
  class Marjosports : AutoSurfBookmaker {
    public Marjosports() : base(new ValnoLor.Bookmaker.Marjosports()) {
      AutoSurfSupported = true;
    }

    /// <summary>
    /// All three branches return the same first step, so the requested type does not change the
    /// sequence.
    /// </summary>
    public override AutoSurfStep GetStep(AutoSurfType autoSurfType) {
      switch (autoSurfType) {
        case AutoSurfType.HorseRacing:
          return new PreLogin();
        case AutoSurfType.Tennis:
          return new PreLogin();
        default:
          return new PreLogin();
      }
    }

    public override void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success) {
    }

    #region Autosurd Steps

    private class PreLogin : AutoSurfStep {

      public override StartType StartType {
        get { return StartType.RunImmediately; }
      }

      public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
        return true;
      }

      public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
        browser.Navigate("https://www.marjosports.com/#/home/dashboard");
        return AutoSurfResult.Success;
      }
      public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
        if (autoSurfInfo.DoLogin)
          return new Login();
        else 
          return new AutoSurfFinished(); 
      }
    }

    private class Login : AutoSurfStep {

      public override StartType StartType {
        // Waiting for a completed document makes the scripts run after the dashboard has loaded,
        // not right after navigation starts.
        get { return StartType.RunAfterDocumentCompleted; }
      }

      public override bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
        return true;
      }

      public override AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {

        // Credentials are JavaScript-string-encoded before being placed in the single-quoted val()
        // argument, so quotes or backslashes in them stay inside the literal.
        string script = @JQuery.GetCode(@"#txtUser", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Username))).Replace(JQuery.Shortcut,"$");
        browser.Navigate(script);

        script = @JQuery.GetCode(@"#txtPwd", string.Format("val('{0}')", HttpUtility.JavaScriptStringEncode(autoSurfInfo.Password))).Replace(JQuery.Shortcut,"$");
        browser.Navigate(script);

        // The click is sent last, after both fields have been set.
        script = @JQuery.GetCode(@"#loguese", "click()").Replace(JQuery.Shortcut,"$");
        browser.Navigate(script);

        return AutoSurfResult.Success;
      }
      public override AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo) {
        return new AutoSurfFinished(); 
      }
    }

    #endregion
  }
}
