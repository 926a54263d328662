/*
 * Drives a per-bookmaker automatic browsing sequence: subclasses supply the first step for a
 * requested type through GetStep, and the base class runs steps one after another, with each
 * step's result choosing the next step and when it starts. AutoSurf is the entry point; it fills
 * in credentials, logs warnings and hands off to RunNextStep. RunNextStep keeps the current step
 * in NextStep and the AutoSurfInfo in a saved field, so AutoSurfDocumentCompleted can resume after
 * a page load. Steps that wait for a condition are polled with one-shot timers whose callbacks are
 * marshalled back to the browser's thread. A failed step clears AutoSurfEnabled, which stops
 * page-load triggers until AutoSurf is called again, and static helpers compare odds and handicap
 * limits and send log lines to one of three log names by bookie number.
 */
#region
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Timers;
using ValnoLor.AutoSurf.Properties;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using Timer = System.Timers.Timer;

#endregion

namespace ValnoLor.AutoSurf {
  public abstract class AutoSurfBookmaker {
    private delegate void InjectJQueryDelegate(RebelBrowser webBrowser, string scriptAtPageLoad);

    private delegate void PrepareCallDelegate(AutoSurfStep nextStep, RebelBrowser browser, string currentUrl,
      AutoSurfInfo autoSurfInfo);

    public abstract void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success);

    public abstract AutoSurfStep GetStep(AutoSurfType autoSurfType);

    private readonly BookmakerBase _bookmaker = null;
    /// <summary>
    /// Checked by AutoSurf; while it is false, no step is run and the browser is only sent to the
    /// requested URL, except for one bookmaker value where nothing happens.
    /// </summary>
    public bool AutoSurfSupported = false;
    /// <summary>
    /// Cleared by AutoSurfFailed and set again by each AutoSurf call for a supported bookmaker;
    /// AutoSurfDocumentCompleted does nothing while it is false.
    /// </summary>
    public bool AutoSurfEnabled = true;

    private AutoSurfStatus m_Status = null;
    private string lastNavigatedUrl = string.Empty;
    /// <summary>
    /// Holds the arguments for each pending retry timer, keyed by the timer itself. Entries are
    /// added in PrepareDelayedWork and removed when that timer fires, always under m_timerLock,
    /// because Elapsed runs on a thread-pool thread.
    /// </summary>
    private Dictionary<Timer, Tuple<AutoSurfStep, RebelBrowser, string, AutoSurfInfo>> m_TimerData =
      new Dictionary<Timer, Tuple<AutoSurfStep, RebelBrowser, string, AutoSurfInfo>>();

    private object m_timerLock = new object();
    private AutoSurfStep m_NextStep = null;
    /// <summary>
    /// The AutoSurfInfo last passed to RunNextStep; page-load triggers carry no info of their own,
    /// so AutoSurfDocumentCompleted reuses this one.
    /// </summary>
    private AutoSurfInfo autoSurfInfoSaved = null;

    public AutoSurfBookmaker(BookmakerBase bookmaker) {
      _bookmaker = bookmaker;
    }

    public string Name {
      get { return _bookmaker.DisplayName; }
    }

    public BookmakerEnum NameEnum {
      get { return _bookmaker.NameEnum; }
    }

    public bool SameBookieOk {
      get { return !_bookmaker.IsLimiting; }
    }

    public BookmakerBase Bookmaker {
      get { return _bookmaker; }
    }

    public virtual Color BackColor {
      get { return Color.FromArgb(230, 230, 230); }
    }

    public virtual Color LayColor {
      get { return Color.FromArgb(230, 230, 230); }
    }

    public virtual string BackString {
      get { return Common.Properties.strings.Stake; }
    }

