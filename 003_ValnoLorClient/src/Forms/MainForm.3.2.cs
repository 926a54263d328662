using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Alerter;
using ValnoLor.AutoSurf;
using ValnoLor.AutoSurf.Bookmaker;
using ValnoLor.Bookmaker;
using ValnoLor.Client.Common;
using ValnoLor.Client.Common.Bets;
using ValnoLor.Client.Core;
using ValnoLor.Client.DataCollections;
using ValnoLor.Client.Forms.Options;
using ValnoLor.Client.Forms.SubForm;
using ValnoLor.Client.Properties;
using ValnoLor.Client.Service;
using ValnoLor.Client.Skins;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Controls;
using ValnoLor.Common.Delegates;
using ValnoLor.Logging;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.LightWeightModel.Utils;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using Transitions;
using TZ4Net;
using System.Drawing;

namespace ValnoLor.Client.Forms
{
   public sealed partial class MainForm : XtraForm
   {
      # region Public methods

      internal DataView FilterArbs(ExcludedDataCollection filterExcludedData)
      {
         // This flag is cleared in the finally block, so it drops back to false even when
         // filtering throws.
         filteringArbs = true;
         try
         {
            // An equal or inverted min/max ROI range would filter out every arb. Polling is paused
            // and the user is told, but filtering still runs below with the current values.
            if (Settings.Current.InterestingArb >= Settings.Current.InterestingArbMax)
            {
               Pause();
               Log.Print(string.Format("Invalid setting for max arb. Max {0} and Min {1}", Settings.Current.InterestingArbMax, Settings.Current.InterestingArb));
               XtraMessageBox.Show("Max ROI is same or lower than min ROI.\r\n\r\nGo to 'Options -> Arbitrages' and check settings for Above and Below.\r\n\r\nGetting arbs is paused until fixed.", "Invalid filter setting");
            }

            var filterParams = FilterParams;
            var excludedList = filterExcludedData.GetExcludedList(ExclusionType.Arb);
            // Sorting by Id gives the removal delta a deterministic order, so the same excluded
            // set always produces the same sequence of Removal operations.
            excludedList.Sort((i1, i2) => i1.Id.CompareTo(i2.Id));
            var allocatedData = new ArbDataDelta();
            foreach (var arbId in excludedList.Select(item => item.Id))
            {
               allocatedData.AddOperation(new Removal(arbId));
            }
            // The excluded arbs are removed from the shared filtered data under the same lock that
            // readers take. ApplyDelta returns a new instance, which replaces the current one.
            lock (filteredArbDataLock)
            {
               this.CurrentFilterArbData =
                  (FilteringArbData)this.CurrentFilterArbData.ApplyDelta(allocatedData);
            }

            var statusMsg = String.Format("Filtering {0} arbs...", CurrentFilterArbData.ArbCount);
            MainForm.Instance.PrintStatusDebug(statusMsg);

            var stopWatch = StopWatch.StartNew();
            var denormalizer = new Denormalizer(new BookieEnumParser());

            // The lock is held through cloning, denormalizing and filtering, so a concurrent
            // settings change cannot re-adjust the entity list halfway through.
            lock (filteredArbDataLock)
            {
               // The normalized clones are appended to the original entities, so the denormalizer
               // sees both the real odds and the prediction odds.
               var predictionEntities = new OddsCloner().PerformCloneNormalized(CurrentFilterArbData.EntityList);
               var entityList = CurrentFilterArbData.EntityList.Concat(predictionEntities);

               var arbList = denormalizer.DenormalizeArbs(entityList, new Denormalizer.OddsAdjustedCommissionComparer()).ToList();

               // This stop and restart discards the clone and denormalize time, so the reported
               // duration covers only ArbFilter.Filter.
               stopWatch.Stop();
               stopWatch.Restart();
               var result = ArbFilter.Filter(arbList, filterParams, s => Log.Print(s, LogLevel.Debug));
               stopWatch.Stop();

               statusMsg = String.Format("Filtering took {0} sec, returned {1} arbs", stopWatch.ElapsedSecondsThreeDecimals, result.Count);
               MainForm.Instance.PrintStatusDebug(statusMsg);
               
               return result;
            }
         }
         finally
         {
            filteringArbs = false;
         }
      }

