/*
 * Turns the current odds data into a filtered list of arbs, tracks which arbs are new or have
 * changed between refreshes, and handles betting, status text, alert balloons and the tray icon.
 * Filtering clones normalized odds, denormalizes them into bets and runs the application's bet
 * filter with parameters rebuilt from the current profile's settings. The filter data is shared
 * through CurrentFilterArbData, and every path that replaces or adjusts it (filtering, loading a
 * file, saving options) takes filteredArbDataLock. GetArbList, NewOrUpdatedArbs and HighestArbRoi
 * compare successive arb snapshots through the static oldArbs dictionary, so they must run once
 * per refresh in that order. Betting entry points reuse an open BettingForm showing the same arb
 * or open a new one, and closing a confirmed betting form hides the match or the arb. Most UI
 * methods re-post themselves with BeginInvoke when called off the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Drawing;
using DevExpress.XtraBars.Alerter;
using System.Security;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Gecko;
using LinqExtensions;
using NUnit.Framework;
using ValnoLor.AutoSurf;
using ValnoLor.AutoSurf.Bookmaker;
using ValnoLor.AutoUpdate;
using ValnoLor.Bookmaker;
using ValnoLor.Calculate.Common;
using ValnoLor.Client.Common;
using ValnoLor.Client.Common.BetFilter;
using ValnoLor.Client.Common.BetFilter.ArbFilter;
using ValnoLor.Client.Core;
using ValnoLor.Client.Forms.Options;
using ValnoLor.Client.Forms.SubForm;
using ValnoLor.Client.Properties;
using ValnoLor.Client.Service;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Controls;
using ValnoLor.Common.Delegates;
using ValnoLor.Encryption;
using ValnoLor.Logging;
using ValnoLor.LightWeightModel;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.LightWeightModel.Utils;
using ValnoLor.LightWeightModel.Utils.OddsComparers;
using ValnoLor.Schema;
using static ValnoLor.Skins;
using TZ4Net;
using Newtonsoft.Json;
using System.Net.Http;
using IOPath = System.IO.Path;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.ViewInfo;

namespace ValnoLor.Client.Forms
{
    public sealed partial class MainForm
    {
        /// <summary>
        /// Scans new arbs first, then updated arbs; an updated arb qualifies only if it was marked
        /// Improved on this very tick (Tick 0). The comparison is strict, so on equal ROI the first
        /// one found wins, and a new arb beats an improved one. A null or empty betType accepts
        /// every type. If nothing qualifies, the result is -1000 with an empty id. Example: new {A:
        /// 2.1}, updated {B: Improved, Tick 0, 2.5} gives 2.5 and id B.
        /// </summary>
        private decimal HighestArbRoi(Dictionary<string, ArbMarker> newArbs, Dictionary<string, ArbMarker> updatedArbs,
            out string highestNewOrImprovedArbId, string betType)
        {
            var highestRoi = -1000m;
            highestNewOrImprovedArbId = string.Empty;
            foreach (var newArb in newArbs)
            {
                if (newArb.Value.ROI > highestRoi &&
                    (string.IsNullOrEmpty(betType) || newArb.Value.BetType.Equals(betType)))
                {
                    highestRoi = newArb.Value.ROI;
                    highestNewOrImprovedArbId = newArb.Key;
                }
            }
            foreach (var updatedArb in updatedArbs)
            {
                if (updatedArb.Value.Tick == 0 && updatedArb.Value.Marker == ArbMarkerEnum.Improved &&
                    updatedArb.Value.ROI > highestRoi &&
                    (string.IsNullOrEmpty(betType) || updatedArb.Value.BetType.Equals(betType)))
                {
                    highestRoi = updatedArb.Value.ROI;
                    highestNewOrImprovedArbId = updatedArb.Key;
                }
            }
            return highestRoi;
        }

        private Dictionary<string, ArbMarker> CleanOldMarkers(Dictionary<string, ArbMarker> list)
        {
            return list;
        }

        /// <summary>
        /// Age is measured from the bet's creation to LastArbUpdate, not to the wall clock.
        /// Example: DelaySeconds 300 and a bet created 240 seconds before the last update gives
        /// false, so the bet stays hidden. If the check throws, it is logged and the bet is shown.
        /// </summary>
        private bool IsVisibleForDelay(IBetEntityLight bet)
        {
            try
            {
                var age = LastArbUpdate - bet.Created;
                return age.TotalSeconds >= SessionState.DelaySeconds;
            }
            catch (Exception ex)
            {
                Log.Print(string.Format("Failed to check if row is visible for delay subscription. {0}", ex),
                    LogLevel.Info);
                return true;
            }
        }

        /// <summary>
        /// Builds one marker per bet ID; for a duplicate ID the first bet wins. In delayed
        /// subscription mode, bets younger than the delay are left out. Every marker starts as None
        /// with tick 0, and its ROI comes from Alert.GetRoiOrRetentionRate. This list is the input
        /// NewOrUpdatedArbs compares against the previous snapshot.
        /// </summary>
        private Dictionary<string, ArbMarker> GetArbList(List<IBetEntityLight> bets)
        {
            var delayedMode = SubscriptionUtil.IsDelayedMode(SessionState.SubscribedService);
            var arbs = new Dictionary<string, ArbMarker>();
            foreach (var bet in bets)
            {
                if (!arbs.ContainsKey(bet.ID) && (!delayedMode || IsVisibleForDelay(bet)))
                {
                    var bookmaker = GetFirstBookmakerDisplayName(bet);
                    arbs.Add(bet.ID,
                        new ArbMarker(ArbMarkerEnum.None, Alert.GetRoiOrRetentionRate(bet), 0, bookmaker,
                            bet.Match.Participant1.Name, bet.Match.Participant2.Name, bet.BetType));
                }
            }
            return arbs;
        }

        /// <summary>
        /// The display name comes from the bookmaker of the first top outcome. A bet with no top
        /// outcomes gives an empty string.
        /// </summary>
        private static string GetFirstBookmakerDisplayName(IBetEntityLight bet)
        {
            var firstOdds = bet.TopOutcomes.FirstOrDefault();
            if (firstOdds == null) return string.Empty;
            return BookmakerFactory.Get(firstOdds.Bookie).DisplayName;
        }

        /// <summary>
        /// Diffs the current arbs against the static oldArbs snapshot. On the first call the
        /// snapshot is only stored and all outputs stay empty, so nothing counts as new on the
        /// first refresh. Afterwards each current arb lands in exactly one output: absent before
        /// means New; a changed ROI means an updated marker built from the new and old ROI; an
        /// unchanged ROI means the old marker is copied with its tick advanced. Example: ROI 1.5
        /// then 1.8 counts as updated and improved; ROI 1.8 then 1.2 counts only as updated.
        /// </summary>
        private static void NewOrUpdatedArbs(Dictionary<string, ArbMarker> arbs,
            out Dictionary<string, ArbMarker> updatedArbs, out int updatedArbsThisTick, out int improvedArbsThisTick,
            out Dictionary<string, ArbMarker> newArbs)
        {
            updatedArbsThisTick = 0;
            improvedArbsThisTick = 0;
            updatedArbs = new Dictionary<string, ArbMarker>();
            newArbs = new Dictionary<string, ArbMarker>();
            if (oldArbs == null)
            {
                oldArbs = arbs;
                return;
            }

            foreach (var arb in arbs)
            {
                if (!oldArbs.ContainsKey(arb.Key))
                {
                    newArbs.Add(arb.Key,
                        new ArbMarker(ArbMarkerEnum.New, arb.Value.ROI, 0, arb.Value.Bookmaker, arb.Value.Participant1,
                            arb.Value.Participant2, arb.Value.BetType));
                }
                else if (arb.Value.ROI != oldArbs[arb.Key].ROI)
                {
                    var oldRoi = oldArbs[arb.Key].ROI;
                    var newRoi = arb.Value.ROI;
                    updatedArbs.Add(arb.Key,
                        new ArbMarker(newRoi, oldRoi, 0, arb.Value.Bookmaker, arb.Value.Participant1,
                            arb.Value.Participant2, arb.Value.BetType));
                    if (newRoi > oldRoi) improvedArbsThisTick++;
                    updatedArbsThisTick++;
                }
                else
                {
                    var tick = 0;
                    // A marker that is not None ages by one per unchanged refresh. So an arb
                    // marked Improved at Tick 0 reaches Tick 1 on the next refresh and drops out
                    // of HighestArbRoi. None markers stay at 0.
                    if (oldArbs[arb.Key].Marker != ArbMarkerEnum.None) tick = oldArbs[arb.Key].Tick + 1;
                    updatedArbs.Add(arb.Key, new ArbMarker(oldArbs[arb.Key], tick));
                }
            }

            // The snapshot becomes the caller's dictionary itself, not a copy, and the loops below
            // overwrite its entries with the new markers. Arbs missing from this refresh therefore
            // vanish from the snapshot and will count as new if they return.
            oldArbs = arbs;
            foreach (var newArb in newArbs)
            {
                oldArbs[newArb.Key] = newArb.Value;
            }
            foreach (var updatedArb in updatedArbs)
            {
                oldArbs[updatedArb.Key] = updatedArb.Value;
            }
        }

        /// <summary>
        /// The tray icon is hidden only when the tray-icon setting is off and the window is not
        /// minimized.
        /// </summary>
        private void HideNotifyIcon()
        {
            if (!Settings.Current.TrayIcon && WindowState != FormWindowState.Minimized)
                notifyIcon1.Visible = false;
        }

        /// <summary>
        /// Filtering runs on a new background thread named "Filter", so it does not keep the
        /// process alive on exit. Its culture is set from the language setting so that localized
        /// strings built there match the UI. Results are pushed to the grid from that thread, not
        /// returned to the caller.
        /// </summary>
        internal void FilterArbsAsync()
        {
            var threadStart = new ThreadStart(FilterArbsAsyncImpl);
            var th = new Thread(threadStart);
            th.Name = "Filter";
            th.IsBackground = true;
            Localization.SetCurrentCultures(th, Settings.Current.Language);
            th.Start();
        }

        /// <summary>
        /// The order is: filter against the current exclusions, hand the result (null if filtering
        /// failed) to the grid update, then refresh the toolbar.
        /// </summary>
        private void FilterArbsAsyncImpl()
        {
            var filteredArbs = FilterArbs(excludedData);
            GetArbsUpdateUI(filteredArbs);
            UpdateToolbarGUI();
        }

        /// <summary>
        /// Works only on the given data and touches no shared state or lock. Cloned normalized odds
        /// are appended to the originals and entities sharing an ID are collapsed before
        /// denormalizing, unlike the other overload. Bets are compared with commission-adjusted
        /// odds, and filter messages go to the debug log.
        /// </summary>
        internal List<IBetEntityLight> FilterArbs(IArbData arbData)
        {
            var clonedEntities = new OddsCloner().PerformCloneNormalized(arbData.EntityList);
            var entities = arbData.EntityList.Concat(clonedEntities).DistinctBy(e => e.ID);
            var denormalizer = DenormalizerFactory.Get(Program.ApplicationCode, new BookieEnumParser());
            var bets = denormalizer.Denormalize(entities, new OddsAdjustedCommissionComparer());
            var betFilter = BetFilterFactory.Get(Program.ApplicationCode);
            return betFilter.Filter(bets.ToList(), FilterParams, s => Log.Print(s, LogLevel.Debug));
        }

        /// <summary>
        /// A fresh parameter object is built on every read, so each read reflects the settings at
        /// that moment. Lay filtering prefers HideLayArbs: with both hide options on, the result is
        /// HideLay. InterestingMiddle is scaled by a tenth, e.g. 25 becomes 2.5. The delay seconds
        /// are passed only in delayed subscription mode; otherwise 0 is passed.
        /// </summary>
        internal ArbFilterParams FilterParams
        {
            get
            {
                var filterSettings = Settings.Current.UserSettings.CurrentProfile.FilterSettings;
                FilterLayEnum filterLay;
                if (filterSettings.HideLayArbs) filterLay = FilterLayEnum.HideLay;
                else if (filterSettings.HideNonLayArbs) filterLay = FilterLayEnum.HideNonLay;
                else filterLay = FilterLayEnum.None;

                return new ArbFilterParams(
                    Settings.Current.FiltersEnabled,
                    Settings.Current.MinReliability,
                    new HashSet<string>(Settings.GetEnabledSportsNames()),
                    new HashSet<string>(Settings.GetEnabledMarketsNames()),
                    new HashSet<string>(Settings.GetEnabledGameLengthRules()),
                    excludedData,
                    SessionState.Admin,
                    filterSettings.HideArbsOnSameBookmaker,
                    filterSettings.HideThreeOutcomes,
                    filterSettings.HideArbsBetweenSharpBookmakers,
                    filterLay,
                    filterSettings.ShowArbsWithinDays,
                    filterSettings.ShowArbsWithinDaysValue,
                    filterSettings.HideArbsStartingBefore,
                    filterSettings.HideArbsStartingBeforeValue,
                    filterSettings.HideOldArbs,
                    filterSettings.HideOldArbsMinutes,
                    filterSettings.ShowMiddles,
                    filterSettings.ShowMixedRules,
                    filterSettings.MinValue,
                    filterSettings.MaxValue,
                    filterSettings.MinOdds,
                    filterSettings.MaxOdds,
                    (decimal)filterSettings.InterestingMiddle / 10m,
                    Settings.Current.BookmakerSettings,
                    Settings.Current.MinOddsOnRequired,
                    Instance.GetLocalTimeZone(),
                    Program.ApplicationCode,
                    SubscriptionUtil.IsDelayedMode(SessionState.SubscribedService) ? SessionState.DelaySeconds : 0,
                    filterSettings.MinConfidence);
            }
        }

        /// <summary>
        /// The filteringArbs flag is set for the whole call and cleared in finally, even when an
        /// exception occurs. Any exception makes the method return null, so callers must accept
        /// null. Excluded IDs are first removed from CurrentFilterArbData, which is then replaced
        /// by the result, before the remaining entities are denormalized and filtered.
        /// </summary>
        internal List<IBetEntityLight> FilterArbs(ExcludedDataCollection filterExcludedData)
        {
            filteringArbs = true;
            try
            {
                var filterSettings = Settings.Current.UserSettings.CurrentProfile.FilterSettings;
                // A min ROI equal to or above the max (e.g. 5 and 5) pauses polling and shows a
                // message, but this call still goes on to filter.
                if (filterSettings.MinValue >= filterSettings.MaxValue)
                {
                    Pause();
                    Log.Print(string.Format("Invalid setting for max arb. Max {0} and Min {1}",
                        filterSettings.MaxValue, filterSettings.MinValue));
                    XtraMessageBox.Show(
                        "Max ROI is same or lower than min ROI.\r\n\r\nGo to 'Options -> Arbitrages' and check settings for Above and Below.\r\n\r\nGetting arbs is paused until fixed.",
                        "Invalid filter setting");
                }

                // Every exclusion type is gathered and a Removal is queued for each, in ascending
                // Id order, into one delta applied at once.
                var excludedList = filterExcludedData.GetExcludedList(ExclusionType.All);
                excludedList.Sort((i1, i2) => i1.Id.CompareTo(i2.Id));
                var filterToRemove = new ArbDataDelta();
                foreach (var excludedId in excludedList.Select(item => item.Id))
                {
                    filterToRemove.AddOperation(new Removal(excludedId));
                }
                // The swap of CurrentFilterArbData happens under the lock so that LoadData and
                // ShowOptions, which take the same lock, never work on a half-replaced object.
                lock (filteredArbDataLock)
                {
                    CurrentFilterArbData = (FilteringArbData)CurrentFilterArbData.ApplyDelta(filterToRemove);
                }

                var status = string.Format("Filtering {0} arbs...", CurrentFilterArbData.ArbCount);
                Instance.PrintStatusDebug(status);
                var stopWatch = StopWatch.StartNew();
                var denormalizer = DenormalizerFactory.Get(Program.ApplicationCode, new BookieEnumParser());
                // The entity list is read and filtered while the lock is held, so it cannot be
                // replaced or re-adjusted by another thread in the middle.
                lock (filteredArbDataLock)
                {
                    var clonedEntities = new OddsCloner().PerformCloneNormalized(CurrentFilterArbData.EntityList);
                    var entities = CurrentFilterArbData.EntityList.Concat(clonedEntities);
                    var bets = denormalizer.Denormalize(entities, new OddsAdjustedCommissionComparer()).ToList();
                    // Stop followed by Restart throws away the denormalization time, so the logged
                    // duration covers only the bet filter step.
                    stopWatch.Stop();
                    stopWatch.Restart();
                    var betFilter = BetFilterFactory.Get(Program.ApplicationCode);
                    var filteredArbs = betFilter.Filter(bets, FilterParams, s => Log.Print(s, LogLevel.Debug));
                    stopWatch.Stop();
                    status = string.Format("Filtering took {0} sec, returned {1} arbs",
                        stopWatch.ElapsedSecondsThreeDecimals, filteredArbs.Count);
                    Instance.PrintStatusDebug(status);
                    return filteredArbs;
                }
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                filteringArbs = false;
            }
        }

        /// <summary>
        /// The grid's grouping layout is captured before RowFilter changes and then set back, so
        /// the grouping in place before the change is kept.
        /// </summary>
        private void ApplyFilterAndPreserveLayout(string filter, DataView view)
        {
            var groupLayout = m_ArbForm.GetGroupLayout();
            view.RowFilter = filter;
            m_ArbForm.SetGroupLayout(groupLayout);
        }

        /// <summary>
        /// A call from another thread is re-posted with BeginInvoke and returns at once. If an
        /// options form is still alive, it is only made visible and brought forward. Only the call
        /// that opened the dialog handles its result: OK reapplies settings to the data and
        /// refilters, and Cancel resets the profile dropdown.
        /// </summary>
        internal void ShowOptions(OptionsFormNew.OptionPageEnum startPage = OptionsFormNew.OptionPageEnum.LastVisitedPage)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ShowOptionsDelegate(ShowOptions), startPage);
            }
            else
            {
                if (FormHelper.FormIsNullOrDisposed(optionsForm))
                {
                    optionsForm = new OptionsFormNew(startPage);
                }
                else
                {
                    optionsForm.Visible = true;
                    optionsForm.BringToFront();
                    return;
                }
                var result = optionsForm.ShowDialog(this);
                // A closed dialog is only hidden; disposed, the next call opens a new one as a dialog
                // again, whose OK applies the settings below.
                optionsForm.Dispose();
                if (result == DialogResult.OK)
                {
                    PrintStatus(strings.MainForm_Options_saved);
                    // Polling starts after saving only if the timer was stopped and the form is
                    // not in debug mode.
                    if (!timer1.Enabled)
                    {
                        //Do not start if DebugMode
                        if (!DebugMode) Start();
                    }
                    if (CurrentFilterArbData != null)
                    {
                        LoadSettingsAndRefreshGUI();
                        // The odds operator is rebuilt from the saved bookmaker settings before it
                        // is applied. It is the same operator later handed to betting forms.
                        _oddsOperator = new OddsOperator(Settings.Current.BookmakerSettings);
                        lock (filteredArbDataLock)
                        {
                            // The timezone and odds operations are redone under the lock, because
                            // FilterArbs reads the same data under it. The asynchronous refilter
                            // then picks up the changes.
                            CurrentFilterArbData.PerformTimezoneAdjustment(GetLocalTimeZone(), true);
                            CurrentFilterArbData.ApplyOddsOperations(_oddsOperator);
                        }
                        FilterArbsAsync();
                    }
                    if (Settings.Current.ClosingMinimizes) btnExit.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                else //Cancel
                {
                    UpdateSettingsProfileDropdown();
                    PrintStatus(strings.MainForm_Options_cancelled);
                }
            }
        }
        /// <summary>
        /// The required-bookmaker list is stored only when two or more bookmakers are required. For
        /// example, with just one required, prevMultipleRequiredBooks keeps its earlier value.
        /// </summary>
        private void SavePreviousRequiredBooks()
        {
            if (Settings.Current.BookmakerSettings != null)
            {
                var tempRequiredBooks = Settings.Current.BookmakerSettings.GetRequiredAll();
                if (tempRequiredBooks.Count >= 2) //Only store as prev if anything required at all
                {
                    prevMultipleRequiredBooks = tempRequiredBooks;
                }
            }
        }

        private void btnOptions_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ShowOptions(OptionsFormNew.OptionPageEnum.LastVisitedPage);
        }
        
        /// <summary>
        /// Always opens a new maximized betting form, never reusing an open one. Its Closing
        /// handler hides the match or arb once a bet is confirmed. A null row opens an empty form.
        /// </summary>
        public void ShowBettingForm(IBetEntityLight arbRow, bool testMode, bool runPostTest, OutcomeEnum outcome, bool doLogin = true)
        {
            var form = new BettingForm();
            form.Closing += BettingForm_Closing;

            form.WindowState = FormWindowState.Maximized;
            if (arbRow != null)
                form.DisplayBet(arbRow, _oddsOperator, testMode, runPostTest, outcome, true, doLogin);
            else
                form.DisplayBet();

            form.ResetPanelSizes();
            form.BringToFront();
        }

        #region Betting
        /// <summary>
        /// Uses the grid's selected row. With no selection, an empty form is opened only in debug
        /// mode.
        /// </summary>
        public void ShowBettingForm()
        {
            if (m_ArbForm != null && SelectedArb.Row != null)
            {
                ShowBettingForm(SelectedArb.Row);
            }
            else if (DebugMode)
                ShowBettingForm(null);
        }

        /// <summary>
        /// Looks through open BettingForms that already show an arb. With Shift held, the first
        /// such form is simply switched to the new arb. Otherwise a form showing the same arb with
        /// the same odds, or any such form when arbRow is null, is reused. When the calculator
        /// panel is visible, the arb is wrapped in a BetWrapper carrying the calculator's current
        /// data. If no form is reused, a new one is opened.
        /// </summary>
        public void ShowBettingForm(IBetEntityLight arbRow)
        {
            var existingForm = false;
            foreach (var openForm in Application.OpenForms)
            {
                BettingForm bettingForm;
                if (openForm is BettingForm)
                    bettingForm = (BettingForm)openForm;
                else
                    continue;

                if (FormHelper.FormIsNullOrDisposed(bettingForm)) continue;
                if (bettingForm.ArbRow != null)
                {
                    if (ShiftHeld())
                    {
                        bettingForm.DisplayBet(arbRow, _oddsOperator, false, false, OutcomeEnum.Home, true);
                        return;
                    }
                    if (Client.Common.ArbHelper.SameArbAndOdds(arbRow, bettingForm.ArbRow) || arbRow == null)
                    {
                        existingForm = true;
                        if (arbRow != null)
                        {
                            if (this.ArbForm.arbInfo1.CalculatorVisible)
                            {
                                var bw = new BetWrapper(arbRow, _oddsOperator, Program.ApplicationCode);
                                bw.AddCalculatorData(this.ArbForm.arbInfo1.Calculator.GetData());
                                bettingForm.DisplayBet(bw, false, false, OutcomeEnum.Home, false);
                            }
                            else
                                bettingForm.DisplayBet(arbRow, _oddsOperator, false, false, OutcomeEnum.Home, false);
                            bettingForm.ResetPanelSizes();
                            bettingForm.BringToFront();
                        }
                        else
                        {
                            bettingForm.DisplayBet();
                            bettingForm.ResetPanelSizes();
                        }
                        
                        break;
                    }
                }
            }

            if (!existingForm)
            {
                var form = new BettingForm();
                form.Closing += BettingForm_Closing;
                form.WindowState = FormWindowState.Maximized;
                if (arbRow != null)
                {
                    if (this.ArbForm.arbInfo1.CalculatorVisible)
                    {
                        var bw = new BetWrapper(arbRow, _oddsOperator, Program.ApplicationCode);
                        bw.AddCalculatorData(this.ArbForm.arbInfo1.Calculator.GetData());
                        form.DisplayBet(bw, false, false, OutcomeEnum.Home, true);
                    }
                    else
                        form.DisplayBet(arbRow, _oddsOperator);
                }
                else form.DisplayBet();

                form.ResetPanelSizes();
                form.BringToFront();
            }
        }
        /// <summary>
        /// Runs only for a form closed with a result other than Cancel or None.
        /// ConfirmedBetHideOption 0 hides the whole match, 1 hides only that arb, and any other
        /// value hides nothing. LastBetDate is passed along with the id.
        /// </summary>
        private void BettingForm_Closing(object sender, CancelEventArgs e)
        {
            var bettingForm = (BettingForm)sender;
            if (bettingForm == null || bettingForm.IsDisposed)
            {
                LogEngine.Log("BettingForm was null or disposed when trying to handle BettingForm_Closing", LogLevel.Error);
                return;
            }

            if (bettingForm.DialogResult == DialogResult.Cancel || bettingForm.DialogResult == DialogResult.None) return;

            if (bettingForm.ArbRow == null || bettingForm.ArbRow.Match == null)
            {
                LogEngine.Log("BettingForm.ArbRow or ArbRow.Match was null when trying to handle BettingForm_Closing", LogLevel.Error);
            }
            else if (Settings.Current.ConfirmedBetHideOption == 0) //Hide game
                HideDataUser(ExclusionType.Match, ExclusionReason.Bet, bettingForm.ArbRow.Match.MatchID,
                    bettingForm.ArbRow.LastBetDate);
            else if (Settings.Current.ConfirmedBetHideOption == 1 ) //Hide specific bet
                HideDataUser(ExclusionType.Arb, ExclusionReason.Bet, bettingForm.ArbRow.ID, bettingForm.ArbRow.LastBetDate);
        }
        /// <summary>
        /// The check is exact equality, so Shift combined with Ctrl or Alt does not count.
        /// </summary>
        private bool ShiftHeld()
        {
            return ModifierKeys == Keys.Shift;
        }

        /// <summary>
        /// Compares exact runtime types, so a subclass of formType does not match.
        /// </summary>
        private bool FormOpen(Type formType)
        {
            foreach (var openForm in Application.OpenForms)
            {
                if (openForm.GetType() == formType)
                    return true;
            }
            return false;
        }

        private void btnBet_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            BetClicked();
        }

        /// <summary>
        /// Acts only with a selected row. The loop repeats for as long as the browser is not ready
        /// and the user picks Retry. Then exactly one branch runs: a free-demo restriction shows
        /// the subscription info and resumes polling if paused; an unsupported bookmaker shows a
        /// message; otherwise the betting form opens.
        /// </summary>
        public void BetClicked()
        {
            if (m_ArbForm != null && SelectedArb.Row != null)
            {
                while (!geckoFxInitialized)
                {
                    //Block until geckofx has been initialized. This may be necessary to avoid the exception: 
                    //Win32Exception: Error creating window handle - Allocate a handle for an extended control.
                    var result =
                        XtraMessageBox.Show(this, "Please retry in a few seconds. The web browser is starting.",
                            "Please retry", MessageBoxButtons.RetryCancel);
                    if (result == DialogResult.Cancel) return;
                }

                if (IsFreeDemoRestrictedArb(SelectedArb.Row))
                {
                    var subForm = new AccountInfoForm();
                    subForm.ShowSubscriptionEnd(this, false);
                    if (Paused)
                    {
                        SetupTimerToActivateNextTick();
                        Start();
                    }
                }
                else if (ContainsUnsupportedBookies(SelectedArb.Row))
                {
                    XtraMessageBox.Show(this, strings.ArbInfo_One_of_the_selected_bookmakers_is_not_supported,
                        strings.MainForm_Bookmaker_not_supported_yet_Title, MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                }
                else
                {
                    // The Betfair login is checked before the form opens. If it still failed
                    // afterwards, a warning is logged against the Betfair outcome's index.
                    var betfairIndex = ContainsBookmaker(SelectedArb.Row, BookmakerEnum.betfair);
                    if (betfairIndex > -1) betfair.LoginBetfairCheck();
                    ShowBettingForm();
                    if (betfairIndex > -1 && !betfair.LoggedIn)
                    {
                        AutoSurfBookmaker.Log(betfairIndex, strings.MainForm_Betfair_odds_might_be_old, LogLevel.Warning);
                    }
                }
            }
        }
        /// <summary>
        /// A null row counts as restricted. In any application code other than "VB", a row with
        /// fewer than two top outcomes is restricted too, e.g. one outcome gives true there but
        /// false under "VB".
        /// </summary>
        private bool IsFreeDemoRestrictedArb(IBetEntityLight arbRow)
        {
            if (arbRow == null) return true;

            var amountOfousomes = arbRow.TopOutcomes.Length;
            if (Program.ApplicationCode != "VB" && amountOfousomes < 2)
                return true;
            return false;
        }
        /// <summary>
        /// Returns the index of the first top outcome whose bookmaker string equals the enum's
        /// name, or -1 if none does. Example: outcomes [other, "betfair"] give 1.
        /// </summary>
        private int ContainsBookmaker(IBetEntityLight arbRow, BookmakerEnum bookmaker)
        {
            int arbLength = arbRow.TopOutcomes.Length;
            for (int i = 0; i < arbLength; i++)
            {
                if (arbRow.TopOutcomes[i].Bookmaker == bookmaker.ToString())
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Returns true as soon as any outcome's bookmaker has no auto-surf implementation from the
        /// factory. An arb with no outcomes gives false.
        /// </summary>
        private bool ContainsUnsupportedBookies(IBetEntityLight arbRow)
        {
            int arbLength = arbRow.TopOutcomes.Length;
            for (int i = 0; i < arbLength; i++)
            {
                var autoSurfBookmaker = AutoSurfBookmakerFactory.Get(arbRow.TopOutcomes[i].Bookmaker);
                if (autoSurfBookmaker == null) return true;
            }
            return false;
        }
        /// <summary>
        /// Calls from another thread are re-posted to the UI thread; the button is changed only
        /// there.
        /// </summary>
        public void SetBetBtnEnabled(bool enabled)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new BoolDelegate(SetBetBtnEnabled), enabled);
            }
            else btnBet.Enabled = enabled;
        }

        #endregion Betting

      /// <summary>
      /// The clicked menu item's caption is taken as the bookmaker name and parsed to the enum.
      /// That bookmaker's affiliate URL is then opened through explorer.exe with the URL in quotes.
      /// If the item is not a BarButtonItem, the name stays empty.
      /// </summary>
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

         AutoSurfBookmaker abm = AutoSurfBookmakerFactory.Get(Bookmakers.ParseToEnum(bm));

         var url = abm.Bookmaker.AffiliateURL;


         // Open Affiliate bookie page
         ProcessStartInfo sInfo = new ProcessStartInfo("explorer.exe", "\"" + url + "\"");
         sInfo.CreateNoWindow = false;
         sInfo.ErrorDialog = true;
         sInfo.UseShellExecute = true;
         System.Diagnostics.Process.Start(sInfo);
      }

      /// <summary>
      /// Polling is paused first and is not restarted here, so cancelling the dialog leaves it
      /// paused. The Data folder under the startup path is created if missing. The chosen file
      /// replaces the local data, and a new filter data object is built, timezone-adjusted and
      /// odds-adjusted under the lock. Filtering and the grid update then run on the calling
      /// thread.
      /// </summary>
      private void LoadData(bool setLastBetDateTomorrow)
      {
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
            CurrentFilterArbData = new FilteringArbData(CurrentLocalArbData, Program.ApplicationCode);

            CurrentFilterArbData.PerformTimezoneAdjustment(GetLocalTimeZone(), true);
            CurrentFilterArbData.ApplyOddsOperations(_oddsOperator);

            // Each odds entity's LastBetDate is moved to one day after now, e.g. loading at 10:00
            // sets 10:00 the next day.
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
         var arbs = FilterArbs(excludedData);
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

      /// <summary>
      /// The default file name is the current time in yyyy-MM-dd_HH_mm form plus ".xml.zip". Only
      /// the feed data is saved, and it must be an ArbData for the cast to succeed. Polling is not
      /// paused here.
      /// </summary>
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

      /// <summary>
      /// Debug messages get a " [D]" suffix and reach the status bar only in debug mode.
      /// </summary>
      public void PrintStatusDebug(string msg)
      {
         PrintStatus(msg + " [D]", true);
      }

      /// <summary>
      /// Nothing happens once the form is gone. Calls from other threads are re-posted, so the
      /// caller does not wait for the label to change.
      /// </summary>
      private void PrintStatus(string msg, bool onlyInDebugMode)
      {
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

      /// <summary>
      /// Off the UI thread the box is posted with BeginInvoke, so the caller returns before it is
      /// shown or answered.
      /// </summary>
      public void ShowMessageBox(string msg, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
      {
         if (FormHelper.FormIsNullOrDisposed(this)) return;
         if (InvokeRequired)
            BeginInvoke(new ShowMessageBoxDelegate(ShowMessageBox), msg, title, buttons, icon);
         else
            XtraMessageBox.Show(this, msg, title, buttons, icon);
      }

      /// <summary>
      /// Intervals below 5 are raised to 5, e.g. 3 becomes 5.
      /// </summary>
      private void SetPollingInterval(int interval)
      {
         if (interval < 5)
            interval = 5;
         Settings.Current.PollingInterval = interval;
      }

      /// <summary>
      /// Both counters count ticks and use a post-increment, so an action fires when the old value
      /// reaches the limit. With PollingInterval 5 and timer starting at 0, polling fires on the
      /// sixth tick and the count restarts, i.e. every PollingInterval + 1 ticks. While a
      /// subscription is needed, the check repeats the same way with subscriptionCheckMaxtime.
      /// Modes other than the three handled only reset the counter.
      /// </summary>
      [DebuggerStepThrough]
      private void timer1_Tick(object sender, EventArgs e)
      {
         if (SessionState != null)
         {
            if (Settings.Current.PollingInterval < 5)
            {
               SetPollingInterval(5);
            }
         }
         if (ClientLoopMode == LoopMode.SubscriptionNeeded)
         {
            if (subscriptionCheckTimer++ >= subscriptionCheckMaxtime)
            {
               Pause();

               ShowCantVerifySubscription();

               SetupTimerToActivateNextTick();
               subscriptionCheckTimer = 0;
               Start();
            }
         }
         if (timer++ >= Settings.Current.PollingInterval)
         {
            timer = 0;
            if (ClientLoopMode == LoopMode.GetArbs)
               BeginGetArbs();
            else if (ClientLoopMode == LoopMode.Login || ClientLoopMode == LoopMode.SubscriptionNeeded)
               BeginLogin(false);
         }
      }

      /// <summary>
      /// Max mode applies when the width exceeds the mini-mode width, and a separate threshold is
      /// used while the arb info panel is visible.
      /// </summary>
      private bool GetMaxMode()
      {
         if (ArbForm.IsArbInfoPanelVisible)
            return Width > windowSizes.MiniModeWidthWithPanel;
         else
            return Width > windowSizes.MiniModeWidth;
      }

      /// <summary>
      /// Monitor.Enter with lockTaken means the lock is released only if it was actually acquired.
      /// The banner is refreshed on every call and shown only in free mode. When the wanted mode
      /// differs from currentMaxMode, or force is set, the flag is inverted and passed to ArbForm.
      /// </summary>
      internal void UpdateMaxMode(bool force)
      {
         bool lockTaken = false;
         try
         {
            Monitor.Enter(maxModeLock, ref lockTaken);
            m_ArbForm.SetCurrentBanner();
            if(SubscriptionUtil.IsFreeMode(sessionState.SubscribedService))
               m_ArbForm.ShowBanner();
            else               
               m_ArbForm.HideBanner();
            

            if (GetMaxMode() != currentMaxMode || force)
            {
               currentMaxMode = !currentMaxMode;
               ArbForm.SetMaxMode(currentMaxMode);
            }
            if (SelectedArb.Exists && ArbForm.IsMaxMode != currentMaxMode)
            {
                ArbForm.ShowAllColumns(currentMaxMode);
            }
            // The main toolbar is hidden exactly when the window sits at its minimum width.
            barMain.Visible = (!(Width == MinimumSize.Width));

            // The info panel is closed when the window is too narrow for it. This is skipped while
            // minimized, so minimizing does not close the panel.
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

      /// <summary>
      /// This is the form's minimum width plus the info panel's width, e.g. 400 + 300 = 700.
      /// </summary>
      private int MinimumWidthToShowArbInfoPanel
      {
         get
         {
            return MinimumSize.Width + m_ArbForm.arbInfo1.Width;
         }
      }

      /// <summary>
      /// Forwards an empty arb id, so clicking this balloon restores the window without selecting a
      /// row.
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



      /// <summary>
      /// The arb id travels as the alert's tag and is read back in alertControl1_AlertClick to
      /// select the row. The display time converts seconds to milliseconds, e.g. 5 becomes 5000.
      /// Errors are logged and shown in the status bar rather than thrown.
      /// </summary>
      public void ShowBalloon(string title, string text, string highestArbId)
      {
         if (FormHelper.FormIsNullOrDisposed(this)) return;
         if (InvokeRequired)
            BeginInvoke((MethodInvoker)(() => ShowBalloon(title, text, highestArbId)));
         else
         {
            try
            {
               alertControl1.AutoFormDelay = Settings.Current.AlertBalloonSeconds * 1000;

               System.Drawing.Image img = null;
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

      /// <summary>
      /// Only lines longer than 36 characters widen the form, at 8.3 pixels per character rounded
      /// down; e.g. 50 characters ask for 415 pixels. The form only ever grows.
      /// </summary>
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
               if (line.Length > 36)
               {
                  int width = (int) Math.Floor(line.Length * 8.3);
                  if (width > maxWidth)
                     maxWidth = width;
               }
            }



            if (maxWidth > e.AlertForm.Width)
               e.AlertForm.Size = new Size(maxWidth, e.AlertForm.Height);
         }
         catch (Exception ex)
         {
            Log.Print("alertControl1_BeforeFormShow: " + ex.ToString(), LogLevel.Error);
            PrintStatus("Error: " + ex.Message);
         }
      }

      /// <summary>
      /// Only a left click on the tray icon brings the window back.
      /// </summary>
      private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
      {
         if (e.Button == MouseButtons.Left)
            NotifyClick("0", false);
      }

      /// <summary>
      /// If the alert text contains the options page's test-balloon marker, the tray tooltip is
      /// reset. The alert closes after the click unless its second button is pressed down.
      /// </summary>
      private void alertControl1_AlertClick(object sender, AlertClickEventArgs e)
      {
         try
         {
            bool hideText = e.Info.Text.Contains(ValnoLor.Client.Forms.Options.OptionsAlerts.testBalloon);

            NotifyClick(e.Info.Tag, hideText);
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

      /// <summary>
      /// The window is restored before HideNotifyIcon runs, because that method checks for a
      /// non-minimized window. The form is then brought to the foreground, and a row is selected
      /// only for a non-empty string tag.
      /// </summary>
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
         if (tag != null && tag is string && tag.ToString() != "")
            SelectArb(tag.ToString());
      }

      /// <summary>
      /// Does nothing without an arb form; a row that cannot be found is only logged.
      /// </summary>
      private void SelectArb(string arbId)
      {
         if (m_ArbForm == null) return;
         bool success = m_ArbForm.SelectRow(arbId);
         if(!success)
            Log.Print("Could not select row with ArbId " + arbId, LogLevel.Error);
      }
    }
}