    /// <summary>
    /// Replaces the default domain text with the chosen domain anywhere in the URL, then applies
    /// that domain's path replacements if it has any. On any exception, such as a null URL or a
    /// null domainToUse, it logs the values with "null" placeholders and returns the URL unchanged.
    /// </summary>
    public string ApplyDomain(string url, DomainInformation domainToUse) {
      try {
        string result = url.Replace(Bookmaker.DefaultDomain.Domain, domainToUse.Domain);
        if (domainToUse.PathOperations != null) {
          result = domainToUse.PathOperations.ApplyReplacements(result);
        }
        return result;
      } catch (Exception ex) {
        LogEngine.Log(
          string.Format(
            "Failed to apply domain for bookie {0}. Incoming url '{1}'. Trying to replace '{2}' with '{3}'. {4}",
            Bookmaker.DisplayName, string.IsNullOrEmpty(url) ? "null" : url,
            string.IsNullOrEmpty(Bookmaker.DefaultDomain.Domain) ? "null" : Bookmaker.DefaultDomain.Domain,
            domainToUse == null ? "domainToUseNULL" : string.IsNullOrEmpty(domainToUse.Domain) ? "null" : domainToUse.Domain, ex),
          LogLevel.ERROR);
        return url;
      }
    }

    public virtual void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo) { }

    public virtual string HighlightBackColor {
      get { return "lightgreen"; }
    }

    public virtual string HighlightBackColor2 {
      get { return "lime"; }
    }

    public virtual string HighlightWarningBackColor {
      get { return "red"; }
    }

    public virtual string HighlightWarningBackColor2 {
      get { return "darkred"; }
    }

    public virtual string HighlightForeColor {
      get { return "black"; }
    }

    public virtual void AlreadyLoggedIn() {
      Log(BookmakerNr, Properties.strings.AutoSurfBookmaker_Already_logged_in, LogLevel.DEBUG, true);
    }

    public AutoSurfStatus Status {
      get { return m_Status; }
      set { m_Status = value; }
    }

    /// <summary>
    /// Reads through Status, so Status must be assigned before any instance Log overload is used.
    /// </summary>
    public int BookmakerNr {
      get { return m_Status.BookmakerNr; }
    }

    /// <summary>
    /// Sets the UI culture, then resolves credentials: DoLogin stays true only if the stored
    /// username and password are both non-empty, and two specific bookmaker values force it to true
    /// regardless. Test mode with RunPostTest runs only PostTest, and an unsupported bookmaker just
    /// navigates to the requested URL. Otherwise the first step for autoSurfType is fetched and
    /// run.
    /// </summary>
    public void AutoSurf(RebelBrowser browser, AutoSurfStatus status, AutoSurfType autoSurfType, AutoSurfInfo autoSurfInfo,
      string languageCode) {
      Localization.SetCurrentCultures(languageCode);

      BookmakerLogin loginInfo = ValnoLor.AutoSurf.LoginInfo.Get(status.Bookmaker);
      if(autoSurfInfo.DoLogin) autoSurfInfo.DoLogin = (loginInfo.UserName.Length > 0 && loginInfo.Password.Length > 0);

      if (status.Bookmaker == BookmakerEnum.Netbet || status.Bookmaker == BookmakerEnum.Mars)
        autoSurfInfo.DoLogin = true;
      autoSurfInfo.Username = loginInfo.UserName;
      autoSurfInfo.Password = loginInfo.Password;

      if (autoSurfInfo.TestMode && autoSurfInfo.RunPostTest) {
        status.Log("Running post test...", false);
        PostTest(browser, autoSurfInfo);
        status.Log("OK");
      } else if (!AutoSurfSupported) {
        if (this.Bookmaker.NameEnum != BookmakerEnum.Netbet) {
          status.Log(
            string.Format("AutoSurf not supported for {0}", ValnoLor.Bookmaker.Bookmakers.GetDisplayName(status.Bookmaker)),
            false);
          browser.Navigate(autoSurfInfo.Url.OriginalString);
        }
      } else {
        // Unknown type with no login means an automatic start without credentials, so the user is
        // told they were not entered.
        if (autoSurfType == AutoSurfType.Unknown && !autoSurfInfo.DoLogin) {
          status.Log(
            string.Format(Properties.strings.AutoSurfBookmaker_Username_and_password_not_entered,
              ValnoLor.Bookmaker.Bookmakers.GetDisplayName(status.Bookmaker)), true);
        }

        AutoSurfEnabled = true;
        if (autoSurfInfo.Reversed)
          Log(autoSurfInfo.BookieNr, Properties.strings.AutoSurfBookmaker_Warning + ": " + Properties.strings.AutoSurfBookmaker_Warning_Odds_might_be_reversed, 
            LogLevel.WARNING);
        if (autoSurfInfo.Sport == SportEnum.Baseball) {
          // An empty rule for baseball produces a warning; other sports skip this check.
          if(autoSurfInfo.Rule.Equals("")) 
            Log(autoSurfInfo.BookieNr, Properties.strings.AutoSurfBookmaker_Warning + ": " + Properties.strings.AutoSurfBookmaker_Warning_Baseball_rule_is_Listed, 
              LogLevel.WARNING);
        }
        
        // An explicit type means the user chose the action, so the first step runs at once even if
        // its StartType would wait. With Unknown, RunNextStep runs it only when its StartType is
        // RunImmediately.
        bool startImmediately = false;
        if(autoSurfType != AutoSurfType.Unknown) {
          Log(autoSurfInfo.BookieNr, "User Forced AutoSurf", LogLevel.INFO);
          startImmediately = true;
        }

        // Uses the stored lastNavigatedUrl, not the request URL, as the current page.
        RunNextStep(autoSurfType, browser, lastNavigatedUrl, startImmediately, autoSurfInfo);
      }
    }

    public string LastNavigatedUrl {
      get { return lastNavigatedUrl; }
      set { lastNavigatedUrl = value; }
    }

    /// <summary>
    /// Schedules one recheck of nextStep after its RetryIntervalMilliseconds. AutoReset false makes
    /// the timer fire once, and the arguments are stored before Start, so the Elapsed handler
    /// always finds them.
    /// </summary>
    private void PrepareDelayedWork(AutoSurfStep nextStep, RebelBrowser browser, string currentUrl,
      AutoSurfInfo autoSurfInfo) {
      Timer timer = new Timer {Interval = nextStep.RetryIntervalMilliseconds, AutoReset = false};
      timer.Elapsed += OnTimerElapsed;
      lock (m_timerLock) {
        m_TimerData.Add(timer, new Tuple<AutoSurfStep, RebelBrowser, string, AutoSurfInfo>(
            nextStep, browser, currentUrl, autoSurfInfo));
      }

      timer.Start();
    }

    /// <summary>
    /// Runs on a thread-pool thread: it takes this timer's arguments out of the map under the lock
    /// and hands them to PrepareCall, which moves the work to the browser's thread.
    /// </summary>
    private void OnTimerElapsed(object sender, ElapsedEventArgs ea) {
      Timer timer = (Timer)sender;
      timer.Stop();
      Tuple<AutoSurfStep, RebelBrowser, string, AutoSurfInfo> data;
      lock (m_timerLock) {
        data = m_TimerData[timer];
        m_TimerData.Remove(timer);
      }

      PrepareCall(data.Item1, data.Item2, data.Item3, data.Item4);
    }

    /// <summary>
    /// Returns quietly if the browser is gone, and re-queues itself through BeginInvoke when called
    /// off the UI thread. On the UI thread it runs the step, skipping the URL check, once the
    /// step's condition holds or its condition wait has timed out. Otherwise it schedules another
    /// timer, so polling repeats every RetryIntervalMilliseconds.
    /// </summary>
    private void PrepareCall(AutoSurfStep nextStep, RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) {
      if (browser == null || browser.IsDisposed) return;
      if (browser.InvokeRequired || (browser.Parent != null && browser.Parent.InvokeRequired)) {
        browser.BeginInvoke(new PrepareCallDelegate(PrepareCall), nextStep, browser, currentUrl, autoSurfInfo);
      } else {
        if (TryCallRequiredConditionMet(nextStep, browser, currentUrl, autoSurfInfo) || nextStep.RequiredConditionTimedout) {
          if(nextStep.RequiredConditionTimedout)
            Log("Wait for next step timeout. Running anyway!");
          RunIfRequiredUrl(browser, currentUrl, true, autoSurfInfo);
        } else {
          PrepareDelayedWork(nextStep, browser, currentUrl, autoSurfInfo);
        }
      }
    }

    /// <summary>
    /// An exception in the step's check counts as not met, so polling continues instead of ending
    /// the sequence.
    /// </summary>
    private bool TryCallRequiredConditionMet(AutoSurfStep nextStep, RebelBrowser browser, string currentUrl,
      AutoSurfInfo autoSurfInfo) {
      try {
        return nextStep.RequiredConditionMet(browser, currentUrl, autoSurfInfo);
      } catch (Exception ex) {
        Log("RequiredCondition exception: " + ex.Message, LogLevel.DEBUG);
        return false;
      }
    }

    public AutoSurfStep NextStep {
      get { return m_NextStep; }
      set { m_NextStep = value; }
    }

    /// <summary>
    /// Page-load hook: only a step whose StartType is RunAfterDocumentCompleted reacts here, and it
    /// must still pass RequiredUrl for currentUrl. The other known start types are started
    /// elsewhere or never, so they are ignored.
    /// </summary>
    public void AutoSurfDocumentCompleted(RebelBrowser browser, string currentUrl) {
      if (!AutoSurfEnabled) return;
      if (NextStep != null) {
        if (NextStep.StartType == StartType.RunAfterDocumentCompleted) {
          RunIfRequiredUrl(browser, currentUrl, false, autoSurfInfoSaved);
        } else if (NextStep.StartType == StartType.DontRun) {
        } else if (NextStep.StartType == StartType.RunImmediately) {
        } else if (NextStep.StartType == StartType.RunWhenConditionMet) {
        } else {
          Log("Don't know how to handle type " + NextStep.StartType);
        }
      }
    }

    /// <summary>
    /// Replaces the current step with the first step for type, then runs it under the usual start
    /// rules.
    /// </summary>
    public void RunNextStep(AutoSurfType type, RebelBrowser browser, string currentUrl, bool startImmediately,
      AutoSurfInfo autoSurfInfo) {
      NextStep = GetStep(type);
      RunNextStep(browser, currentUrl, startImmediately, autoSurfInfo);
    }

    /// <summary>
    /// A finished sequence is not run; it is swapped for the Login step so the sequence can start
    /// again from there. Otherwise the info is saved for later page-load triggers, and the step
    /// starts now only when forced or when its StartType is RunImmediately. Other start types wait
    /// for a page load or a timer.
    /// </summary>
    public void RunNextStep(RebelBrowser browser, string currentUrl, bool runImmediately, AutoSurfInfo autoSurfInfo) {
      if (NextStep == null) {
        Log("No next step to run");
      } else if (NextStep is AutoSurfFinished) {
        Log("AutoSurf Finished! Resetting. Click again to restart AutoSurf with Login.");
        NextStep = GetStep(AutoSurfType.Login);
      } else {
        autoSurfInfoSaved = autoSurfInfo;
        if (runImmediately || NextStep.StartType == StartType.RunImmediately) {
          RunIfRequiredUrl(browser, currentUrl, runImmediately, autoSurfInfo);
        }
      }
    }

    /// <summary>
    /// runImmediately bypasses the URL check; otherwise the step decides from the current URL
    /// whether this page is the one it works on. jQuery is injected first when the step asks for
    /// it.
    /// </summary>
    private void RunIfRequiredUrl(RebelBrowser browser, string currentUrl, bool runImmediately,
      AutoSurfInfo autoSurfInfo) {
      if (runImmediately || NextStep.RequiredUrl(currentUrl, browser, autoSurfInfo)) {
        if (NextStep.RequiresJQuery) {
          InjectJQuery(browser, NextStep.JQueryStartupScript);
        }
        Log(NextStep + " " + Properties.strings.AutoSurfBookmaker_Starting, NextStep.LogLevelStatus);
        Log("Triggered by URL\t" + currentUrl, LogLevel.DEBUG);
        AutoSurfRun(currentUrl, browser, autoSurfInfo);
      } else {
        Log(NextStep + " Ignoring\t" + currentUrl, LogLevel.DEBUG);
      }
    }

    /// <summary>
    /// Runs the current step and maps its result. Success and SuccessRunNext advance, and
    /// SuccessRunNext also starts the next step at once. Failed, or any exception thrown by the
    /// step, stops the sequence with a retry hint.
    /// </summary>
    internal void AutoSurfRun(string currentUrl, RebelBrowser browser, AutoSurfInfo autoSurfInfo) {
      AutoSurfResult result = AutoSurfResult.Failed;
      try {
        // Breaks into an attached debugger when a step marked DontRun is reached.
        if (Debugger.IsAttached && NextStep.StartType == StartType.DontRun)
          Debugger.Break();
        result = NextStep.Run(browser, currentUrl, autoSurfInfo);
      } catch (Exception ex) {
        string message = NextStep + " " + Properties.strings.AutoSurfBookmaker_FAILED;
        LogEngine.LogOldstyle("Client", string.Empty, autoSurfInfo.AutoSurfBookmaker.Name + " " + message + "\n"+
          "Complete exception:\n" + ex, LogLevel.ERROR, true);
        if (Debugger.IsAttached) {
          Log("(Debug) Complete exception: " + ex);
        }
        result = AutoSurfResult.Failed;
      }

      if (result == AutoSurfResult.Success)
        AutoSurfSuccess(browser, currentUrl, false, autoSurfInfo);
      else if (result == AutoSurfResult.SuccessRunNext)
        AutoSurfSuccess(browser, currentUrl, true, autoSurfInfo);
      else if (result == AutoSurfResult.Failed)
        AutoSurfFailed(NextStep.UserRetryStep);
      else if (result == AutoSurfResult.FailedRetryAfterPageLoad) {
        // The first FailedRetryAfterPageLoad only raises RetryCounter from 0 to 1 and leaves
        // NextStep in place, so a later page load retries it; the next such result fails the
        // sequence. The count text is added only above 1, so with a counter of 1 the logged line
        // is just the prefix.
        if (NextStep.RetryCounter > 0) {
          Log("Failed after retrying " + (NextStep.RetryCounter > 1
            ? NextStep + " " + NextStep.RetryCounter + " times"
            : ""));
          AutoSurfFailed(NextStep.UserRetryStep);
        } else {
          NextStep.RetryCounter = NextStep.RetryCounter + 1;
        }
      }
    }

    /// <summary>
    /// Moves NextStep to the step the finished one chooses. The new step starts now when the result
    /// asked for it or its StartType is RunImmediately, and is polled by timer when its StartType
    /// is RunWhenConditionMet. Otherwise it waits for AutoSurfDocumentCompleted or never runs.
    /// </summary>
    private void AutoSurfSuccess(RebelBrowser browser, string currentUrl, bool runImmediately,
      AutoSurfInfo autoSurfInfo) {
      if (Debugger.IsAttached) Log(NextStep + " " + Properties.strings.AutoSurfBookmaker_Success, NextStep.LogLevelStatus);

      NextStep = NextStep.GetNextStep(autoSurfInfo);
      if (runImmediately || NextStep.StartType == StartType.RunImmediately) {
        RunNextStep(browser, currentUrl, true, autoSurfInfo);
      } else if (NextStep.StartType == StartType.RunWhenConditionMet) {
        PrepareDelayedWork(NextStep, browser, currentUrl, autoSurfInfo);
      }
    }

    /// <summary>
    /// Chooses the retry hint from the failed step's UserRetryStep type and disables page-load
    /// triggering until AutoSurf runs again.
    /// </summary>
    private void AutoSurfFailed(AutoSurfType type) {
      string retryText;
      switch (type) {
        case AutoSurfType.HorseRacing:
          retryText = Properties.strings.AutoSurfBookmaker_Click_event_name_to_retry_;
          break;
        case AutoSurfType.Tennis:
          retryText = Properties.strings.AutoSurfBookmaker_Click_participant_name_to_retry_;
          break;
        default:
          retryText = Properties.strings.AutoSurfBookmaker_Click__A__button_to_retry_;
          break;
      }
      Log(NextStep + " " + Properties.strings.AutoSurfBookmaker_FAILED + "." + Environment.NewLine +
          retryText, LogLevel.NOTICE);
      AutoSurfEnabled = false;
    }

    /// <summary>
    /// Hops to the browser's thread the same way PrepareCall does and logs whether injection
    /// worked. The outcome is not returned, so RunIfRequiredUrl goes on to run the step either way.
    /// </summary>
    internal void InjectJQuery(RebelBrowser webBrowser, string scriptAtPageLoad) {
      if (webBrowser == null || webBrowser.IsDisposed) return;
      if (webBrowser.InvokeRequired || (webBrowser.Parent != null && webBrowser.Parent.InvokeRequired)) {
        webBrowser.BeginInvoke(new InjectJQueryDelegate(InjectJQuery), webBrowser, scriptAtPageLoad);
      } else {
        bool success = webBrowser.InjectJQuery(scriptAtPageLoad);
        if (success) Log("jQuery injected", LogLevel.DEBUG);
        else Log("jQuery injection failed", LogLevel.WARNING);
      }
    }

    protected void GotoLoginPageAndSendLoggedInCookies(RebelBrowser browser, string url, string domainUrl) {
      string cookies = CookieCache.Load(NameEnum);
    }

    #region Logging
    /// <summary>
    /// Instance overloads log under this bookmaker's number and default to INFO; the static ones
    /// take the number explicitly and default to NOTICE.
    /// </summary>
    private void Log(string msg) {
      Log(msg, LogLevel.INFO);
    }

    private void Log(string msg, LogLevel level) {
      Log(BookmakerNr, msg, level);
    }

    private void Log(string msg, LogLevel level, bool newLine) {
      Log(BookmakerNr, msg, level, newLine);
    }

    public static void Log(int bookieNr, string msg) {
      Log(bookieNr, msg, LogLevel.NOTICE);
    }

    public static void Log(int bookieNr, string msg, LogLevel level) {
      Log(bookieNr, msg, level, true);
    }

    /// <summary>
    /// Bookie number 1 writes to AutoSurf2 and 2 to AutoSurf3; every other number, including 0,
    /// goes to AutoSurf1.
    /// </summary>
    public static void Log(int bookieNr, string msg, LogLevel level, bool newLine) {
      string filename = "AutoSurf1";
      if (bookieNr == 1)
        filename = "AutoSurf2";
      if (bookieNr == 2)
        filename = "AutoSurf3";
      LogEngine.LogOldstyle(filename, string.Empty, msg, level, newLine);
    }
    #endregion

    #region util
    /// <summary>
    /// Compares the odds as text in the bookmaker's odds format, so values that differ only beyond
    /// the shown precision count as unchanged. A current value of zero is treated as unreadable and
    /// returns Unknown.
    /// </summary>
    public static OddsComparisonEnum VerifyOdds(decimal currentOdds, AutoSurfInfo autoSurfInfo) {
      if (currentOdds != 0) {
        string currentOddsStr = currentOdds.ToString(autoSurfInfo.AutoSurfBookmaker.Bookmaker.OddsFormat);
        string startedSurfingOddsStr = autoSurfInfo.Odds.ToString(autoSurfInfo.AutoSurfBookmaker.Bookmaker.OddsFormat);

        if (currentOddsStr == startedSurfingOddsStr) {
          Log(autoSurfInfo.BookieNr,
            string.Format(Properties.strings.AutoSurfBookmaker_Odds_still__0_,
              autoSurfInfo.Odds.ToString(autoSurfInfo.AutoSurfBookmaker.Bookmaker.OddsFormat)), LogLevel.INFO);
          return OddsComparisonEnum.CurrentOddsEquelsOldOdds;
        } else {
          string changeStr;
          // Handicap and over/under messages include the participant handicap; other odds types
          // name only the old and new odds.
          switch (autoSurfInfo.OddsType) {
            case "AsianHandicap": 
            case "EuropeanHandicap":
              changeStr = string.Format(
                Properties.strings.AutoSurfBookmaker_Odds_for_handicap___0___have_changed_from__1__to__2_, 
                autoSurfInfo.ParticipantHandicap, startedSurfingOddsStr, currentOddsStr);
              break;
            case "OverUnder":
              changeStr = string.Format(
                Properties.strings.AutoSurfBookmaker_Odds_for_over_under___0___have_changed_from__1__to__2_, 
                autoSurfInfo.ParticipantHandicap, startedSurfingOddsStr, currentOddsStr);
              break;
            default:
              changeStr = string.Format(
                Properties.strings.AutoSurfBookmaker_Odds_have_changed_from__0__to__1_, 
                startedSurfingOddsStr, currentOddsStr);
              break;
          }

          // For a back bet lower odds are worse, and for a lay bet higher odds are worse. Backing
          // at 2.10 and now seeing 2.05 returns less favourable with a warning, while 2.20 returns
          // more favourable, logged at DEBUG.
          if ((autoSurfInfo.IsBack && currentOdds < autoSurfInfo.Odds)
              || (!autoSurfInfo.IsBack && currentOdds > autoSurfInfo.Odds)) {
            Log(autoSurfInfo.BookieNr, changeStr,
              LogLevel.WARNING);
            return OddsComparisonEnum.CurrentOddsLessFavourableThanOldOdds;
          } else {
            Log(autoSurfInfo.BookieNr, changeStr, LogLevel.DEBUG);
            return OddsComparisonEnum.CurrentOddsMoreFavourableThanOldOdds;
          }
        }
      } else {
        Log(autoSurfInfo.BookieNr, "Odds are zero, won't verify..", LogLevel.WARNING);
        return OddsComparisonEnum.Unknown;
      }
    }

    /// <summary>
    /// Only AsianHandicap and OverUnder have a line to check; every other odds type,
    /// EuropeanHandicap included, passes. The current value is compared exactly with the normalised
    /// handicap, but the message shows the unnormalised one.
    /// </summary>
    public static bool VerifyLimit(decimal currentLimit, AutoSurfInfo autoSurfInfo) {
      if (autoSurfInfo.OddsType != "AsianHandicap" && autoSurfInfo.OddsType != "OverUnder") return true;
      if (currentLimit != autoSurfInfo.ParticipantHandicapNorm) {
        string msg = "";
        if (autoSurfInfo.OddsType == "AsianHandicap")
          msg = string.Format(Properties.strings.AutoSurfBookmaker_Handicap_has_changed_from__0__to__1_, 
            autoSurfInfo.ParticipantHandicap, currentLimit);
        else if (autoSurfInfo.OddsType == "OverUnder")
          msg = string.Format(Properties.strings.AutoSurfBookmaker_Limit_has_changed_from__0__to__1_, 
            autoSurfInfo.ParticipantHandicap, currentLimit);
        Log(autoSurfInfo.BookieNr, msg, LogLevel.WARNING);
        return false;
      }
      return true;
    }
    #endregion
  }
}