      /// <summary>
      /// Setting RowFilter rebuilds the grid grouping. The group layout is captured before it and
      /// restored after it, so expanded groups survive the change.
      /// </summary>
      private void ApplyFilterAndPreserveLayout(string filter, DataView view)
      {
         var layout = m_ArbForm.GetGroupLayout();
         view.RowFilter = filter;
         m_ArbForm.SetGroupLayout(layout);
      }

      internal void ShowOptions(OptionsFormNew.OptionPageEnum startPage = OptionsFormNew.OptionPageEnum.LastVisitedPage)
      {
         // This can be called off the UI thread. In that case it re-posts itself asynchronously
         // and returns at once.
         if (InvokeRequired)
         {
            BeginInvoke(new ShowOptionsDelegate(ShowOptions), startPage);
         }
         else
         {
            // A live options form is only re-shown and raised, which avoids opening a second modal
            // dialog. The return skips all the post-dialog handling.
            if (FormHelper.FormIsNullOrDisposed(optionsForm))
                optionsForm = new OptionsFormNew(startPage);
            else
            {
               optionsForm.Visible = true;
               optionsForm.BringToFront();
               return;
            }

            string prevUsername = Settings.Current.LoginUsername;
            DialogResult dr = optionsForm.ShowDialog(this);

            if (dr == DialogResult.OK)
            {
               PrintStatus(strings.MainForm_Options_saved);
               // A different login name needs a fresh session, and the loop is sent back to the
               // login step.
               if (prevUsername != Settings.Current.LoginUsername)
               {
                  CreateNewSession();
                  ClientLoopMode = LoopMode.Login;
               }

               if (!timer1.Enabled)
               {
                  if (!DebugMode) Start();
               }
               // The saved options can change bookmaker commissions and the timezone. The odds
               // operator is rebuilt and the filtered data re-adjusted under the lock before
               // filtering runs again.
               if (CurrentFilterArbData != null)
               {
                  LoadSettingsAndRefreshGUI();
                  _oddsOperator = new OddsOperator(Settings.Current.BookmakerSettings);
                  lock (filteredArbDataLock)
                  {
                     CurrentFilterArbData.PerformTimezoneAdjustment(GetLocalTimeZone(), true);
                     CurrentFilterArbData.ApplyOddsOperations(_oddsOperator);
                  }
                  FilterArbsAsync();
               }
               if (Settings.Current.ClosingMinimizes)
                  btnExit.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            }
            else
               PrintStatus(strings.MainForm_Options_cancelled);
         }
      }

      private void SavePreviousRequiredBooks()
      {
         if (Settings.Current.BookmakerSettings != null)
         {
            // Only a set of two or more required bookmakers is remembered. A smaller set leaves
            // the earlier stored value untouched.
            Dictionary<BookmakerEnum, decimal> multipleRequiredBooks = Settings.Current.BookmakerSettings.GetRequiredAll();
            if (multipleRequiredBooks.Count < 2)
               return;

            prevMultipleRequiredBooks = multipleRequiredBooks;
         }
      }

      private void btnOptions_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         ShowOptions();
      }

      /// <summary>
      /// This always opens a new betting form and never reuses an existing one.
      /// </summary>
      public void ShowBettingForm(DataRow arbRow, List<DataRow> otherOdds, bool testMode, bool runPostTest, OutcomeEnum outcome, bool doLogin = true)
      {
         var frm = new BettingForm();
         frm.WindowState = FormWindowState.Maximized;
         if (arbRow != null)
            frm.DisplayArb(arbRow, testMode, runPostTest, outcome, true, doLogin);
         else
            frm.DisplayArb();
         frm.ResetPanelSizes();
         frm.BringToFront();
      }

      public void ShowBettingForm()
      {
         if (m_ArbForm != null && SelectedArb.Get() != null)
         {
            List<DataRow> otherOdds = null;
            DataRow arbDetails = SelectedArb.GetArbDetailsSynchronyouslyIfRequired(out otherOdds);

            // Without autosurf data for both bookies, the odds have changed and the arb has
            // expired. The user gets a balloon instead of the betting form.
            if (!ArbHelper.ContainsAutoSurfData(arbDetails))
               // Can't place ordinary bets if no arb details for Bookie1 and Bookie2 (no autosurf data)
            {
               Instance.ShowBalloon(strings.MainForm_Arb_has_expired, strings.MainForm_The_selected_arb_has_expired_because_of_changing_odds);
            } else
               ShowBettingForm(arbDetails, otherOdds);
         }
         else if (DebugMode)
            ShowBettingForm(null, null);
      }

