/*
 * Completes the background arb fetch and login calls for the main form and turns the latest feed
 * data into a filtered, timezone-adjusted DataView that drives the arb grid, tray icon, alerts and
 * status bar. EndGetArbs refreshes or strips Betfair prices under currentArbDataLock and rebuilds
 * the filtered data under filteredArbDataLock. It then hands the view to GetArbsUpdateUI, which
 * re-posts itself to the UI thread when needed. There the view is compared with the static oldArbs
 * map from the previous tick to mark new and changed rows, count improvements and pick alert
 * targets. FilterArbs, also run on its own thread by FilterArbsAsync, denormalizes the entity list
 * and filters it with parameters read from the current settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;
using ValnoLor.BetfairAPI.Model;
using ValnoLor.Client.Common;
using ValnoLor.Client.Core;
using ValnoLor.Client.Core.WebBrowser;
using ValnoLor.Client.Properties;
using ValnoLor.Client.Service;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Controls;
using ValnoLor.Common.Linq;
using ValnoLor.LightWeightModel;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.LightWeightModel.Utils;
using ValnoLor.Logging;
using strings = ValnoLor.Client.Properties.strings;

namespace ValnoLor.Client.Forms
{
    public sealed partial class MainForm : XtraForm
    {
        #region GetArbs
        /// <summary>
        /// Signature of the fetch call. EndGetArbs reads this delegate back from the IAsyncResult's
        /// AsyncState, so the caller must pass the delegate instance itself as the state object.
        /// </summary>
        delegate GetArbsResultEnum GetArbsDelegate();

        /// <summary>
        /// Returns an Olson zone name, preferring the saved setting. An empty setting triggers
        /// detection through TZ4Net, and the detected or fallback name is saved, so detection runs
        /// again only if the setting becomes empty. The result is either a name that LookupName
        /// resolved or TimeZoneHelper.CETName.
        /// </summary>
        internal string GetLocalTimeZone()
        {
            string timezone = Properties.Settings.Current.TimeZone;

            if(timezone == String.Empty)
            {
                try
                {
                    TZ4Net.OlsonTimeZone localZone = TZ4Net.OlsonTimeZone.CurrentTimeZone;
                    // Getting DefaultUtcTimeZone back is treated as the Windows zone having no
                    // Olson match, so CET is used instead.
                    if (localZone == TZ4Net.OlsonTimeZone.DefaultUtcTimeZone)
                    {
                        // sentDateTimeMsg limits the log entry, the report and the message box to
                        // one occurrence while the flag stays set, even if detection fails again.
                        if(!sentDateTimeMsg)
                        {
                            string warhInfo = String.Format(strings.MainForm_Not_supported_windows_timezone, System.TimeZone.CurrentTimeZone.StandardName);
                            Log.Print(warhInfo, LogLevel.Warning);
                            RebelService.SendExceptions(SessionInfo, warhInfo);
                            sentDateTimeMsg = true;
                            ShowMessageBox(warhInfo, strings.MainForm_Not_supported_TimeZone_title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        
                        timezone = TimeZoneHelper.CETName;
                    }
                    else
                    {
                        Log.Print("Timezone correctly indentified as " + localZone.Name);
                        timezone = localZone.Name;
                    }
                }
                catch (Exception ec)
                {
                    // The report is wrapped in its own try so that a failure while logging or
                    // sending cannot escape, and the CET fallback below still runs.
                    try
                    {
                        if(!sentDateTimeException)
                        {
                            sentDateTimeException = true;
                            Log.Print(ec.ToString(), LogLevel.Error);

                            ExceptionHandler.SendExceptions(MainForm.Instance.SessionInfo, String.Format("Error when getting local timezone: {0}{1}{2}", System.TimeZone.CurrentTimeZone.StandardName, Environment.NewLine, ec));
                        }
                    }
                    catch
                    {
                    }
                    timezone = TimeZoneHelper.CETName;
                }
                // The fallback CET name is saved as well, so later calls skip detection and its
                // warnings.
                Settings.Current.TimeZone = timezone;
            }
            // This also catches a saved or user-entered name that TZ4Net does not know. The CET
            // replacement is not written back to the settings, so a bad saved name is reported
            // again on every call.
            if(TZ4Net.OlsonTimeZone.LookupName(timezone) == null)
            {
                ExceptionHandler.SendExceptions(MainForm.Instance.SessionInfo, String.Format("OlsonTimeZone.LookupName failed for timezone: " + timezone));
                timezone = TimeZoneHelper.CETName;
            }
            return timezone;
        }

        /// <summary>
        /// Callback run when the async fetch finishes. retryGetArbs decides in the finally block
        /// whether gettingArbs is cleared. Only a Skipped result leaves it set.
        /// </summary>
        private void EndGetArbs(IAsyncResult ar)
        {
            bool retryGetArbs = true;
            try
            {
                // During shutdown this returns before EndInvoke, but the finally block still runs
                // and clears gettingArbs.
                if (Environment.HasShutdownStarted)
                {
                    Log.Print("EndGetArbs arborting, shutdown has been initiated", LogLevel.Notice);
                    return;
                }
                // EndInvoke must be called on the same delegate instance that started the call. It
                // rethrows any exception from the fetch, which lands in the catch blocks below.
                GetArbsDelegate del = (GetArbsDelegate)ar.AsyncState;
                var result = del.EndInvoke(ar);
                // LastArbUpdate is the reference time IsVisibleForDelay uses to measure the age of
                // rows for delayed subscriptions. It is set before the timer check, so it advances
                // even when the result is discarded.
                LastArbUpdate = DateTime.Now;

                // With the timer stopped and not in debug mode, the result is dropped. gettingArbs
                // is still cleared in finally.
                if (!timer1.Enabled && !DebugMode)
                    return;

                switch (result)
                {
                    case GetArbsResultEnum.Success:
                        if (CurrentFeedArbData != null)
                        {
                            // Rebuild when the feed data changed, when the Betfair login state
                            // flipped, or when logged in and BetfairGridRefreshInterval
                            // milliseconds have passed since LastBetfairRefresh. Example: with an
                            // interval of 5000 and the last refresh 6 s ago, a NoChange feed is
                            // still rebuilt.
                            if (lastArbDataStatus != DataStatus.NoChange || Betfair.LoginStatusChanged || (Betfair.LoggedIn && DateTime.Now - LastBetfairRefresh >= TimeSpan.FromMilliseconds(Settings.Current.BetfairGridRefreshInterval)))
                            {
                                Betfair.LoginStatusChanged = false;
                                // The refresher is created once and reused, so it keeps the
                                // BookmakerSettings that were current on its first use.
                                if (this.betfairRefresher == null)
                                {
                                    this.betfairRefresher = new BetfairRefresher(Settings.Current.BookmakerSettings);
                                }
                                // CurrentLocalArbData is replaced under currentArbDataLock. When
                                // logged in, live Betfair prices are merged using the session
                                // token. Otherwise Betfair entries are removed from the feed data.
                                lock (currentArbDataLock)
                                {
                                    if (Betfair.LoggedIn)
                                    {
                                        var sw = StopWatch.StartNew();
                                        CurrentLocalArbData = this.betfairRefresher.Refresh(CurrentFeedArbData, Betfair.SessionToken, PrintStatus);
                                        sw.Stop();
                                    }
                                    else
                                    {
                                        var sw = StopWatch.StartNew();
                                        CurrentLocalArbData = BetfairRemover.Remove(CurrentFeedArbData);
                                        sw.Stop();
                                    }
                                }
                                // The flag is cleared before the login is posted to the UI thread
                                // with BeginInvoke, so one request queues only one Login(true)
                                // call.
                                if (Betfair.PerformLogin)
                                {
                                    Betfair.PerformLogin = false;
                                    BeginInvoke(new ValnoLor.Common.Delegates.BoolDelegate(Betfair.Login), true);
                                }
                                DataView arbView;
                                // Under filteredArbDataLock the local data is wrapped, its times
                                // are shifted to the local zone, and the odds operations are
                                // applied, which can update ArbMap by reference. Then FilterArbs
                                // is run over excludedData, so the view is built before the lock
                                // is released.
                                lock (filteredArbDataLock)
                                {
                                    CurrentFilterArbData = new FilteringArbData(CurrentLocalArbData);
                                    var stopWatch = StopWatch.StartNew();
                                    CurrentFilterArbData.PerformTimezoneAdjustment(GetLocalTimeZone(), true);
                                    stopWatch.Stop();
                                    stopWatch.Restart();
                                    CurrentFilterArbData.ApplyOddsOperations(_oddsOperator, ref ArbMap);
                                    stopWatch.Stop();
                                    arbView = FilterArbs(excludedData);
                                }
                                // Restarts the interval that the refresh condition above compares
                                // against.
                                LastBetfairRefresh = DateTime.Now;
                                GetArbsUpdateUI(arbView);

                                this.ArbForm.ResetHiddenRows();
                            }
                            else
                            {
                                // No new data from central server, nothing new from Betfair, nothing new to display.
                                // But still show old arbs. 
                                GetArbsUpdateUI(this.ArbForm.Arbs);
                            }
                        }
                        break;
                    // Leaves gettingArbs as it is, because retryGetArbs is false when the finally
                    // block runs.
                    case GetArbsResultEnum.Skipped:
                        retryGetArbs = false;
                        break;
                    case GetArbsResultEnum.Failed:
                        Log.Print("async.EndInvoke in EndGetArbs failed", LogLevel.Warning);
                        break;
                    default:
                        // Any enum value without a case ends up in the general catch below and is
                        // logged.
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (SubscriptionExpiredException)
            {
                // A subscription expiry is rethrown to whoever invoked this callback instead of
                // being swallowed by the general handler. The finally block still runs first.
                throw;
            }
            catch (Exception ex)
            {
                if (DebugMode)
                    Instance.PrintStatus(strings.Error + ": " + ex.Message);
                Log.Print(ex.ToString(), LogLevel.Error);
            }
            finally
            {
                // The elapsed time since gettingArbsStart is logged for every outcome, including
                // errors and the shutdown return.
                TimeSpan time = DateTime.Now - gettingArbsStart;
                string statusMsg = String.Format(strings.MainForm_Took__0__seconds, Math.Round(time.TotalSeconds, 1));
                Log.Print(statusMsg, LogLevel.Information);
                if (retryGetArbs)
                    gettingArbs = false;
            }
        }

        #endregion

        #region Login
        /// <summary>
        /// The out parameter means EndInvoke must be given an out variable in the same position,
        /// ahead of the IAsyncResult.
        /// </summary>
        delegate bool LoginDelegate(out string error);

        private void EndLogin(IAsyncResult ar)
        {
            try
            {
                LoginDelegate del = (LoginDelegate)ar.AsyncState;
                string error = String.Empty;
                // EndInvoke fills error from the delegate's out parameter and rethrows any
                // exception raised during the login.
                bool success = del.EndInvoke(out error, ar);
                UpdateLoginStatus(success, error);
            }
            catch (Exception ex)
            {
                // If the login call threw, UpdateLoginStatus is not reached, so ClientLoopMode
                // stays as it was and the error is only shown and logged.
                if (DebugMode)
                    Instance.PrintStatusDebug(ex.Message);
                else
                    Instance.PrintStatus(strings.ExceptionHandler_Error_when_communicating_with_server);

                Log.Print(ex.ToString(), LogLevel.Error);
            }
            finally
            {

            }
        }

        delegate void UpdateLoginStatusDelegate(bool success, string error);

        /// <summary>
        /// Can be called from any thread. Off the UI thread it re-posts itself with BeginInvoke and
        /// returns, and it does nothing once the form is gone.
        /// </summary>
        private void UpdateLoginStatus(bool success, string error)
        {
            if (this.FormIsNullOrDisposed())
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new UpdateLoginStatusDelegate(UpdateLoginStatus), success, error);
            }
            else
            {
                if (success)
                {
                    // The message depends on which mode was active. In both cases the loop
                    // switches to GetArbs, and the timer is armed to fire on its next tick.
                    if (ClientLoopMode == LoopMode.Login)
                        PrintStatus(strings.MainForm_Logged_in_successfully);
                    else if (ClientLoopMode == LoopMode.SubscriptionNeeded)
                        PrintStatus(strings.MainForm_Subscription_renewed_successfully);
                    ClientLoopMode = LoopMode.GetArbs;
                    SetupTimerToActivateNextTick();
                }
                else
                {
                    // In SubscriptionNeeded mode the user is told a recheck will follow. In other
                    // modes the error is only logged and the loop mode does not change.
                    if (ClientLoopMode == LoopMode.SubscriptionNeeded)
                        PrintStatus(strings.MainForm_Subscription_activation_not_complete__Checking_again_in_a_short_while_);
                    else
                    {
                        Log.Print(error, LogLevel.Warning);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Delegate used to re-post GetArbsUpdateUI onto the UI thread.
        /// </summary>
        delegate void EventTableParameterDelegate(DataView arbView);

        //Use this for all other parts than the one it is fired from, so that that one can be finished first.
        private void GetArbsUpdateUI(DataView arbView)
        {
            // The disposal check comes before InvokeRequired so that nothing is posted to a form
            // that no longer exists.
            if (this.FormIsNullOrDisposed())
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new EventTableParameterDelegate(GetArbsUpdateUI), arbView);
            }
            else
            {
                // Recalculation is suspended while the grid is replaced. It is resumed at the end,
                // but only when the betting browser is not in front.
                bool calculatorActive = this.ArbForm.arbInfo1.CalculatorActive;

                if (calculatorActive)
                    this.ArbForm.arbInfo1.Calculator.DisableCalculation = true;

                if (arbView == null)
                    return;

                int arbCount = arbView.Count;

                // GetArbList reduces the view to one marker per ArbId. NewOrUpdatedArbs then
                // compares that with the previous tick and updates the static oldArbs.
                Dictionary<string, ArbMarker> markList = GetArbList(arbView);
                Dictionary<string, ArbMarker> updatedArbs, newArbs;
                int updatedArbsThisTick, improvedArbsThisTick;
                NewOrUpdatedArbs(markList, out updatedArbs, out updatedArbsThisTick, out improvedArbsThisTick, out newArbs);

               
                // displayThisTick counts only ROI changes and new arbs. thisTickUpdate is also
                // true for arbs carried over unchanged, because those are still in updatedArbs, so
                // rows keep their markers and tick counts on quiet ticks.
                bool displayThisTick = updatedArbsThisTick > 0 || newArbs.Count > 0;
                bool thisTickUpdate = updatedArbs.Count > 0 || newArbs.Count > 0;

                if (thisTickUpdate)
                    arbView = MarkNewAndUpdatedArbs(arbView, newArbs, updatedArbs);
                m_ArbForm.Arbs = arbView;

                this.ArbForm.UpdateVisibleColumns(GetMaxMode());

                // Rows are grouped only when middles are shown.
                if (!Settings.Current.ShowMiddles)
                    m_ArbForm.SetArbsGrouped(false);
                else
                    m_ArbForm.SetArbsGrouped(true);

                UpdateMaxMode(false);

                string messageNewOrUpdate = string.Empty;
                // Builds a suffix such as "2 new and 1 improved". When nothing is new or changed,
                // it reports the drop against previousNrOfArbs instead. Example: 12 arbs last tick
                // and 9 now reports 3 disappeared.
                if (displayThisTick)
                {
                    if (newArbs.Count > 0)
                        messageNewOrUpdate = String.Format(strings.MainForm__0__new, newArbs.Count);
                    if (improvedArbsThisTick > 0)
                    {
                        if (messageNewOrUpdate != string.Empty)
                            messageNewOrUpdate += string.Format(" " + strings.MainForm__and__0__improved, improvedArbsThisTick);
                        else
                            messageNewOrUpdate += string.Format(strings.MainForm__0__improved, improvedArbsThisTick);
                    }
                }
                else
                {
                    if (previousNrOfArbs > arbCount)
                        messageNewOrUpdate += String.Format(strings.MainForm___0__arbs_disappeared_, (previousNrOfArbs - arbCount));
                }

                string interestingBookmaker = string.Empty;
                // The balloon title comes back through the out parameter and is passed to
                // FireAlerts as interestingBookmaker.
                string notifyBalloonText = GetBalloonText(newArbs, updatedArbs, arbCount, messageNewOrUpdate, out interestingBookmaker);

                // HighestArbRoi takes the first row's value, so it is the highest only if the view
                // is ordered that way. It returns 0 for an empty view.
                decimal highestArbRoi = HighestArbRoi(arbView);
                // The plural word is used whenever arbCount is not greater than 1's singular case,
                // so 0 arbs also gets the plural form.
                string notifyIconText = string.Format("{0} {1}. " + strings.MainForm_Highest + " {2}%", arbCount, arbCount > 1 ? strings.arbs : strings.arb, highestArbRoi.ToString(Constants.Format.ODDSFORMAT));
                notifyIcon1.Text = notifyIconText;

                if (improvedArbsThisTick > 0 || newArbs.Count > 0)
                {
                    string highestArbId;
                    string highestMiddleArbId = "";
                    // Two picks are made: the highest ROI among new and first-tick improved arbs
                    // overall, and the same among Middle bets only. When nothing matches, the id
                    // stays empty and the value is -1000.
                    decimal highestNewOrImprovedArbRoi = HighestArbRoi(newArbs, updatedArbs, out highestArbId);
                    decimal highestMiddleArbRoi = HighestArbRoi(newArbs, updatedArbs, out highestMiddleArbId, "Middle");

                    // Alerts are suppressed only when the setting is on and the betting browser is
                    // in the foreground at the same time.
                    if (!Settings.Current.HideAlertWhenBetting || !BettingBrowserInForeground())
                    {
                        Alert.FireAlerts(highestNewOrImprovedArbRoi, highestArbId, highestMiddleArbRoi, highestMiddleArbId, interestingBookmaker, notifyBalloonText);
                    }
                }
                else
                {
                    // On a tick with nothing new or improved, the tray icon is hidden unless the
                    // TrayIcon setting is on or the window is minimized.
                    HideNotifyIcon();
                }

                string statusTimeInfo = string.Empty;
                if (DebugMode)
                {
                    TimeSpan timeTotal = DateTime.Now - gettingArbsStart;
                    statusTimeInfo += string.Format(". " + strings.MainForm_Took__0__seconds, Math.Round(timeTotal.TotalSeconds, 1));
                }
                // Updated only after the message is built, so the next tick compares against this
                // tick's count.
                previousNrOfArbs = arbCount;
                String statusMsg = String.Format(strings.MainForm_Received_0_arbs, arbCount);
                if (messageNewOrUpdate != string.Empty)
                    statusMsg += ". " + messageNewOrUpdate;
                statusMsg += statusTimeInfo;
                PrintStatus(statusMsg);
                oldArbs = CleanOldMarkers(oldArbs);



                // When the betting browser is in front, focus is not moved and calculation stays
                // disabled.
                if (calculatorActive && !BettingBrowserInForeground())
                {
                    this.ArbForm.arbInfo1.Calculator.FocusLastActiveControl();
                    this.ArbForm.arbInfo1.Calculator.DisableCalculation = false;
                }
            }
        }

        private bool BettingBrowserInForeground()
        {
            // Checks by form type, while InForeground below checks by this form's window text.
            return Core.Helper.FormInForeground(typeof(BettingForm));
        }

        internal bool InForeground()
        {
            return Core.Helper.FormInForeground(this.Text);
        }

        /// <summary>
        /// Collects new arbs plus arbs improved on this tick (Positive marker with Tick 0) and
        /// sorts them with ArbMarker's own ordering. It lists up to three lines, then adds an "and
        /// N more" line. Example: 5 candidates give 3 lines plus "and 2 more". Title and text both
        /// stay empty when there is no candidate.
        /// </summary>
        private string GetBalloonText(Dictionary<string, ArbMarker> newArbs, Dictionary<string, ArbMarker> updatedArbs, int nrOfArbs, string newOrUpdatedInfo, out string title)
        {
            List<ArbMarker> arbList = new List<ArbMarker>();
            foreach (var a in newArbs)
                arbList.Add(a.Value);
            foreach (var a in updatedArbs)
                if (a.Value.Marker == ArbMarkerEnum.Positive && a.Value.Tick == 0) // Only notify on improved arbs the first time
                    arbList.Add(a.Value);

            arbList.Sort();

            title = string.Empty;
            string text = string.Empty;
            if (arbList.Count > 0)
            {
                int count = arbList.Count > 3 ? 3 : arbList.Count;
                for (int i = 0; i < count; i++)
                {
                    if (i > 0)
                        text += Environment.NewLine;

                    string roi = arbList[i].ROI.ToString(Constants.Format.ARBFORMAT_1DECIMAL) + "%";
                    string middle = "";
                    if(arbList[i].BetType == "Middle")
                    {
                        middle = " " + strings.MainForm__MIDDLE_ + " ";
                    }
                    // {0,-5} left-aligns the ROI text in five characters so the participant names
                    // line up.
                    text += String.Format("{0,-5} {1}{2} - {3}", roi, middle, arbList[i].Participant1, arbList[i].Participant2);
                    if (i == 0)
                    {
                        // The title is set once, on the first listed arb, from the new/improved
                        // summary.
                        title = String.Format("{0} " + strings.arbs, newOrUpdatedInfo);
                    }
                }

                if (arbList.Count > 3)
                {
                    text += String.Format("{0}" + strings.and + " {1} " + strings.more, Environment.NewLine, arbList.Count - 3);
                }
            }
            
            return text;
        }

        private decimal HighestArbRoi(DataView arbs)
        {
            decimal highest = 0.0m;
            if (arbs.Count > 0)
                highest = Alert.GetRoiOrRetentionRate(arbs[0].Row);
            return highest;
        }

        /// <summary>
        /// Passing an empty betType turns off the bet-type test, so arbs of every type compete.
        /// </summary>
        private decimal HighestArbRoi(Dictionary<string, ArbMarker> newArbs, Dictionary<string, ArbMarker> updatedArbs, out string highestNewOrImprovedArbId)
        {
            return HighestArbRoi(newArbs, updatedArbs, out highestNewOrImprovedArbId, string.Empty);
        }
        /// <summary>
        /// Starts at -1000 so that any ROI above it, negative ones included, can win. Updated arbs
        /// count only when they improved on this tick. Because the comparison is strict and new
        /// arbs are scanned first, a new arb keeps a tie.
        /// </summary>
        private decimal HighestArbRoi(Dictionary<string, ArbMarker> newArbs, Dictionary<string, ArbMarker> updatedArbs, out string highestNewOrImprovedArbId, string betType)
        {
            decimal highest = -1000.0m;
            highestNewOrImprovedArbId = string.Empty;
            foreach (KeyValuePair<string, ArbMarker> kvp in newArbs)
            {
                if (kvp.Value.ROI > highest && (string.IsNullOrEmpty(betType) || kvp.Value.BetType.Equals(betType)))
                {
                    highest = kvp.Value.ROI;
                    highestNewOrImprovedArbId = kvp.Key;
                }
            }
            foreach (KeyValuePair<string, ArbMarker> kvp in updatedArbs)
            {
                if (kvp.Value.Tick == 0 && kvp.Value.Marker == ArbMarkerEnum.Positive && kvp.Value.ROI > highest && (string.IsNullOrEmpty(betType) || kvp.Value.BetType.Equals(betType)))
                {
                    highest = kvp.Value.ROI;
                    highestNewOrImprovedArbId = kvp.Key;
                }
            }
            return highest;
        }

        private Dictionary<string, ArbMarker> CleanOldMarkers(Dictionary<string, ArbMarker> list)
        {
            return list;
        }

        /// <summary>
        /// A row is visible once it was created at least DelaySeconds before LastArbUpdate.
        /// Example: with DelaySeconds 60 and a row created 45 s before the update, it stays hidden
        /// until a later update 60 s or more after creation. A missing or non-DateTime Created
        /// value falls into the catch and the row is shown.
        /// </summary>
        private bool IsVisibleForDelay(DataRow row)
        {
            try
            {
                var rowCreationTime = (DateTime)row["Created"];
                var timeDiff = LastArbUpdate - rowCreationTime;

                return timeDiff.TotalSeconds >= SessionState.DelaySeconds;
            }
            catch (Exception ex)
            {
                Log.Print(String.Format("Failed to check if row is visible for delay subscription. {0}", ex), LogLevel.Information);
                return true;
            }
        }

        /// <summary>
        /// Keeps the first row per ArbId. In delayed mode it also drops rows that are still too
        /// young. Every marker starts as None with tick 0 and the row's ROI or retention rate.
        /// </summary>
        private Dictionary<string, ArbMarker> GetArbList(DataView arbView)
        {
            bool isDelayedMode = SubscriptionUtil.IsDelayedMode(SessionState.SubscribedService);

            Dictionary<string, ArbMarker> list = new Dictionary<string, ArbMarker>();
            foreach (DataRowView drv in arbView)
            {
                if (!list.ContainsKey(drv["ArbId"].ToString()) && (!isDelayedMode || (isDelayedMode && IsVisibleForDelay(drv.Row))))
                {
                    list.Add(drv["ArbId"].ToString(), new ArbMarker(ArbMarkerEnum.None, Alert.GetRoiOrRetentionRate(drv.Row), 0, drv["Participant1"].ToString(), drv["Participant2"].ToString(), drv["BetType"].ToString()));
                }
            }
            return list;
        }

        /// <summary>
        /// Compares this tick's arbs with the static oldArbs. On the first call, arbs become the
        /// baseline and nothing is reported as new. An unknown ID gets a New marker. A changed ROI
        /// gets a marker built from the current and previous ROI, counted as improved when higher.
        /// An unchanged ROI carries the old marker, with its tick raised by one unless the marker
        /// is None. Example: an ROI going from 2.0 to 2.5 gets tick 0; if it stays at 2.5 next tick
        /// it gets tick 1 and no longer triggers alerts.
        /// </summary>
        static void NewOrUpdatedArbs(Dictionary<string, ArbMarker> arbs,
            out Dictionary<string, ArbMarker> updatedArbs, out int updatedArbsThisTick, out int improvedArbsThisTick,
            out Dictionary<string, ArbMarker> newArbs)
        {
            updatedArbsThisTick = 0; improvedArbsThisTick = 0;
            updatedArbs = new Dictionary<string, ArbMarker>();
            newArbs = new Dictionary<string, ArbMarker>();

            if (oldArbs == null)
            {
                oldArbs = arbs;
            }
            else
            {
                decimal prevROI, currentROI;
                int tick;
                foreach (var a in arbs)
                {
                    if (!oldArbs.ContainsKey(a.Key))
                    {
                        newArbs.Add(a.Key, new ArbMarker(ArbMarkerEnum.New, a.Value.ROI, 0, a.Value.Participant1, a.Value.Participant2, a.Value.BetType));
                    }
                    else
                    {
                        if (a.Value.ROI != oldArbs[a.Key].ROI)
                        {
                            prevROI = oldArbs[a.Key].ROI; currentROI = a.Value.ROI;
                            updatedArbs.Add(a.Key, new ArbMarker(currentROI, prevROI, 0, a.Value.Participant1, a.Value.Participant2, a.Value.BetType));
                            if (currentROI > prevROI)
                                improvedArbsThisTick++;
                            updatedArbsThisTick++;
                        }
                        else
                        {
                            tick = 0;
                            if (oldArbs[a.Key].Marker != ArbMarkerEnum.None)
                                tick = oldArbs[a.Key].Tick + 1;
                            updatedArbs.Add(a.Key, new ArbMarker(oldArbs[a.Key], tick));
                        }
                    }
                }

                // Update oldArbs so that removed arbs are removed
                oldArbs = arbs;

                // Update with latest new and updated values
                foreach (KeyValuePair<string, ArbMarker> kvp in newArbs)
                {
                    // oldArbs was just replaced by this tick's dictionary, which drops IDs that
                    // disappeared and also means these writes change the caller's markList.
                    // Storing the New markers lets the next tick treat those arbs as existing,
                    // with a non-None marker.
                    if (oldArbs.ContainsKey(kvp.Key))
                        oldArbs[kvp.Key] = kvp.Value;
                    else
                        oldArbs.Add(kvp.Key, kvp.Value);
                }
                // Storing the carried markers is what lets the tick count grow on each unchanged
                // tick.
                foreach (KeyValuePair<string, ArbMarker> kvp in updatedArbs)
                {
                    if (oldArbs.ContainsKey(kvp.Key))
                        oldArbs[kvp.Key] = kvp.Value;
                    else
                        oldArbs.Add(kvp.Key, kvp.Value);
                }
            }
        }

        /// <summary>
        /// Writes the marker columns into the view's rows in place and returns the same view.
        /// Updated arbs, including ones carried over with an unchanged ROI, get a fresh
        /// LastRoiChangeTime. Rows left out of markList in delayed mode are not touched.
        /// </summary>
        private DataView MarkNewAndUpdatedArbs(DataView arbView, Dictionary<string, ArbMarker> newArbs, Dictionary<string, ArbMarker> updatedArbs)
        {
            string arbId;
            foreach (DataRowView drv in arbView)
            {
                arbId = drv["ArbId"].ToString();
                if (newArbs.ContainsKey(arbId))
                {
                    drv["ArbMarker"] = ArbMarkerEnum.New;
                    drv["ArbMarkerTick"] = newArbs[arbId].Tick;
                }
                else if (updatedArbs.ContainsKey(arbId))
                {
                    drv["ArbMarker"] = updatedArbs[arbId].Marker;
                    drv["ArbMarkerTick"] = updatedArbs[arbId].Tick;
                    drv["LastRoiDiff"] = updatedArbs[arbId].Diff();
                    drv["LastRoiChangeTime"] = DateTime.Now;
                }
            }
            return arbView;
        }

        private void HideNotifyIcon()
        {
            // The icon stays visible when the TrayIcon setting is on or the window is minimized.
            if (!Settings.Current.TrayIcon && this.WindowState != FormWindowState.Minimized)
                notifyIcon1.Visible = false;
        }

        internal void FilterArbsAsync()
        {
            // Filtering runs on a separate background thread, so it does not block the caller or
            // keep the process alive. The thread's cultures are set to the chosen language so
            // localized strings match.
            ThreadStart ts = new ThreadStart(() =>
            {
                FilterArbsAsyncImpl();
            });

            Thread t = new Thread(ts);
            t.Name = "Filter";
            t.IsBackground = true;
            Localization.SetCurrentCultures(t, Settings.Current.Language);
            t.Start();
        }

        private void FilterArbsAsyncImpl()
        {
            DataView arbView = FilterArbs(excludedData);

            // GetArbsUpdateUI re-posts itself to the UI thread, so calling it from this worker
            // thread is allowed.
            GetArbsUpdateUI(arbView);
            UpdateToolbarGUI();
        }

        internal DataView FilterArbs(IArbData arbData)
        {
			// FilterParams builds a new object on each read, so it is read once here and every
			// filter step uses the same snapshot of the settings.
			ArbFilterParams parameters = FilterParams;

            // Make sure we have at least two of each to remove duplicates.
            // All duplicates should be removed in any case in the Denormalizer, but we can just as well do it here.
            var clonedEntityList =
                new OddsCloner().PerformCloneNormalized(arbData.EntityList);
            // Original and cloned entities are combined and made distinct by ID before
            // denormalizing.
            var clonedEntityList2 = arbData.EntityList.Concat(clonedEntityList).DistinctBy(e => e.ID);

            var denormalizer = new Denormalizer(new BookieEnumParser());
            var arbList = denormalizer.DenormalizeArbs(
                clonedEntityList2,
                new Denormalizer.OddsAdjustedCommissionComparer()).ToList();

            // Find out why an arb has been hidden.
            // Currenty logging more than necessary in order to debug problems.
            return ArbFilter.Filter(arbList, parameters, s => Log.Print(s, LogLevel.Debug));
        }

        /// <summary>
        /// Built afresh from the current settings on each read. HideLayArbs takes precedence over
        /// HideNonLayArbs. InterestingMiddle is divided by 10, so a setting of 25 becomes 2.5. The
        /// delay is passed only in delayed mode and is 0 otherwise. GetLocalTimeZone is called each
        /// time, which may detect the zone and save it.
        /// </summary>
        internal ArbFilterParams FilterParams
        {
            get
            {
                return new ArbFilterParams(
                    Settings.Current.FiltersEnabled,
                    Settings.Current.MinReliability,
                    new HashSet<string>(Settings.GetEnabledSportsNames()),
                    new HashSet<string>(Settings.GetEnabledMarketsNames()),
                    new HashSet<string>(Settings.GetEnabledGameLengthRules()),
                    excludedData,
                    SessionState.Admin,
                    Settings.Current.HideArbsOnSameBookmaker,
                    Settings.Current.HideThreeOutcomes,
                    Settings.Current.HideArbsBetweenSharpBookmakers,
                    Settings.Current.HideLayArbs ? FilterLayEnum.HideLayOdds : (Settings.Current.HideNonLayArbs ? FilterLayEnum.HideUnLayOdds : FilterLayEnum.Disabled),
                    Settings.Current.ShowArbsWithinDays,
                    Settings.Current.ShowArbsWithinDaysValue,
                    Settings.Current.HideArbsStartingBefore,
                    Settings.Current.HideArbsStartingBeforeValue,
                    Settings.Current.HideOldArbs,
                    Settings.Current.HideOldArbsMinutes,
                    Settings.Current.ShowMiddles,
                    Settings.Current.ShowMixedRules,
                    Settings.Current.InterestingArb,
                    Settings.Current.InterestingArbMax,
                    Settings.Current.InterestingMiddle / 10m,
                    Settings.Current.BookmakerSettings,
                    Settings.Current.MinOddsOnRequired,
                    Instance.GetLocalTimeZone(),
                    Program.ApplicationCode,
                    SubscriptionUtil.IsDelayedMode(SessionState.SubscribedService) ? SessionState.DelaySeconds : 0);
            }
        }
        
    }
}
