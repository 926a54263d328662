/*
 * Builds the arbitrage list shown in the main window, handles the options dialog, and opens
 * betting forms for the selected arb. FilterArbs drops excluded arbs from the shared filter data
 * and adds cloned normalized odds entities. It then denormalizes them into arb rows and runs
 * ArbFilter with the current FilterParams. All reads and writes of CurrentFilterArbData go through
 * filteredArbDataLock. ShowOptions re-applies settings to that data and starts a new asynchronous
 * filter when the dialog is confirmed. BetClicked checks browser readiness, demo limits and
 * bookmaker support before ShowBettingForm reuses a matching betting window or opens a new one.
 */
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
         // The flag stays true for the whole call; the finally block clears it on return and on
         // exceptions.
         filteringArbs = true;
         try
         {
            // An inverted ROI range pauses the client and tells the user, but this call still goes
            // on to filter with the current parameters.
            if (Settings.Current.InterestingArb >= Settings.Current.InterestingArbMax)
            {
               Pause();
               Log.Print(string.Format("Invalid setting for max arb. Max {0} and Min {1}", Settings.Current.InterestingArbMax, Settings.Current.InterestingArb));
               XtraMessageBox.Show("Max ROI is same or lower than min ROI.\r\n\r\nGo to 'Options -> Arbitrages' and check settings for Above and Below.\r\n\r\nGetting arbs is paused until fixed.", "Invalid filter setting");
            }

            var filterParams = FilterParams;
            var excludedList = filterExcludedData.GetExcludedList(ExclusionType.Arb);
            // Removals are queued in ascending Id order, so the delta lists them in a fixed order
            // whatever order the exclusion list gave.
            excludedList.Sort((i1, i2) => i1.Id.CompareTo(i2.Id));
            var allocatedData = new ArbDataDelta();
            foreach (var arbId in excludedList.Select(item => item.Id))
            {
               allocatedData.AddOperation(new Removal(arbId));
            }
            lock (filteredArbDataLock)
            {
               // ApplyDelta returns a data object rather than changing the old one, so the result
               // is cast and stored back under the lock.
               this.CurrentFilterArbData =
                  (FilteringArbData)this.CurrentFilterArbData.ApplyDelta(allocatedData);
            }

            var statusMsg = String.Format("Filtering {0} arbs...", CurrentFilterArbData.ArbCount);
            MainForm.Instance.PrintStatusDebug(statusMsg);

            var stopWatch = StopWatch.StartNew();
            var denormalizer = new Denormalizer(new BookieEnumParser());

            lock (filteredArbDataLock)
            {
               // Cloned normalized entities are joined to the originals, so the denormalizer sees
               // both sets in one sequence.
               var predictionEntities = new OddsCloner().PerformCloneNormalized(CurrentFilterArbData.EntityList);
               var entityList = CurrentFilterArbData.EntityList.Concat(predictionEntities);

               var arbList = denormalizer.DenormalizeArbs(entityList, new Denormalizer.OddsAdjustedCommissionComparer()).ToList();

               stopWatch.Stop();
               // Restart zeroes the watch, so the time reported below covers only ArbFilter.Filter
               // and not the denormalizing step.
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
            // Reached on every exit path, including the early return inside the lock.
            filteringArbs = false;
         }
      }

      private void ApplyFilterAndPreserveLayout(string filter, DataView view)
      {
         // The grid's group layout is read before the RowFilter change and written back after it,
         // so the user's grouping survives the new filter.
         var layout = m_ArbForm.GetGroupLayout();
         view.RowFilter = filter;
         m_ArbForm.SetGroupLayout(layout);
      }

      internal void ShowOptions(OptionsFormNew.OptionPageEnum startPage = OptionsFormNew.OptionPageEnum.LastVisitedPage)
      {
         // When called off the UI thread, the call is queued to the UI thread with the same start
         // page, and this call returns at once.
         if (InvokeRequired)
         {
            BeginInvoke(new ShowOptionsDelegate(ShowOptions), startPage);
         }
         else
         {
            // startPage only takes effect when a new form is created. An existing form is just
            // made visible and brought forward, and none of the save handling below runs for it.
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
               // A changed login name opens a new session and switches the loop back to the Login
               // mode.
               if (prevUsername != Settings.Current.LoginUsername)
               {
                  CreateNewSession();
                  ClientLoopMode = LoopMode.Login;
               }

               if (!timer1.Enabled)
               {
                  // The main timer is only restarted outside debug mode.
                  if (!DebugMode) Start();
               }
               if (CurrentFilterArbData != null)
               {
                  // The odds operator is rebuilt from the saved bookmaker settings. The time zone
                  // adjustment and odds operations are then applied to the shared data under the
                  // lock before the new filter run starts.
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
            Dictionary<BookmakerEnum, decimal> multipleRequiredBooks = Settings.Current.BookmakerSettings.GetRequiredAll();
            // Fewer than two required bookmakers leaves any previously saved set unchanged.
            if (multipleRequiredBooks.Count < 2)
               return;

            prevMultipleRequiredBooks = multipleRequiredBooks;
         }
      }

      private void btnOptions_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
      {
         ShowOptions();
      }

      public void ShowBettingForm(DataRow arbRow, List<DataRow> otherOdds, bool testMode, bool runPostTest, OutcomeEnum outcome, bool doLogin = true)
      {
         // This overload always opens a new maximized form and never looks for an open one; with
         // no row it opens an empty form.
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
         // Nothing happens without an arb form and a selected arb, except in debug mode, where an
         // empty betting form opens.
         if (m_ArbForm != null && SelectedArb.Get() != null)
         {
            List<DataRow> otherOdds = null;
            DataRow arbDetails = SelectedArb.GetArbDetailsSynchronyouslyIfRequired(out otherOdds);

            // Details without autosurf data for the bookies count as an expired arb, so only a
            // balloon is shown.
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

      public void ShowBettingForm(DataRow arbRow, List<DataRow> otherOdds)
      {
         // Stays false unless an open betting form is reused; in that case a new form is created
         // after the loop.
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

            // Betting forms that show no arb are never reused.
            if (bForm.ArbRow == null)
            {
               continue;
            }

            // A null arbRow matches the first open betting form that has an arb. That form is
            // redisplayed empty and not brought to the front.
            if (ArbHelper.SameArbAndOdds(arbRow, bForm.ArbRow) || arbRow == null)
            {
               showBettingForm = true;
               if (arbRow != null)
               {
                  // With the calculator visible, its current data travels with the arb through an
                  // ArbWrapper, so the betting form gets the user's calculator input.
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
               // Only the first matching form is updated.
               break;
            }

         }
         if (!showBettingForm)
         {
            var bForm = new BettingForm();
            bForm.WindowState = FormWindowState.Maximized;
            // The new form follows the same calculator rule as a reused one, and opens empty when
            // there is no row.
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
            // Exact type comparison, so forms of derived types do not count as open.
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
            // The retry prompt repeats until the browser reports it is initialized; Cancel leaves
            // without betting.
            while (!geckoFxInitialized)
            {
               DialogResult result =
                  XtraMessageBox.Show(this, "Please retry in a few seconds. The web browser is starting.",
                                      "Please retry", MessageBoxButtons.RetryCancel);

               if (result == DialogResult.Cancel) return;
            }

            if (IsFreeDemoRestrictedArb(SelectedArb.Get()))
            {
               var accountInfo = new AccountInfoForm();
               accountInfo.ShowSubscriptionEnd(this, false);

               // After the subscription notice, a paused client is set to act on the next timer
               // tick and restarted.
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
               // The index is 1-based, so 0 means the bookmaker is not in the arb.
               int idx = ContainsBookmaker(SelectedArb.Get(), BookmakerEnum.Betfair);
               if (idx > 0)
                  betfair.LoginBetfairCheck();

               ShowBettingForm();

               if (idx > 0 && !betfair.LoggedIn)
               {
                  // The logger takes a 0-based slot, hence idx - 1; for example, a match on
                  // Bookie2 gives idx 2 and logs to slot 1.
                  AutoSurfBookmaker.Log(idx - 1, strings.MainForm_Betfair_odds_might_be_old, LogLevel.Warning);
               }
            }
         }
      }

      private bool IsFreeDemoRestrictedArb(DataRow arbRow)
      {
         // A missing row and a row with an empty first or second bookie are both treated as
         // restricted. In BetClicked this runs before any bookie name is parsed.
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
         // b3 is only read from Bookie3 for three-way arbs; otherwise it keeps the value cast
         // here.
         BookmakerEnum b3 = (BookmakerEnum) 999;

         // Enum.Parse throws ArgumentException when the bookie text is empty or names no
         // BookmakerEnum member.
         b1 = (BookmakerEnum)Enum.Parse(typeof(BookmakerEnum), arbRow["Bookie1"].ToString());

         b2 = (BookmakerEnum)Enum.Parse(typeof(BookmakerEnum), arbRow["Bookie2"].ToString());
          
         if (isThreeWay)
            b3 = (BookmakerEnum)Enum.Parse(typeof(BookmakerEnum), arbRow["Bookie3"].ToString());

         // Positions are checked in order 1, 2, 3, so the first matching position is returned.
         if (bookmaker == b1)
            return 1;                                            
         if (bookmaker == b2)
            return 2;
         if (bookmaker == b3)
            return 3;
         return 0;
      }

      private bool ContainsUnsupportedBookies(DataRow arbRow)
      {
         bool isThreeWay = ArbHelper.IsThreeWay(arbRow);

         var b1 = arbRow["Bookie1"].ToString();
         var b2 = arbRow["Bookie2"].ToString();
         // For two-way arbs Bookie3 is never read and the factory is not asked about it.
         var b3 = "";

         if (isThreeWay)
            b3 = arbRow["Bookie3"].ToString();

         // A bookie counts as unsupported when the autosurf factory returns null for its name.
         if (ValnoLor.AutoSurf.Bookmaker.AutoSurfBookmakerFactory.Get(b1) == null ||
            ValnoLor.AutoSurf.Bookmaker.AutoSurfBookmakerFactory.Get(b2) == null ||
            (isThreeWay && ValnoLor.AutoSurf.Bookmaker.AutoSurfBookmakerFactory.Get(b3) == null))
            return true;
         return false;
      }

      public void SetBetBtnEnabled(bool enabled)
      {
         // Calls from other threads are queued on the UI thread, so the button itself only changes
         // on the UI thread.
         if (InvokeRequired)
            BeginInvoke(new BoolDelegate(SetBetBtnEnabled), enabled);
         else
            btnBet.Enabled = enabled;
      }




      #endregion

      #region Events




      #endregion
   }
}