      /// <summary>
      /// An open betting form already showing the same arb and odds is reused. A null arbRow reuses
      /// the first open form that has an arb and resets it to empty.
      /// </summary>
      public void ShowBettingForm(DataRow arbRow, List<DataRow> otherOdds)
      {
         bool showBettingForm = false;
         foreach (Form openForm in Application.OpenForms)
         {
            BettingForm bForm = null;
            if (openForm is BettingForm)
               bForm = (BettingForm)openForm;
            else
               continue;

            if (FormHelper.FormIsNullOrDisposed(bForm))
               continue;

            if (bForm.ArbRow == null)
            {
               continue;
            }

            if (ArbHelper.SameArbAndOdds(arbRow, bForm.ArbRow) || arbRow == null)
            {
               showBettingForm = true;
               if (arbRow != null)
               {
                  // While the calculator panel is visible, its current values are wrapped with the
                  // row, so the betting form opens with the user's calculator data.
                  if (this.ArbForm.arbInfo1.CalculatorVisible)
                  {
                     ArbWrapper arb = new ArbWrapper(arbRow);
                     arb.AddCalculatorData(this.ArbForm.arbInfo1.Calculator.GetData());
                     bForm.DisplayArb(arb, false, false, OutcomeEnum.Draw);
                  }
                  else
                     bForm.DisplayArb(arbRow, false, false, OutcomeEnum.Draw);
                  bForm.ResetPanelSizes();
                  bForm.BringToFront();
               }
               else
               {
                  bForm.DisplayArb();
                  bForm.ResetPanelSizes();
               }
               break;
            }

         }
         // A new maximized betting form is created only when no open form matched.
         if (!showBettingForm)
         {
            var bForm = new BettingForm();
            bForm.WindowState = FormWindowState.Maximized;
            if (arbRow != null)
               if (this.ArbForm.arbInfo1.CalculatorVisible)
               {
                  ArbWrapper arb = new ArbWrapper(arbRow);
                  arb.AddCalculatorData(this.ArbForm.arbInfo1.Calculator.GetData());
                  bForm.DisplayArb(arb, false, false, OutcomeEnum.Draw, true);
               }
               else
                  bForm.DisplayArb(arbRow);
            else
               bForm.DisplayArb();
            bForm.ResetPanelSizes();
            bForm.BringToFront();
         }
      }

      private bool FormOpen(Type formType)
      {
         foreach(Form f in System.Windows.Forms.Application.OpenForms){
            if(f.GetType() == formType)
               return true;
         }
         return false;
      }

      #endregion

      # region GUI Events

