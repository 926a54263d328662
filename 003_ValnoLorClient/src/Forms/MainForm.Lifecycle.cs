/*
 * Runs the main window's life cycle: start-up in MainForm_Load, closing and tray minimizing, the
 * single-instance check, and the callbacks from background work (update checks, failed arb
 * fetches, failed logins, arb details). Each callback first posts itself to the UI thread with
 * BeginInvoke before touching controls. Load works in a fixed order: settings, the single-instance
 * mutex, proxy, odds operator, session, login, a synchronous update check, and only then the
 * polling timer through SetupTimerToActivateNextTick and Start. Hiding arbs counts the affected
 * rows with CountArbsToHide and then records the exclusion, on the server for admin or in the
 * local excludedData list for users. Either way the grid is redrawn through FilterArbs and
 * GetArbsUpdateUI.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using ValnoLor.AutoUpdate;
using ValnoLor.Calculate.Common;
using ValnoLor.Calculate.Common.Market;
using ValnoLor.Client.Common;
using ValnoLor.Client.Core;
using ValnoLor.Client.Forms.Options;
using ValnoLor.Client.Forms.SubForm;
using ValnoLor.Client.Properties;
using ValnoLor.Client.Service;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.LightWeightModel.Utils;
using ValnoLor.Logging;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.Client.Forms
{
  /// <summary>
  /// HovedForm.
  /// </summary>
  public sealed partial class MainForm
  {
    #region AutoUpdate Form

    /// <summary>
    /// btnUpdate.Tag holds "fileName|newVersion" as stored by NewVersionExists. When the tag is
    /// set, the update form opens for that known version; when it is empty, AutoUpdate is left to
    /// look for one. btnUpdate_ItemClick treats an Abort result as a request to quit.
    /// </summary>
    private DialogResult ShowAutoUpdateForm()
    {
      if (btnUpdate.Tag != null && btnUpdate.Tag.ToString().Length > 0)
      {
        // For example, "setup.zip|2.1" splits into the file name and the version; the assert
        // checks for exactly two parts in debug builds.
        var s = btnUpdate.Tag.ToString().Split('|');
        Debug.Assert(s.Length == 2);
        return AutoUpdate.ShowAutoUpdateForm(this, s[0], s[1]);
      }
      else
        return AutoUpdate.ShowAutoUpdateForm(this);
    }

    #endregion

    #region HelpForm

    private void ShowHelp()
    {
      // The form is not modal, so the main window stays usable while help is open.
      var f = new HelpForm();
      f.StartPosition = FormStartPosition.CenterScreen;
      f.Show();
      f.Focus();
    }

    private void btnHelp_ItemClick(object sender, ItemClickEventArgs e)
    {
      ShowHelp();
    }

    private void btnManual_ItemClick(object sender, ItemClickEventArgs e)
    {
      // Program.IsVB chooses whether the manual opens with its full content; F1 in
      // MainForm_KeyDown always passes false.
      bool vb = Program.IsVB;
      ShowManual(vb);
    }

    private void ShowManual(bool fullAbc)
    {
      new Education.EducationForm(fullAbc, true).Show();
    }

    #endregion

    /// <summary>
    /// Called when an update check finishes, possibly on a worker thread. A new version pauses
    /// polling, shows btnUpdate with its tag, alerts the user and may open the update dialog. No
    /// new version hides the button again.
    /// </summary>
    public void NewVersionExists(bool newVersionExists, string fileName, string newVersion)
    {
      if (FormHelper.FormIsNullOrDisposed(this)) return;

      // BeginInvoke queues the same call on the UI thread without blocking the caller; that second
      // pass repeats the disposed check.
      if (InvokeRequired)
        this.BeginInvoke(new NewVersionDelegate(NewVersionExists), newVersionExists, fileName, newVersion);
      else
      {
        if (newVersionExists)
        {
          Pause();
          btnUpdate.Visibility = BarItemVisibility.Always;
          // This is the format ShowAutoUpdateForm splits on '|'.
          btnUpdate.Tag = fileName + "|" + newVersion;

          Alert.FlashWindow(this.Handle);
          Alert.PlaySound();

          // Automatically open auto-update-window if not betting or options-form are open (otherwise the user would be in the middle of something and Auto-Update would just be in the way)
          if (!FormOpen(typeof(BettingForm)) && !FormOpen(typeof(OptionsFormNew)))
          {
            // ShowDialog blocks here until the update form closes, and polling stays paused until
            // something restarts it.
            var f = new AutoUpdateForm(AutoUpdate, fileName, newVersion);
            f.ShowDialog(this);
          }
        }
        else
        {
          btnUpdate.Visibility = BarItemVisibility.Never;
          // An empty tag makes ShowAutoUpdateForm run a fresh check instead of using a known file.
          btnUpdate.Tag = string.Empty;

          // Update GUI
          if (btnStart.Visibility == BarItemVisibility.Always)
            PrintStatus(Client.Properties.strings.ValnoLor + " " + Client.Properties.strings.MainForm_is_paused);

          // We're finished for this time if not custom url
          if (!CustomUpdateURL)
            return;

          // Otherwise check once more against the standard url.
          if (recheckOnceForNewVersion)
          {
            // A second "no version" answer in a row means the standard URL was already tried once.
            // The flag is cleared for the next round and the chain stops here instead of
            // rechecking forever.
            recheckOnceForNewVersion = false;
            return;
          }
          else
          {
            // This is the first "no version" answer from the custom URL, so the flag marks that
            // one recheck against the standard URL is under way.
            recheckOnceForNewVersion = true;
          }

          // CustomUpdateURL is false only around the CheckForNewVersion call, so that one check
          // uses the standard URL; setting it back keeps later checks on the custom URL.
          CustomUpdateURL = false;
          CheckForNewVersion();

          CustomUpdateURL = true;
        }
      }
    }

    /// <summary>
    /// Flushes the log engine, then counts logging as working only if the log file under TEMP
    /// exists and was written within the last 60 seconds. Any other outcome, including a
    /// file-system exception swallowed by the empty catch, leaves ok false, so the finally block
    /// shows and logs the warning.
    /// </summary>
    private void VerifyLogfilesAreWritten()
    {
      // Flush all other logs first
      LogEngine.Flush();

      bool ok = false;
      try
      {
        string t = Environment.GetEnvironmentVariable("TEMP");
        // Without a TEMP variable the literal "%TEMP%" is used unexpanded, so the path is relative
        // to the current directory.
        if (t == null)
          t = "%TEMP%";
        var fileName = Path.Combine(t, strings.ValnoLor + "\\" + strings.ValnoLor + ".log");
        if (File.Exists(fileName))
          if (DateTime.Now - new FileInfo(fileName).LastWriteTime < new TimeSpan(0, 0, 60))
            ok = true;
      }
      catch
      {
      }
      finally
      {
        if (!ok)
        {
          Instance.PrintStatus(strings.MainForm_Warning__Logfiles_are_not_written);
          Log.Print(strings.MainForm_Warning__Logfiles_are_not_written, LogLevel.Error);
        }
      }
    }

    /// <summary>
    /// Handles a failed arb fetch reported by background work. LoginRequired switches the loop to
    /// login and makes the next tick due at once. AccountExpired pauses, shows the subscription
    /// dialog (which can end the program) and then restarts polling. None and NoData change
    /// nothing.
    /// </summary>
    internal void GetArbsFailed(IWin32Window owner, DataStatus status)
    {
      if (FormHelper.FormIsNullOrDisposed(this)) return;

      if (InvokeRequired)
      {
        BeginInvoke(new GetArbStatusDelegate(GetArbsFailed), owner, status);
        return;
      }
      else
      {
        Log.Print("GetArbsFailed: " + status.ToString());

        switch (status)
        {
          case DataStatus.None:
            break;
          case DataStatus.LoginRequired:
            ClientLoopMode = LoopMode.Login;
            SetupTimerToActivateNextTick();
            break;
          case DataStatus.NoData:
            break;
          case DataStatus.AccountExpired:
            // Säkerhetsåtgärd
            Pause();
            // ShowSubscriptionEnded resets the session status and sets the loop back to GetArbs,
            // so the Start below resumes fetching instead of hitting the same expiry again.
            ShowSubscriptionEnded(owner, true);

            // Iordninställ för omstart
            SetupTimerToActivateNextTick();
            Start();
            break;
        }
      }
    }

    /// <summary>
    /// Reacts to a failed login by status; statuses not listed here are ignored. firstLogin selects
    /// the wording for InvalidLogin and whether AccountExpired is acted on at all.
    /// </summary>
    internal void LoginFailed(IWin32Window owner, SessionState state, bool firstLogin)
    {
      if (FormHelper.FormIsNullOrDisposed(this)) return;

      if (InvokeRequired)
      {
        BeginInvoke(new StatusDelegate(LoginFailed), owner, state, firstLogin);
        return;
      }
      else
      {
        switch (state.Status)
        {
          case StatusEnum.InvalidLogin:
          {
            Pause();

            string username = Settings.Current.LoginUsername;
            PrintStatus(strings.Error + ": " + strings.MainForm_Incorrect_username_or_password);
            // Only the user name goes into the log, never the password.
            Log.Print(strings.Error + ": " + strings.MainForm_Incorrect_username_or_password + ". Username: " + username);

            var msg = strings.MainForm_Incorrect_username_or_password + ". " + strings.MainForm_Note_that_both_username_and_password_are_case_sensitive_;

            // On later logins the user can jump straight to the user options page to fix the
            // credentials; on the first login an OK box gives hints instead.
            if (!firstLogin)
            {
              msg += strings.MainForm_Do_you_want_to_open_options_and_verify_;
              var result = XtraMessageBox.Show(
                this,
                msg,
                strings.MainForm_Incorrect_username_or_password,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Exclamation);
              if (result == DialogResult.Yes)
                ShowOptions(OptionsFormNew.OptionPageEnum.UserOptions);
            }
            else
            {
              msg += Environment.NewLine + strings.MainForm_Check_login_info;

              // Kolla även om användaren har ett gammalt konto
              msg += Environment.NewLine + Environment.NewLine + strings.MainForm_If_you_created_your_account_before;
              msg += Environment.NewLine + "Otherwise, use your email.";

              XtraMessageBox.Show(
                this,
                msg,
                strings.MainForm_Incorrect_username_or_password,
                MessageBoxButtons.OK);
            }
            break;
          }
          case StatusEnum.AccountExpired:
          {
            // After the first login, an expired state reported here changes nothing.
            if (firstLogin)
            {
              // Säkerhetsåtgärd
              Pause();
              ShowSubscriptionEnded(owner, true);

              // Iordninställ för omstart
              SetupTimerToActivateNextTick();
              Start();
            }
            break;
          }
          case StatusEnum.TemporaryBlocked:
          {
            // Polling stays paused after the message; nothing here restarts it.
            Pause();

            Alert.FlashWindow(this.Handle);
            Alert.PlaySound();

            Log.Print("Logged in at anohter IP. Pausing.");

            var s = string.Format(strings.MainForm_Logged_in_at_another_computer);
            XtraMessageBox.Show(
              this,
              s,
              strings.MainForm_Logged_in_at_another_computer_Title,
              MessageBoxButtons.OK,
              MessageBoxIcon.Information);
            break;
          }
          case StatusEnum.InternalError:
          {
            Pause();

            Alert.FlashWindow(this.Handle);
            Alert.PlaySound();

            var s = string.Format(strings.MainForm_Service_is_temp_unavailable);
            XtraMessageBox.Show(
              this,
              s,
              strings.MainForm_Server_error,
              MessageBoxButtons.OK,
              MessageBoxIcon.Information);
            break;
          }
        }
      }
    }

    #region Subscription form

    /// <param name="owner">Kan vara null, döljer med andra ord betting-formen </param>
    private void ShowSubscriptionEnded(IWin32Window owner, bool subscriptionJustExpired)
    {
      // The owner may be null. The dialog hands its result back through the ref argument, and
      // Cancel requests Application.Exit.
      var form = new AccountInfoForm();

      DialogResult result = DialogResult.OK;
      form.ShowSubscriptionEnd(owner, ref result, subscriptionJustExpired);
      // Application.Exit does not return from this method, so the state changes below still run.
      if (result == DialogResult.Cancel)
        Application.Exit();

      // The session state is read, changed and written back as a whole through the SessionState
      // property.
      SessionState state = this.SessionState;
      state.SubscribedService = Constants.ServiceEnum.ArbAlert;
      state.Status = StatusEnum.Ok;
      SessionState = state;

      // Fortsätt med det vanliga jobbet
      ClientLoopMode = LoopMode.GetArbs;
    }

    private void ShowCantVerifySubscription()
    {
      var form = new AccountInfoForm();

      // Cancel ends the application; any other answer lets the caller continue.
      DialogResult result = form.ShowCantVerifySubscription(this);
      if (result == DialogResult.Cancel)
        Application.Exit();
    }

    #endregion

    /// <summary>
    /// Admin hiding registers the exclusion with RebelService until one day after the selected
    /// arb's last bet date, then redraws the grid from the local exclusion list. It returns without
    /// action if no arb is selected or the chosen level has no id.
    /// </summary>
    internal void HideDataAdmin(ExclusionType type, ExclusionReason reason)
    {
      if (!SelectedArb.Exists) return;

      DateTime hideUntil = SelectedArb.Row.LastBetDate;
      // For example, a last bet date at 18:00 hides the arb until 18:00 the next day.
      hideUntil = hideUntil.AddDays(1);

      // Determine which id that will be affected
      string id = m_ArbForm.GetSelectedDataId(type, SessionState.Admin);
      if (id == string.Empty)
        return;

      // Confirm hiding, using a messagebox, unless we're hiding a single bet
      if (type == ExclusionType.MatchLines || type == ExclusionType.Odds
        || type == ExclusionType.CalculationGroup || type == ExclusionType.MarketRuleInstance)
      {
        int numArbsToHide = CountArbsToHide(type, id);
        if (!ConfirmDataHiding(numArbsToHide, id, type)) // Confirm ok?
          return;

        if (type == ExclusionType.CalculationGroup || type == ExclusionType.MarketRuleInstance)
        {
          if (
            XtraMessageBox.Show(this, "Really hide all arbs from this rule instance / group?",
                                "Confirm again",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button2) == DialogResult.No)
            return;
        }
      }

      // Hide arb
      RebelService.RegisterDataExclusion(this.SessionInfo, type.ToString(), reason.ToString(), id, hideUntil);
      var filteredArbs = this.FilterArbs(excludedData);
      GetArbsUpdateUI(filteredArbs); // Uppdatera gui med alla arbs som inte är dolda
    }

    /// <summary>
    /// User hiding is local and lasts until the arb's last bet date, with no extra day. Exceptions,
    /// such as the arb disappearing meanwhile, are logged and reported in the status bar instead of
    /// being thrown.
    /// </summary>
    public void HideDataUser(ExclusionType type, ExclusionReason reason)
    {
      try
      {
        if (!SelectedArb.Exists)
          return;
        
        var hideUntil = SelectedArb.Row.LastBetDate;

        // Determine which id that will be affected
        string id = m_ArbForm.GetSelectedDataId(type, SessionState.Admin);
        if (id == string.Empty)
          return;

        HideDataUser(type, reason, id, hideUntil);
      }
      catch (Exception exc)
      {
        LogEngine.LogErrorException("Could not hide match or odds: " + exc.ToString(), exc);
        PrintStatus("Could not hide, probably already disappeared");
      }
    }

    private void HideDataUser(ExclusionType type, ExclusionReason reason, string id, DateTime validUntil)
    {
      #region Sanity checking

      // An expiry already in the past would hide nothing, so it becomes one hour from now; for
      // example, a last bet ten minutes ago gives now plus one hour.
      if (validUntil < DateTime.Now)
        validUntil = DateTime.Now.AddHours(1);

      #endregion

      // The count is taken before the exclusion is added, from the arbs currently shown, and is
      // used only for the status message.
      int numArbsToHide = CountArbsToHide(type, id);

      // Update Exclude List and display result to user.
      var hideData = new ExcludedData(id, type, validUntil, reason);
      // The entry is appended without a check for an existing entry with the same id.
      excludedData.Add(hideData);
      PrintStatus(string.Format("{0} hidden", numArbsToHide));

      var filteredArbs = FilterArbs(excludedData);
      GetArbsUpdateUI(filteredArbs);
    }

    /// <summary>
    /// Counts how many arbs currently in m_ArbForm.Arbs one exclusion would remove. Bet always
    /// counts as one without a lookup, and a type not handled here returns 0.
    /// </summary>
    private int CountArbsToHide(ExclusionType type, string id)
    {
      int numArbsToHide = 0;
      if (type == ExclusionType.MatchLines)
      {
        numArbsToHide = m_ArbForm.Arbs.Count(bet => bet.MatchID == id);
      }
      else if (type == ExclusionType.Bet)
      {
        numArbsToHide = 1; // There can only be one arb
      }
      else if (type == ExclusionType.Odds)
      {
        numArbsToHide = m_ArbForm.Arbs.Count(bet => bet.TopOutcomes.Any(o => o.ID == id)); // There can be several arbs
      }
      else if (type == ExclusionType.CalculationGroup)
      {
        numArbsToHide = m_ArbForm.Arbs.Count(bet => bet.CalculationGroup == id);
      }
      else if (type == ExclusionType.MarketRuleInstance)
      {
        m_ArbForm.Arbs.ForEach(bet =>
          {
            // A market rule is rebuilt for each arb and compared by its text, with Instance set so
            // the text is the rule-instance form the id is compared against.
            var marketRule = MarketRuleHelper.CreateMarketRule(bet);
            marketRule.Instance = true;
            if (marketRule.ToString() == id)
              numArbsToHide++;
          }
        );
      }
      return numArbsToHide;
    }

    private bool ConfirmDataHiding(int numArbsToHide, string id, ExclusionType type)
    {
      // Only counts above one ask; zero or one arb passes without a question.
      if (numArbsToHide > 1)
        if (
          XtraMessageBox.Show(this, string.Format("This will hide {0} bets. Proceed?", numArbsToHide), "Confirm",
                              MessageBoxButtons.OKCancel) == DialogResult.Cancel)
          return false;
      return true;
    }

    /// <summary>
    /// Saves the selected arb's feed data as a zipped XML file. Pause and Start bracket only the
    /// Clone, so polling is stopped while the current feed data is copied and runs again during the
    /// dialog and the save.
    /// </summary>
    internal void SaveDataForArb(string arbId)
    {
      Pause();
      IArbData data = CurrentFeedArbData.Clone();
      Start();

      // Spara all information
      string dataPath = Path.Combine(Application.StartupPath, "Data");
      // A Data folder next to the executable is created if missing so the dialog can open there.
      if (!Directory.Exists(dataPath))
        Directory.CreateDirectory(dataPath);

      var genericDialog = new SaveFileDialog
                            {
                              FileName =
                                DateTime.Now.ToString("yyyy-MM-dd_HH_mm") + "-ArbId_" + arbId +
                                ".xml.zip",
                              InitialDirectory = dataPath,
                              Filter = @"ZIP files (*.zip)|*.zip",
                              FilterIndex = 0,
                              RestoreDirectory = false
                            };
      if (genericDialog.ShowDialog() == DialogResult.OK)
      {
        var denormalizer = DenormalizerFactory.Get(Program.ApplicationCode);
        // The cloned data is denormalized to find the arb by ID, and only that arb is normalized
        // back into a new ArbData. If the ID is no longer in the feed, nothing is written and no
        // message is shown.
        IEnumerable<IBetEntityLight> denormalized = denormalizer.Denormalize(data.EntityList);

        IBetEntityLight entity = denormalized.FirstOrDefault(a => a.ID == arbId);
        if (entity != null)
        {
          IEnumerable<EntityLightBase> entityArray =
            NormalizerFactory.Get(Program.ApplicationCode).Normalize(
              new IBetEntityLight[] { entity });

          var saveData = new ArbData(entityArray);
          saveData.SaveAsXml(genericDialog.FileName);
        }
      }
    }

    /// <summary>
    /// Works like SaveDataForArb, but keeps every arb whose MatchID equals matchId.
    /// </summary>
    internal void SaveDataForMatch(string matchId)
    {
      Pause();
      IArbData data = CurrentFeedArbData.Clone();
      Start();

      // Spara all information
      string dataPath = Path.Combine(Application.StartupPath, "Data");
      if (!Directory.Exists(dataPath))
        Directory.CreateDirectory(dataPath);

      var genericDialog = new SaveFileDialog
                            {
                              FileName =
                                DateTime.Now.ToString("yyyy-MM-dd_HH_mm") + "-MatchId_" + matchId + ".xml.zip",
                              InitialDirectory = dataPath,
                              Filter = @"ZIP files (*.zip)|*.zip",
                              FilterIndex = 0,
                              RestoreDirectory = false
                            };
      if (genericDialog.ShowDialog() == DialogResult.OK)
      {
        var factory = DenormalizerFactory.Get(Program.ApplicationCode);

        IEnumerable<IBetEntityLight> denormalized = factory.Denormalize(data.EntityList);

        // entities is a lazy query, so Any and Normalize each run it over the denormalized list.
        var entities = denormalized.Where(a => a.MatchID == matchId);

        if (entities.Any())
        {
          IEnumerable<EntityLightBase> entityArray =
            NormalizerFactory.Get(Program.ApplicationCode).Normalize(entities);

          var saveData = new ArbData(entityArray);

          saveData.SaveAsXml(genericDialog.FileName);
        }
      }
    }

    /// <summary>
    /// Loads timer with the full polling interval. Each handler here does this just before Start or
    /// a direct timer1_Tick call, so the next tick is due at once.
    /// </summary>
    private void SetupTimerToActivateNextTick()
    {
      timer = Settings.Current.PollingInterval;
    }

    private void btnMiscTest_Click(object sender, ItemClickEventArgs e)
    {
      SetupTimerToActivateNextTick();
      // Calling the tick handler directly with null arguments runs one loop step now instead of
      // waiting for the timer.
      timer1_Tick(null, null);
    }
          
    private void btnBuyFullVersion_ItemClick(object sender, ItemClickEventArgs e)
    {
      OpenWebPage.OpenSubscribePageAsync(Constants.AnalyticsCampaigns.toolbar_upgrade);
    }

    private void btnExit_ItemClick(object sender, ItemClickEventArgs e)
    {
      Exit(true);
    }

    private void menuOpen_Click(object sender, EventArgs e)
    {
      NotifyClick();
    }

    private void menuExit_Click(object sender, EventArgs e)
    {
      Exit(true);
    }

    private void Exit()
    {
      Exit(false);
    }
    
    /// <summary>
    /// Both flags are read by MainForm_FormClosing: exitForReal stops close-to-minimize, and
    /// withoutConfirmation skips the quit question. Exit() therefore still asks when ConfirmExit is
    /// on.
    /// </summary>
    private void Exit(bool withoutConfirmation)
    {
      exitWithoutConfirmation = withoutConfirmation;
      exitForReal = true;
      Close();
    }

    private void MainForm_KeyDown(object sender, KeyEventArgs e)
    {
      // Alt+B opens betting, Alt+O opens options at the last page, and Ctrl+Alt+L opens the log
      // folder. F1 opens the manual without its full content.
      if (e.Alt)
      {
        if (e.KeyCode == Keys.B)       // B för Betting
          ShowBettingForm();
        else if (e.KeyCode == Keys.O)  // O för Options
          ShowOptions(OptionsFormNew.OptionPageEnum.LastVisitedPage);
        else if (e.KeyCode == Keys.L && e.Control)  // L för Log
          ShowLogDirectory();
      }
      else if (e.KeyCode == Keys.F1)
        ShowManual(false);
      else if (e.KeyCode == Keys.Right)
      {
        // Right and Left expand or collapse the selected row, except while the calculator has
        // focus, so the arrow keys still work inside it.
        if (ArbForm.arbInfo1.ActiveControl == null
          || ArbForm.arbInfo1.ActiveControl.Name != ArbForm.arbInfo1.Calculator.Name)
          ArbForm.SetSelectedRowExpanded(true);
      }
      else if (e.KeyCode == Keys.Left)
      {
        if (ArbForm.arbInfo1.ActiveControl == null
          || ArbForm.arbInfo1.ActiveControl.Name != ArbForm.arbInfo1.Calculator.Name)
          ArbForm.SetSelectedRowExpanded(false);
      }
    }

    /// <summary>
    /// A failure to open the folder is only logged and never reaches the user.
    /// </summary>
    private void ShowLogDirectory()
    {
      try
      {
        // The folder app.config's log is written to, opened by the system's opener (explorer.exe is
        // Windows only).
        var logDirectory = FileHelper.LocalApplicationDataPath;
        OpenWebPage.OpenWebPageAsync(logDirectory, false);
      }
      catch (Exception exc)
      {
        Log.Print("ShowLogDirectory: " + exc.ToString());
      }
    }

    internal void ShutDown()
    {
      // The tray icon is hidden before its reference is dropped, so it leaves the tray when the
      // program ends.
      if (notifyIcon1 != null)
      {
        notifyIcon1.Visible = false;
        notifyIcon1 = null;
      }

      if (!FormHelper.FormIsNullOrDisposed(optionsForm))
        optionsForm.Close();

      // A copy, without this form (closing already): closing a form changes OpenForms.
      foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != this).ToList())
      {
        if (!FormHelper.FormIsNullOrDisposed(optionsForm))
          f.Close();
      }
    }

    private void btnGetAtuosurfTestData_ItemClick(object sender, ItemClickEventArgs e)
    {
    }

    /// <summary>
    /// Toggles the arb info panel, but only while an arb is selected.
    /// </summary>
    private void btnCalculator_ItemClick(object sender, ItemClickEventArgs e)
    {
      if (!SelectedArb.Exists)
        return;

      if (!ArbForm.IsArbInfoPanelVisible)
      {
        ArbForm.ShowArbInfoPanel(true);
      }
      else
      {
        ArbForm.ShowArbInfoPanel(false);
      }
    }

    private void btnExternalCalculator_ItemClick(object sender, ItemClickEventArgs e)
    {
      var f = new CalculatorForm();
      f.Show();
      f.BringToFront();
      f.Focus();
    }

    #region SingleInstance Checking

    /// <summary>
    /// Returns true when another instance already holds the mutex. In that case it shows a message,
    /// broadcasts MessageId so the first instance comes forward, and calls Application.Exit. The
    /// mutex is kept in m_Mutex so it stays held for this instance's lifetime.
    /// </summary>
    private bool CheckIfAlreadyRunning()
    {
      // Create a unique identifier for this app
      m_uniqueIdentifier = Application.ExecutablePath.Replace("\\", "_");

      m_Mutex = new Mutex(false, m_uniqueIdentifier);

      // Register ID so we can broadcast it. The receiver of the broadcast will translate it to our windows-message.
      // Without user32 (Mono) no window message is registered or broadcast; the mutex still decides.
      try { MessageId = RegisterWindowMessage(m_uniqueIdentifier); } catch (TypeLoadException) { }

      // See if we can get the lock/mutex
      if (m_Mutex.WaitOne(1000, true))
      {
        // We can, so this must be the first instance
      }
      else
      {
        // We can't get it, so there must be another instance
        XtraMessageBox.Show(
          strings.ValnoLor + " " + strings.Program_is_already_running__check_the_tray_bar_,
          strings.ValnoLor,
          MessageBoxButtons.OK,
          MessageBoxIcon.Information);

        int WM_SHOWFIRSTINSTANCE = 8;

        // Broadcast a special message to everyone, so the first instance hears our broadcast
        int dwFlags = 0;
        // BSF_IGNORECURRENTTASK keeps the message away from this process, and BSF_POSTMESSAGE
        // posts it without waiting for replies.
        dwFlags |= BSF_IGNORECURRENTTASK;
        dwFlags |= BSF_POSTMESSAGE;
        try { int result = BroadcastSystemMessage(dwFlags, ref WM_SHOWFIRSTINSTANCE, MessageId, 0, 0); } catch (TypeLoadException) { }

        Application.Exit();

        return true;
      }
      return false;
    }

    // Overide window message handler so we can activate the form when asked to
    protected override void DefWndProc(ref Message m)
    {
      // MessageId comes from RegisterWindowMessage with the same name in both instances, so the
      // first instance recognizes the broadcast sent by the second one.
      if (m.Msg == MessageId)
      {
        // Restore if minimized
        if (this.WindowState == FormWindowState.Minimized)
        {
          Normalize();
        }

        // Put our window in top+focus
        ValnoLor.Client.Core.Helper.SetForegroundWindow(this);
      }
      else
      {
        base.DefWndProc(ref m);
      }
    }

    #endregion

    public void EndGetArbDetailsUpdateGUI(ArbTransportData arbTransportData)
    {
      if (FormHelper.FormIsNullOrDisposed(this)) return;

      if (InvokeRequired)
        this.BeginInvoke(new EndGetArbDetailsUpdateGUIDelgate(EndGetArbDetailsUpdateGUI), arbTransportData);
      else
      {
        // The details are applied to SelectedArb before the info panel redraws from it.
        SelectedArb.EndGetArbDetails(arbTransportData);
        this.ArbForm.arbInfo1.UpdateArb(_oddsOperator);
      }
    }

    private void btnExitDebugMode_ItemClick(object sender, ItemClickEventArgs e)
    {
      DebugMode = false;
      ShowDebugControls();
    }

    private void btnArbLog_ItemClick(object sender, ItemClickEventArgs e)
    {
      // Writes the selected arb, as computed with the current odds operator, to the bet log file
      // in the settings.
      var arbWrapper = new BetWrapper(SelectedArb.Row, _oddsOperator, Program.ApplicationCode);
      var logger = new BetLog.Logger(Settings.Current.BetLogFile, Program.ApplicationCode);
      logger.Log(SelectedArb.Row, arbWrapper.Arb, Settings.Current.BookmakerSettings);
    }

    private void menuDebugGetArbs_ItemClick(object sender, ItemClickEventArgs e)
    {
      ClientLoopMode = LoopMode.GetArbs;
      SetupTimerToActivateNextTick();
      timer1_Tick(null, null);
    }

    private void btnLoginDebug_ItemClick(object sender, ItemClickEventArgs e)
    {
      ClientLoopMode = LoopMode.Login;
      SetupTimerToActivateNextTick();
      timer1_Tick(null, null);
    }

    private void menuAccountInfoForm_ItemClick(object sender, ItemClickEventArgs e)
    {
      var form = new AccountInfoForm();
      form.ShowSubscriptionLinkOpened(this);
    }

    private void _bonusInformationTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
      try
      {
        // A download or parse error is logged and the bonus information is left unchanged.
        using (var webHelper = new WebHelper())
        {
          var response = webHelper.DownloadString(Constants.URLs.BonusInformationTable);
          ParseBonusInformation(response);
        }
      }
      catch (Exception ex)
      {
        Log.Print($"Failed to check bonus information. {ex}");
      }
    }


		public MainForm()
		{
			// instance is set before InitializeComponent so the static Instance is usable during
			// construction; the arb grid is created in code and fills panelMain.
			instance = this;
			InitializeComponent();
			Resize += MainForm_Resize;
			m_ArbForm = new ArbForm { Dock = DockStyle.Fill };
			panelMain.Controls.Add(m_ArbForm);
		}

    private void MainForm_Load(object sender, EventArgs e)
    {
      ManageInitialSettings();
      // A second instance returns here without setting up anything; Application.Exit has already
      // been requested.
      if (CheckIfAlreadyRunning()) return;
      // The argument "debug" (ValnoLor.Client.exe debug) shows the debug menu.
      DebugMode = Program.Args?.Contains("debug") == true;
      ShowDebugControls();
      ClientProxy.InitProxy();
      GetLocalTimeZone();
      _oddsOperator = new OddsOperator(Settings.Current.BookmakerSettings);
      betfair = new BetfairClient(BetfairLoginForm.GetDomainFromSettings());
      CreateNewSession();
      LoadSettingsAndRefreshGUI();
      geckoFxInitialized = true;
      // A stored user name logs in with the password remembered at level 0; without one (level 1) the
      // login form asks for it, as on the first start, unless LoadLoginInfo asked for it (bookmaker logins).
      if (Settings.Current.SecurityLevel == 0 && Settings.Current.SessionMasterPW.Length == 0)
        Settings.Current.SessionMasterPW = DPAPIEncryption.DecryptString(Settings.Current.LoginPassword);
      // With no stored user name, the login form must be accepted before LoadLoginInfo runs. If
      // LoadLoginInfo fails, or the master password is still empty and the login form is
      // cancelled, the program exits.
      if (string.IsNullOrEmpty(Settings.Current.LoginUsername) && !ShowLoginForm() || !LoadLoginInfo()
        || Settings.Current.SessionMasterPW.Length == 0 && !ShowLoginForm())
      {
        Exit(true);
        return;
      }
      // The updater is built only after login because it takes the user name and master password.
      AutoUpdate = new AutoUpdateWinForms(strings.ValnoLor, Program.ApplicationCode, SessionState.SubscribedService.ToString(), Settings.Current.UpdateURL,
        System.Net.WebRequest.DefaultWebProxy, strings.MainForm_Changelog_URL, Settings.Current.LoginUsername, Settings.Current.SessionMasterPW, Thread.CurrentThread.CurrentUICulture, false);
      AutoUpdate.ConfigureProxy += (s, e) => ClientProxy.ConfigureProxySettings();
      // The update form at start, before polling starts (its answers would reach the grid from a worker
      // thread while Load still runs: Mono reports no InvokeRequired until the form is shown).
      if (CheckForNewVersionSync() == YesNoQuit.Quit)
      {
        Exit(true);
        return;
      }
      // Polling only starts once the update check has answered with something other than Quit.
      SetupTimerToActivateNextTick();
      Start();
      StartCheckForNewVersionTimer();
    }

    /// <summary>
    /// With ClosingMinimizes on, a user close not started through Exit only minimizes. Otherwise
    /// the quit question may cancel the close, and exitForReal is reset for the next attempt.
    /// Otherwise ShutDown runs and the settings are saved.
    /// </summary>
    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (!exitForReal && e.CloseReason == CloseReason.UserClosing && Settings.Current.ClosingMinimizes)
      {
        e.Cancel = true;
        WindowState = FormWindowState.Minimized;
      }
      // Application.Exit (ApplicationExitCall) follows a choice to end, e.g. AskToClearPassword's shut down: no question.
      else if (!exitWithoutConfirmation && e.CloseReason != CloseReason.ApplicationExitCall && Settings.Current.ConfirmExit && XtraMessageBox.Show(this, strings.MainForm_Quit_ValnoLor_, strings.ValnoLor, MessageBoxButtons.YesNo) == DialogResult.No)
      {
        e.Cancel = true;
        exitForReal = false;
      }
      else
      {
        ShutDown();
        Settings.Current.Save();
      }
    }

    internal void Normalize()
    {
      // Show is needed first because Minimize may have hidden the window.
      Show();
      WindowState = FormWindowState.Normal;
      Activate();
    }

    // Moved from MainForm.3.2.cs (left out); Resize is wired in the constructor.
      private void MainForm_Resize(object sender, EventArgs e)
      {
         // Every resize updates the max mode, and a minimize also moves the window to the tray.
         UpdateMaxMode(false);
         if (WindowState == FormWindowState.Minimized)
            Minimize();
      }

    /// <summary>
    /// To the tray: its icon shows while minimized, and with HideWhenMinimized the window also
    /// leaves the taskbar (Normalize brings it back).
    /// </summary>
    private void Minimize()
    {
      notifyIcon1.Visible = true;
      if (Settings.Current.HideWhenMinimized) Hide();
    }

    /// <summary>
    /// The bet buttons differ only in outcome, the NoLogin variants pass false as the last
    /// argument, and btnTest sets the third argument.
    /// </summary>
    private void btnBet1_ItemClick(object sender, ItemClickEventArgs e) => ShowBettingForm(SelectedArb.Row, true, false, OutcomeEnum.Home);
    private void btnBet2_ItemClick(object sender, ItemClickEventArgs e) => ShowBettingForm(SelectedArb.Row, true, false, OutcomeEnum.Draw);
    private void btnBet3_ItemClick(object sender, ItemClickEventArgs e) => ShowBettingForm(SelectedArb.Row, true, false, OutcomeEnum.Away);
    private void btnBet1NoLogin_ItemClick(object sender, ItemClickEventArgs e) => ShowBettingForm(SelectedArb.Row, true, false, OutcomeEnum.Home, false);
    private void btnBet2NoLogin_ItemClick(object sender, ItemClickEventArgs e) => ShowBettingForm(SelectedArb.Row, true, false, OutcomeEnum.Draw, false);
    private void btnBet3NoLogin_ItemClick(object sender, ItemClickEventArgs e) => ShowBettingForm(SelectedArb.Row, true, false, OutcomeEnum.Away, false);
    private void btnTest_ItemClick(object sender, ItemClickEventArgs e) => ShowBettingForm(SelectedArb.Row, true, true, OutcomeEnum.Home);
    private void btnUpdateDebug_ItemClick(object sender, ItemClickEventArgs e) => CheckForNewVersion();

    private void btnUpdate_ItemClick(object sender, ItemClickEventArgs e)
    {
      // Abort from the update form ends the program without the quit question.
      if (ShowAutoUpdateForm() == DialogResult.Abort) Exit(true);
    }
  }
}