      private void btnBet_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         BetClicked();
      }

      #endregion

      #region GUI Updates

      public void BetClicked()
      {
         if (m_ArbForm != null && SelectedArb.Get() != null)
         {
            // Betting needs the embedded browser. The user is asked again on every Retry until
            // initialization finishes; Cancel aborts the bet.
            while (!geckoFxInitialized)
            {
               DialogResult result =
                  XtraMessageBox.Show(this, "Please retry in a few seconds. The web browser is starting.",
                                      "Please retry", MessageBoxButtons.RetryCancel);

               if (result == DialogResult.Cancel) return;
            }

            // Predictions have an empty Bookie1 or Bookie2 value. These, and a missing row, are
            // refused here and the subscription notice is shown instead.
            if (IsFreeDemoRestrictedArb(SelectedArb.Get()))
            {
               var accountInfo = new AccountInfoForm();
               accountInfo.ShowSubscriptionEnd(this, false);

               // If polling was paused, it is resumed on the next tick.
               if (Paused)
               {
                  SetupTimerToActivateNextTick();
                  Start();
               }
            }
            else if (ContainsUnsupportedBookies(SelectedArb.Get()))
            {
               XtraMessageBox.Show(this, strings.ArbInfo_One_of_the_selected_bookmakers_is_not_supported,
                             strings.MainForm_Bookmaker_not_supported_yet_Title, MessageBoxButtons.OK,
                             MessageBoxIcon.Asterisk);
            }
            else
            {
               // The result is the 1-based position of Betfair in the arb, or 0 if Betfair is
               // absent. AutoSurfBookmaker.Log takes a 0-based index, hence idx - 1.
               int idx = ContainsBookmaker(SelectedArb.Get(), BookmakerEnum.Betfair);
               if (idx > 0)
                  betfair.LoginBetfairCheck();

               ShowBettingForm();

               if (idx > 0 && !betfair.LoggedIn)
               {
                  AutoSurfBookmaker.Log(idx - 1, strings.MainForm_Betfair_odds_might_be_old, LogLevel.Warning);
               }
            }
         }
      }

      /// <summary>
      /// A null row also counts as restricted, so callers never go on to read its columns.
      /// </summary>
      private bool IsFreeDemoRestrictedArb(DataRow arbRow)
      {
         if (arbRow == null)
            return true;
         // Free or Demo mode: Deny betting on predictions 
         if (arbRow["Bookie1"].ToString() == "" ||arbRow["Bookie2"].ToString() == "")
            return true;
         return false;        
      }

      private int ContainsBookmaker(DataRow arbRow, BookmakerEnum bookmaker)
      {
         bool isThreeWay = ArbHelper.IsThreeWay(arbRow);
         BookmakerEnum b1;
         BookmakerEnum b2;
         // A two-way arb has no third bookie. 999 is the value b3 holds when nothing is parsed
         // into it.
         BookmakerEnum b3 = (BookmakerEnum) 999;

         // Enum.Parse throws if the column text is not a BookmakerEnum name.
         b1 = (BookmakerEnum)Enum.Parse(typeof(BookmakerEnum), arbRow["Bookie1"].ToString());

         b2 = (BookmakerEnum)Enum.Parse(typeof(BookmakerEnum), arbRow["Bookie2"].ToString());
          
         if (isThreeWay)
            b3 = (BookmakerEnum)Enum.Parse(typeof(BookmakerEnum), arbRow["Bookie3"].ToString());

         if (bookmaker == b1)
            return 1;                                            
         if (bookmaker == b2)
            return 2;
         if (bookmaker == b3)
            return 3;
         return 0;
      }

      /// <summary>
      /// An arb counts as unsupported when any of its bookies has no autosurf implementation.
      /// Bookie3 is only checked for three-way arbs.
      /// </summary>
      private bool ContainsUnsupportedBookies(DataRow arbRow)
      {
         bool isThreeWay = ArbHelper.IsThreeWay(arbRow);

         var b1 = arbRow["Bookie1"].ToString();
         var b2 = arbRow["Bookie2"].ToString();
         var b3 = "";

         if (isThreeWay)
            b3 = arbRow["Bookie3"].ToString();

         if (ValnoLor.AutoSurf.Bookmaker.AutoSurfBookmakerFactory.Get(b1) == null ||
            ValnoLor.AutoSurf.Bookmaker.AutoSurfBookmakerFactory.Get(b2) == null ||
            (isThreeWay && ValnoLor.AutoSurf.Bookmaker.AutoSurfBookmakerFactory.Get(b3) == null))
            return true;
         return false;
      }

      public void SetBetBtnEnabled(bool enabled)
      {
         if (InvokeRequired)
            BeginInvoke(new BoolDelegate(SetBetBtnEnabled), enabled);
         else
            btnBet.Enabled = enabled;
      }



      private void menuBookmaker_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         string bm = String.Empty;
         if (e.Item is DevExpress.XtraBars.BarButtonItem)
         {
            var item = (DevExpress.XtraBars.BarButtonItem)e.Item;
            bm = item.Caption;
         }
         else
         {
            PrintStatusDebug("Unknown e.Item!");
         }

         // The bookmaker name is parsed from the menu caption, so menu captions must match the
         // bookmaker names.
         AutoSurfBookmaker abm = AutoSurfBookmakerFactory.Get(Bookmakers.ParseToEnum(bm));

         var url = abm.Bookmaker.AffiliateURL;


         // Open Affiliate bookie page
         ProcessStartInfo sInfo = new ProcessStartInfo("explorer.exe", "\"" + url + "\"");
         sInfo.CreateNoWindow = false;
         sInfo.ErrorDialog = true;
         sInfo.UseShellExecute = true;
         System.Diagnostics.Process.Start(sInfo);
      }

      private void LoadData(bool setLastBetDateTomorrow)
      {
         // Polling is paused before loading so that live feed data does not overwrite the
         // snapshot. It stays paused even if the dialog is cancelled.
         Pause();
         string datapath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Data");
         if (!System.IO.Directory.Exists(datapath))
         {
            System.IO.Directory.CreateDirectory(datapath);
         }

         System.Windows.Forms.OpenFileDialog dlg = new OpenFileDialog
                                                      {
                                                         InitialDirectory = datapath,
                                                         Filter = "ZIP files (*.zip)|*.zip",
                                                         FilterIndex = 0,
                                                         RestoreDirectory = false
                                                      };

         if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
         {
            return;
         }

         CurrentLocalArbData = ArbData.LoadFromXml(dlg.FileName);

         lock (filteredArbDataLock)
         {
            // The snapshot gets the same timezone and odds adjustments as live data before it is
            // filtered.
            CurrentFilterArbData = new FilteringArbData(CurrentLocalArbData);

            CurrentFilterArbData.PerformTimezoneAdjustment(GetLocalTimeZone(), true);
            CurrentFilterArbData.ApplyOddsOperations(_oddsOperator);

            // This pushes LastBetDate one day ahead on every odds entity, so arbs in an old
            // snapshot are not treated as already past their betting time.
            if (setLastBetDateTomorrow)
            {
               DateTime newLastBetDate = DateTime.Now.AddDays(1);
               foreach (EntityLightBase item in CurrentFilterArbData.EntityList)
               {
                  if (item is OddsEntityLight)
                  {
                     ((OddsEntityLight)item).LastBetDate = newLastBetDate;
                  }
               }
            }
         }
         DataView arbs = FilterArbs(excludedData);
         GetArbsUpdateUI(arbs);
         PrintStatusDebug(String.Format("Arb data loaded from {0}", dlg.FileName));
      }

      private void btnLoad_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         LoadData(false);
      }

      private void btnLoadLastBetDate_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         LoadData(true);
      }

      private void btnSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         string datapath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Data");
         if (!System.IO.Directory.Exists(datapath))
         {
            System.IO.Directory.CreateDirectory(datapath);
         }

         var dlg = new SaveFileDialog
                      {
                         FileName = DateTime.Now.ToString("yyyy-MM-dd_HH_mm") + ".xml.zip",
                         InitialDirectory = datapath,
                         Filter = "ZIP files (*.zip)|*.zip",
                         FilterIndex = 0,
                         RestoreDirectory = false
                      };

         if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
         {
            return;
         }

         // The raw feed data is saved, not the filtered view.
         if (this.CurrentFeedArbData != null)
         {
            ((ArbData)CurrentFeedArbData).SaveAsXml(dlg.FileName);
            PrintStatus(String.Format("Saved data to {0}", dlg.FileName));
            return;
         }

         else
         {
            PrintStatus(String.Format("No data to save!"));
         }

      }

      public void PrintStatus(string msg)
      {
         PrintStatus(msg, false);
      }

      public void PrintStatusDebug(string msg)
      {
         // Debug messages carry a " [D]" suffix and reach the status bar only in debug mode.
         PrintStatus(msg + " [D]", true);
      }

      private void PrintStatus(string msg, bool onlyInDebugMode)
      {
         // Skipping a disposed form stops BeginInvoke from throwing during shutdown.
         if (FormHelper.FormIsNullOrDisposed(this)) return;
         if (InvokeRequired)
         {
            BeginInvoke(new PrintStatusDelegate(PrintStatus), msg, onlyInDebugMode);
         }
         else
         {
            if (!onlyInDebugMode || DebugMode)
               lblStatus.Caption = msg;
         }
      }

      public void ShowMessageBox(string msg, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
      {
         if (FormHelper.FormIsNullOrDisposed(this)) return;
         if (InvokeRequired)
            BeginInvoke(new ShowMessageBoxDelegate(ShowMessageBox), msg, title, buttons, icon);
         else
            XtraMessageBox.Show(this, msg, title, buttons, icon);
      }

      /// <summary>
      /// The polling interval is clamped to a minimum of 5 ticks.
      /// </summary>
      private void SetPollingInterval(int interval)
      {
         if (interval < 5)
            interval = 5;
         Settings.Current.PollingInterval = interval;
      }

      #endregion

      #region Events

      [DebuggerStepThrough]
      private void timer1_Tick(object sender, EventArgs e)
      {
         if (SessionState != null)
         {
            // While a session exists, a stored interval below 5 is raised back to 5 on every tick.
            if (Settings.Current.PollingInterval < 5)
            {
               SetPollingInterval(5);
            }
         }
         if (ClientLoopMode == LoopMode.SubscriptionNeeded)
         {
            // In subscription-needed mode, the subscription warning shows once every
            // subscriptionCheckMaxtime ticks. Polling restarts right after the warning.
            if (subscriptionCheckTimer++ >= subscriptionCheckMaxtime)
            {
               Pause();

               ShowCantVerifySubscription();

               SetupTimerToActivateNextTick();
               subscriptionCheckTimer = 0;
               Start();
            }
         }
         // timer counts ticks. With PollingInterval 5, a fetch or login starts on every sixth
         // tick, because the counter is compared before it is incremented.
         if (timer++ >= Settings.Current.PollingInterval)
         {
            timer = 0;
            if (ClientLoopMode == LoopMode.GetArbs)
               BeginGetArbs();
            else if (ClientLoopMode == LoopMode.Login || ClientLoopMode == LoopMode.SubscriptionNeeded)
               BeginLogin(false);
         }
      }

      private void MainForm_Resize(object sender, EventArgs e)
      {
         UpdateMaxMode(false);
         if (WindowState == FormWindowState.Minimized)
            Minimize();
      }

      private bool GetMaxMode()
      {
         if (ArbForm.IsArbInfoPanelVisible)
            return Width > MiniModeWidthWithPanel;
         else
            return Width > MiniModeWidth;
      }

      internal void UpdateMaxMode(bool force)
      {
         bool lockTaken = false;
         try
         {
            // Monitor.Enter with lockTaken ensures the finally block only exits a lock that was
            // actually acquired.
            Monitor.Enter(maxModeLock, ref lockTaken);
            m_ArbForm.SetCurrentBanner();
            if(SubscriptionUtil.IsFreeMode(sessionState.SubscribedService))
               m_ArbForm.ShowBanner();
            else               
               m_ArbForm.HideBanner();
            

            // The mode is flipped when the width-based mode differs from the current one, or when
            // force is set. With force set and the width unchanged, it still toggles.
            if (GetMaxMode() != currentMaxMode || force)
            {
               currentMaxMode = !currentMaxMode;
               ArbForm.SetMaxMode(currentMaxMode);
            }
            if (SelectedArb.Exists && ArbForm.IsMaxMode != currentMaxMode)
            {
                ArbForm.ShowAllColumns(currentMaxMode);
            }
            // The main bar is hidden only when the window is at exactly its minimum width.
            barMain.Visible = (!(Width == MinimumSize.Width));

            // Below the form's minimum width plus the info panel width, the info panel is closed
            // so it does not squeeze the grid.
            if (WindowState != FormWindowState.Minimized && Width < MinimumWidthToShowArbInfoPanel && ArbForm.IsArbInfoPanelVisible)
            {
               ArbForm.ShowArbInfoPanel(false);
            }
         }
         finally
         {
            if (lockTaken)
               Monitor.Exit(maxModeLock);
         }
      }

      private int MinimumWidthToShowArbInfoPanel
      {
         get
         {
            return MinimumSize.Width + m_ArbForm.arbInfo1.Width;
         }
      }

      /// <summary>
      /// The empty arb id means a click on this balloon selects no row.
      /// </summary>
      public void ShowBalloon(string title, string text)
      {
         if (FormHelper.FormIsNullOrDisposed(this)) return;
         if (InvokeRequired)
            BeginInvoke((MethodInvoker)(() => ShowBalloon(title, text, String.Empty)));
         else
         {
            ShowBalloon(title, text, String.Empty);
         }
      }



      public void ShowBalloon(string title, string text, string highestArbId)
      {
         if (FormHelper.FormIsNullOrDisposed(this)) return;
         if (InvokeRequired)
            BeginInvoke((MethodInvoker)(() => ShowBalloon(title, text, highestArbId)));
         else
         {
            try
            {
               // The setting is in seconds, and AutoFormDelay is in milliseconds: 4 s becomes
               // 4000.
               alertControl1.AutoFormDelay = Settings.Current.AlertBalloonSeconds * 1000;

               System.Drawing.Image img = null;
               // The image index is fixed, so the image collection must hold at least 61 images,
               // or this throws and the balloon is only logged.
               img = imageCollection1.Images[60];

               alertControl1.Show(this, title, text, text, img, highestArbId);
            }
            catch (Exception e)
            {
               Log.Print("ShowBalloon: " + e.ToString(), LogLevel.Error);
               PrintStatus("Error: " + e.Message);
            }

         }
      }

      private void alertControl1_BeforeFormShow(object sender, AlertFormEventArgs e)
      {
         try
         {
            e.AlertForm.AutoSizeMode = AutoSizeMode.GrowOnly;
            e.AlertForm.AutoSize = true;
            e.AlertForm.OpacityLevel = 0.9;

            String[] lines = e.AlertForm.AlertInfo.Text.Split('\n');

            // Having a panel with two labels will at a minium have the size of: Label1 + Label2 + panel padding + buttons
            // Going on the text we will request a size similar to having one long panel and calculate a size to offer that fits that text

            int maxWidth = e.AlertForm.Width;
            foreach(String line in lines)
            {
               // Only lines longer than 36 characters widen the alert, at about 8.3 px per
               // character. A 60-character line gives floor(498) = 498 px.
               if (line.Length > 36)
               {
                  int width = (int) Math.Floor(line.Length * 8.3);
                  if (width > maxWidth)
                     maxWidth = width;
               }
            }



            // The alert only grows; it never shrinks below its current width.
            if (maxWidth > e.AlertForm.Width)
               e.AlertForm.Size = new Size(maxWidth, e.AlertForm.Height);
         }
         catch (Exception ex)
         {
            Log.Print("alertControl1_BeforeFormShow: " + ex.ToString(), LogLevel.Error);
            PrintStatus("Error: " + ex.Message);
         }
      }

      private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
      {
         if (e.Button == MouseButtons.Left)
            NotifyClick("0", false);
      }

      private void alertControl1_AlertClick(object sender, AlertClickEventArgs e)
      {
         try
         {
            // A test balloon restores the default tray text when clicked.
            bool hideText = e.Info.Text.Contains(ValnoLor.Client.Forms.Options.OptionsAlerts.testBalloon);

            NotifyClick(e.Info.Tag, hideText);
            // The alert stays open while its second button (pin) is pressed down.
            if (!e.AlertForm.Buttons[1].Down)
               e.AlertForm.Close();
         }
         catch (Exception ex)
         {
            Log.Print("alertControl1_AlertClick: " + ex.ToString(), LogLevel.Error);
            PrintStatus("Error: " + ex.Message);
         }
      }



      private void NotifyClick()
      {
         NotifyClick(null, false);
      }

      private void NotifyClick(object tag, bool hideText)
      {
         if (FormHelper.FormIsNullOrDisposed(this)) return;
         if (WindowState == FormWindowState.Minimized) Normalize();
         if (hideText)
         {
            notifyIcon1.Text = strings.ValnoLor;
         }
         HideNotifyIcon();
         ValnoLor.Client.Core.Helper.SetForegroundWindow(this);
         // Only a non-empty string tag selects an arb. "0", which the tray icon click passes, is
         // still a non-empty tag.
         if (tag != null && tag is string && tag.ToString() != "")
            SelectArb(tag.ToString());
      }

      private void SelectArb(string arbId)
      {
         if (m_ArbForm == null) return;
         bool success = m_ArbForm.SelectRow(arbId);
         if(!success)
            Log.Print("Could not select row with ArbId " + arbId, LogLevel.Error);
      }

      #endregion
   }
}
