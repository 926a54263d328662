/*
 * Runs the form's login and arb-polling cycle. Start and Pause toggle timer1, and the state of
 * timer1 is what Paused reports. BeginLogin and BeginGetArbs run Login and GetArbs on thread-pool
 * threads through delegate BeginInvoke, and EndLogin and EndGetArbs pick up the results. GetArbs
 * asks the feed service for changes since LastServerUpdate, applies them through
 * ClientFeedArbDataAdapter and stores the merged set in CurrentFeedArbData under
 * currentArbDataLock. EndGetArbs then refreshes or strips Betfair prices, builds filtered data
 * under filteredArbDataLock and hands the view to GetArbsUpdateUI, which marshals to the UI
 * thread. The gettingArbs flag and the gettingArbsStart timestamp are set in GetArbs and cleared
 * in EndGetArbs, and they stop fetches from overlapping unless one has been busy for over two
 * minutes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ValnoLor.Client.Core;
using ValnoLor.Client.Properties;
using ValnoLor.Client.Service;
using ValnoLor.Client.Forms;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using BetLog;
using ValnoLor.Calculate.Common;
using ValnoLor.Client.Common;
using ValnoLor.Logging;
using ValnoLor.Encryption;
using ValnoLor.LightWeightModel;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using IBetEntityLight = ValnoLor.LightWeightModel.LightWeightEntityClasses.IBetEntityLight;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.Client.Forms
{
    public sealed partial class MainForm : XtraForm
    {
        /// <summary>
        /// Asks whether the stored credentials should be cleared after a wrong password, with No as
        /// the default button. Yes clears them and returns true so the caller can continue. No
        /// shows a shutdown notice, calls Application.Exit, closes the form and returns false.
        /// </summary>
        private bool AskToClearPassword()
        {
            DialogResult result = XtraMessageBox.Show(this, strings.MainForm_Correct_password_was_not_provided, strings.MainForm_Forgotten_password_, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes)
            {
                ClearPasswords();
                return true;
            }
            else
            {
                XtraMessageBox.Show(strings.ValnoLor + " " + strings.MainForm_will_now_be_shut_down);
                Application.Exit();
                Close();
                return false;
            }
        }

        /// <summary>
        /// Blanks the bookmaker login info, the master password and the session master password in
        /// Settings.Current. Login sends SessionMasterPW, so the next login goes out with an empty
        /// value.
        /// </summary>
        private void ClearPasswords()
        {
            Settings.Current.BookmakerLoginInfo = String.Empty;
            Settings.Current.MasterPassword = String.Empty;            
            Settings.Current.SessionMasterPW = String.Empty;
        }

        private void btnStart_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Start();
        }

        private void btnPause_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Pause();
        }

        /// <summary>
        /// Derived from timer1 instead of a separate field, so anything that disables timer1 also
        /// reads as paused.
        /// </summary>
        public bool Paused
        {
            get { return !timer1.Enabled; }
        }

        /// <summary>
        /// The debug log switch: debug messages reach the log while it is on.
        /// </summary>
        public bool DebugLogs { get { return Log.DebugLevel; } set { Log.DebugLevel = value; } }

        /// <summary>
        /// Resumes polling by enabling timer1. When called off the UI thread it reposts itself with
        /// BeginInvoke and returns, so control and timer changes happen only on the UI thread.
        /// </summary>
        private void Start()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new VoidDelegate(Start));
                return;
            }
            
            // A disabled Start button means the loop was paused earlier, so the status reads
            // Resumed. While the button is still enabled, no status is printed.
            if (btnStart.Enabled == false)
            {
                PrintStatus(strings.MainForm_Resumed);
            }

            timer1.Enabled = true;
            btnStart.Enabled = false;
            btnPause.Enabled = true;            
            // Start stays hidden while the loop runs, and Pause makes it visible again.
            btnStart.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
        }

        /// <summary>
        /// Marshals to the UI thread the same way Start does. Disabling timer1 stops further ticks,
        /// but a fetch that is already running still finishes. EndGetArbs then sees the disabled
        /// timer and skips the UI update unless DebugMode is on.
        /// </summary>
        private void Pause()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new VoidDelegate(Pause));
                return;
            }

            PrintStatus(strings.MainForm_Paused);
            timer1.Enabled = false;
            btnStart.Enabled = true;
            btnPause.Enabled = false;
            btnStart.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
        }

        /// <summary>
        /// Each assignment of SubscriptionNeeded resets subscriptionCheckTimer to zero, even if the
        /// mode was already SubscriptionNeeded. Other modes leave the counter alone.
        /// </summary>
        internal LoopMode ClientLoopMode
        {
            get { return clientLoopMode; }
            set
            {
                if (value == LoopMode.SubscriptionNeeded) subscriptionCheckTimer = 0;
                clientLoopMode = value;
            }
        }

        /// <summary>
        /// Prints a status that matches the loop mode, then runs Login on a pool thread. The
        /// delegate is passed as the async state so that EndLogin can call EndInvoke on it. The
        /// error local here is not what EndLogin reads; the real error text comes back through
        /// EndInvoke.
        /// </summary>
        private void BeginLogin(bool firstLogin)
        {
            if (FormHelper.FormIsNullOrDisposed(this)) return; 
            if (ClientLoopMode == LoopMode.Login) PrintStatus(strings.MainForm_Logging_in);
            else PrintStatus(strings.MainForm_Checking_subscription);

            LoginDelegate del = Login;
            string error = String.Empty;
            IAsyncResult ar = del.BeginInvoke(firstLogin, out error, EndLogin, del);
        }

        /// <summary>
        /// Starts GetArbs asynchronously with EndGetArbs as the callback. It then calls
        /// betfair.LoginBetfairCheck on the calling thread without waiting for the fetch.
        /// </summary>
        public void BeginGetArbs()
        {
            if (FormHelper.FormIsNullOrDisposed(this)) return;
            GetArbsDelegate del = GetArbs;
            IAsyncResult ar = del.BeginInvoke(EndGetArbs, del);
            betfair.LoginBetfairCheck();
        }

        /// <summary>
        /// The setter refreshes the subscriber GUI at once. GetArbs and Login assign this property
        /// from worker threads, so UpdateSubscriberGUI also runs there.
        /// </summary>
        internal SessionState SessionState
        {
            get { return sessionState; }
            set { sessionState = value; UpdateSubscriberGUI(); }
        }

        /// <summary>
        /// Drives the admin arb-marking menu, the buy button and the banner from the current
        /// session. Free mode shows the banner and asks for the buy button; any other service hides
        /// the banner and passes false for the button.
        /// </summary>
        private void UpdateSubscriberGUI()
        {
            if (FormHelper.FormIsNullOrDisposed(this)) return; 
            m_ArbForm.SetArbMarkingMenu(SessionState.Admin);
            ShowBuyFullVersionButton(SubscriptionUtil.IsFreeMode(SessionState.SubscribedService));
            if (SubscriptionUtil.IsFreeMode(sessionState.SubscribedService)) m_ArbForm.ShowBanner();
            else m_ArbForm.HideBanner();
            SetSubscriptionSpecificGUI();
        }

        /// <summary>
        /// Delayed-mode subscriptions disable the Betfair button and clear the Betfair
        /// startup-login setting.
        /// </summary>
        private void SetSubscriptionSpecificGUI()
        {
            bool betfairDelay = SubscriptionUtil.IsDelayedMode(SessionState.SubscribedService);            
            btnBetfair.Enabled = !betfairDelay;            
            // Om subscriberns abbo inte tillåter att betfair delayas så ska startkopplingen till betfair autostart inte finnas, 
            // eller vara kvar om della är ifyllt           
            if (betfairDelay) Settings.Current.BetfairLoginAtStartup = false;

            Dictionary<Constants.BookmakerEnum, decimal> bookmakerDelays = new Dictionary<Constants.BookmakerEnum, decimal>();
            if (Settings.Current.BookmakerSettings != null) bookmakerDelays = Settings.Current.BookmakerSettings.GetRequiredAll();
            // The dropdown is told that delays differ only when GetRequiredAll returns two or more
            // entries. Without bookmaker settings, the empty dictionary gives a count of 0, so it
            // gets false.
            bool differentBookmakerDelays = (bookmakerDelays.Count >= 2);
            FillRequiredBookmakersDropdown(differentBookmakerDelays);
        }

        /// <summary>
        /// Marshals to the UI thread. It then hides the button for white-label application codes or
        /// when Program.IsMB is set, whatever the caller passed.
        /// </summary>
        public void ShowBuyFullVersionButton(bool visible)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ValnoLor.Common.Delegates.BoolDelegate(ShowBuyFullVersionButton), new object[] { visible, });
                return;
            }
            if (Constants.ApplicationCode.IsWhiteLabel(Program.ApplicationCode) || Program.IsMB)
            {
                visible = false;
            }
            if (visible) btnBuyFullVersion.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            else btnBuyFullVersion.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
        }

        /// <summary>
        /// Returns an empty string, not null, before any session exists.
        /// </summary>
        internal string SessionEmail
        {
            get { if (sessionState != null) return sessionState.Email; else return ""; }
        }

        /// <summary>
        /// Runs on a worker thread. It sets the thread's cultures from the language setting and
        /// logs in with SessionInfo and the session master password. On Ok status it loads currency
        /// rates, preferred bookmakers and the polling interval and returns true. Most other
        /// statuses go to Instance.LoginFailed. Error text is gathered in newError inside the
        /// lambda and copied to the out parameter after Use returns, because C# does not allow out
        /// parameters inside lambdas.
        /// </summary>
        public bool Login(bool firstLogin, out string error)
        {
            error = String.Empty;
            string newError = String.Empty;
            ValnoLor.Common.Localization.SetCurrentCultures(Settings.Current.Language);
            bool success = false;
            RebelService<IFeedService>.Use(rebelService =>
            {
                try
                {
                    try
                    {
                        // The assignment goes through the property, so the subscriber GUI is
                        // updated before the status is checked.
                        SessionState = RebelService.Login(SessionInfo, Settings.Current.SessionMasterPW);

                        if (SessionState.Status == StatusEnum.Ok)
                        {
                            CurrencyHandler.UpdateCurrencyRates(SessionState.CurrencyRates);
                            PreferredBookmakers = SessionState.PreferredBookmakerNames;
                            SetPollingInterval(SessionState.PollingInterval);
                            success = true;
                        }
                        else
                        {
                            if (SessionState.Status == StatusEnum.UpdateDetails)
                            {
                                throw new NotImplementedException("ShowUpdateDetails");
                            }
                            else Instance.LoginFailed(this, SessionState, firstLogin);
                        }
                    }
                    catch (NullReferenceException)
                    {
                        // A null reference inside the login handling, for example a null
                        // SessionState, breaks into an attached debugger. The caller gets a
                        // generic support message instead of service text.
                        if (Debugger.IsAttached) Debugger.Break();
                        newError = strings.MainForm_Unknown_error_when_logging_in__please_contact_support;
                    }
                }
                catch (Exception e)
                {
                    // Any other exception is turned into readable text by
                    // ExceptionHandler.HandleWsException and prefixed with the login error label.
                    // success stays false.
                    newError = strings.Login_Login_error + ": " + ExceptionHandler.HandleWsException(e);
                }
            });
            error = newError;
            return success;
        }

        /// <summary>
        /// Returns true, meaning skip this tick, while the fetch, filter or Betfair-refresh flag is
        /// set. The exception is when gettingArbsStart is more than 120 seconds old: then a warning
        /// is logged and the fetch goes ahead. For example, a set flag with 30 s elapsed skips, and
        /// 150 s proceeds. When several flags are set, the later checks overwrite the message, so
        /// the Betfair refresh message wins.
        /// </summary>
        private bool SkipGetArbs()
        {
            if (gettingArbs || filteringArbs || refreshingBetfairArbs)
            {
                double seconds = (DateTime.Now - gettingArbsStart).TotalSeconds;
                if (seconds > 120)
                {
                    Log.Print(string.Format("It's been {0} sec since last GetArbs, but gettingArbs or filteringArbs is still true. Ignoring this and getting anyway!", (int)seconds), LogLevel.Warn);
                }
                else
                {
                    string message = "Already getting arbs, skipping this arb check";
                    if (filteringArbs) message = "Busy filtering arbs, skipping this arb check";
                    if (refreshingBetfairArbs) message = "Busy refreshing Betfair arbs, skipping this arb check";
                    PrintStatusDebug(message);
                    Log.Print(message, LogLevel.Info);
                    return true; // Skip
                }
            }
            return false;
        }

        /// <summary>
        /// Fetches arb changes from the feed service and merges them into CurrentFeedArbData. It
        /// returns Success, Skipped or Failed for EndGetArbs. Exceptions thrown here are not caught
        /// locally; they reach EndGetArbs through EndInvoke.
        /// </summary>
        private GetArbsResultEnum GetArbs()            
        {
            // In .NET Framework a thread's Name can be set only once, and pool threads are reused,
            // so the name is assigned only while it is still null.
            if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = "ValnoLor GetArbs Thread";
            ValnoLor.Common.Localization.SetCurrentCultures(Settings.Current.Language);
            if (SkipGetArbs()) return GetArbsResultEnum.Skipped;                        
            // gettingArbsStart stays at MinValue until it is set just below, so the loading
            // message appears on the first fetch.
            if (gettingArbsStart == DateTime.MinValue) PrintStatus(strings.MainForm_Loading_data__please_wait___);
            // Set here but cleared only in the finally block of EndGetArbs, so the flag covers
            // both the request and the UI processing that follows.
            gettingArbs = true;
            gettingArbsStart = DateTime.Now;
            GetArbsResultEnum result = GetArbsResultEnum.Failed;
            // Without a session whose status is Ok, nothing is requested; the skip is logged and
            // Failed is returned.
            if ((SessionState != null) && (SessionState.Status == StatusEnum.Ok))
            {
                // Prepare message
                GetMatchArbsParameters matchArbsParameters = new GetMatchArbsParameters();
                // The last server update time and the hashes of the matches the adapter holds go
                // with the request. SetupForFullFeedFetch resets both, with MinValue and a fresh
                // adapter, so the next request starts from nothing.
                matchArbsParameters.LastServerUpdate = LastServerUpdate;
                // Hashes

                matchArbsParameters.Hashes = ClientFeedArbDataAdapter.GetMatchHashes();

                // The form can be closed while this worker thread runs, so this is checked again
                // before the network call.
                if (FormHelper.FormIsNullOrDisposed(this)) return GetArbsResultEnum.Failed; 

                ArbTransportData arbTransportData = RebelService.GetArbsForMatches(SessionInfo, matchArbsParameters);

                // Kept for EndGetArbs, which uses a NoChange status to decide whether refreshing
                // and filtering can be skipped.
                lastArbDataStatus = arbTransportData.Status;
                // For token-expired and login-required replies, the local session and
                // LastServerUpdate stay as they are. Otherwise the offer fields are copied first
                // and then the whole state is replaced with the server's. That replacement runs
                // UpdateSubscriberGUI through the setter, and the call below runs it a second
                // time.
                if (arbTransportData.Status != DataStatus.TokenExpired && arbTransportData.Status != DataStatus.LoginRequired)
                {
                    SessionState.SubscriptionOffer = arbTransportData.SessionState.SubscriptionOffer;
                    SessionState.SubscriptionOfferHeadline = arbTransportData.SessionState.SubscriptionOfferHeadline;
                    SessionState.SubscriptionOfferButtonText = arbTransportData.SessionState.SubscriptionOfferButtonText;
                    LastServerUpdate = arbTransportData.LastServerUpdate;
                    SessionState = arbTransportData.SessionState;
                    UpdateSubscriberGUI();

                }
                // An Ok reply with zero added, modified and removed entries counts as an error.
                // The exception leaves GetArbs, comes back out of EndInvoke and is logged by the
                // catch in EndGetArbs.
                if (arbTransportData.Status == DataStatus.Ok)
                {
                    if ((arbTransportData.Added.Count + arbTransportData.Modified.Count + arbTransportData.Removed.Count) == 0)
                    {
                        throw new NullReferenceException("GetData returned no ArbDeltas");
                    }
                    try
                    {
                        // The data is rebuilt under currentArbDataLock because EndGetArbs reads
                        // CurrentFeedArbData under the same lock.
                        ClientFeedArbDataAdapter.ApplyChanges(arbTransportData);
                        lock (currentArbDataLock)
                        {

                            CurrentFeedArbData = ClientFeedArbDataAdapter.GetArbData();
                        }

                        if (DebugMode)
                        {
                            // Debug-only size figure: the byte lengths of the serialized deltas in
                            // added and modified entries plus the lengths of the removed entries.
                            // For example, 1200 + 300 + 40 prints 1,540. A total of zero prints no
                            // digits, because the format has no zero placeholder.
                            int messageBytes = arbTransportData.Added.SelectMany(ad => ad.serializedDeltas).Sum(bytes => bytes.Length);
                            messageBytes += arbTransportData.Modified.SelectMany(ad => ad.serializedDeltas).Sum(bytes => bytes.Length);
                            messageBytes += arbTransportData.Removed.Sum(s => s.Length);
                            PrintStatus(string.Format("Size of message: {0:###,###} bytes compressed", messageBytes));
                        }
                    }
                    catch (ValnoLor.LightWeightModel.Transport.ArbData.HashMismatchException)
                    {
                        // On a hash mismatch, the feed state is reset for a full fetch and the
                        // exception is rethrown, so this fetch ends without Success.
                        SetupForFullFeedFetch();
                        throw;
                    }

                    result = GetArbsResultEnum.Success;
                }
                else if (arbTransportData.Status == DataStatus.NoChange)
                {
                    // NoChange keeps the existing data and substitutes the empty set only when
                    // there is none, so EndGetArbs has a non-null set to work with.
                    if (SessionState.Admin) Instance.PrintStatus(strings.MainForm_No_arbs_have_changed);
                    // CurrentFeedArbData can be null if there has been a Filter change                    
                    if (CurrentFeedArbData == null) CurrentFeedArbData = LightWeightModel.Transport.ArbData.Empty;
                    result = GetArbsResultEnum.Success;
                }
                else if (arbTransportData.Status == DataStatus.NoData)
                {
                    // CurrentFeedArbData can be null if there has been a Filter change
                    CurrentFeedArbData = LightWeightModel.Transport.ArbData.Empty;
                    // Unlike NoChange, NoData replaces any existing set with the empty one.
                    result = GetArbsResultEnum.Success;
                }
                else
                {
                    // Any other status is a failure and the result stays Failed. Except for
                    // LoginRequired, the feed state is reset for a full fetch before
                    // Instance.GetArbsFailed handles the status.
                    if (arbTransportData.Status != DataStatus.LoginRequired) SetupForFullFeedFetch();
                    Instance.GetArbsFailed(this, arbTransportData.Status);
                }
            }
            else
            {
                Log.Print(string.Format("Skipping GetArbs. SessionState {0}. Status {1}",
                    SessionState == null ? "null" : "not null",
                    SessionState != null ? SessionState.Status.ToString() : "null"));
            }            
            return result;
        }

        /// <summary>
        /// Resets the delta baseline: LastServerUpdate goes to MinValue, the arb set becomes empty
        /// and a new adapter replaces the old one, so the next request carries none of the old
        /// state.
        /// </summary>
        private void SetupForFullFeedFetch()
        {
            LastServerUpdate = DateTime.MinValue;
            CurrentFeedArbData = LightWeightModel.Transport.ArbData.Empty;
            ClientFeedArbDataAdapter = new ArbDataAdapter();
        }

        /// <summary>
        /// Returns an Olson time zone name. It uses the saved setting when that is not empty;
        /// otherwise it detects the zone and saves it. Detection that yields the default UTC zone,
        /// or that throws, falls back to TimeZoneHelper.CETName. Each of those two cases is
        /// reported at most once per form instance, through sentDateTimeMsg and
        /// sentDateTimeException.
        /// </summary>
        internal String GetLocalTimeZone()
        {            
            string timezone = Settings.Current.TimeZone;
            if (timezone == String.Empty)
            {
                try
                {
                    // TimeZone.CurrentTimeZone.StandardName kan bli all möjlig skit för folk med random locale i windows på sina datorer, i såna fall funkar OlsonTimeZone.CurentTimeZone
                    TZ4Net.OlsonTimeZone olsonTimeZone = TZ4Net.OlsonTimeZone.CurrentTimeZone;
                    // The default UTC zone is treated as failed detection. The first time, it is
                    // logged, sent to the server and shown to the user with the Windows standard
                    // name.
                    if (olsonTimeZone == TZ4Net.OlsonTimeZone.DefaultUtcTimeZone)
                    {
                        if (!sentDateTimeMsg)
                        {
                            string message = string.Format(strings.MainForm_Not_supported_windows_timezone, TimeZone.CurrentTimeZone.StandardName);
                            Log.Print(message, LogLevel.Warn);
                            RebelService.SendExceptions(SessionInfo, message);
                            sentDateTimeMsg = true;
                            ShowMessageBox(message, strings.MainForm_Not_supported_TimeZone_title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        timezone = TimeZoneHelper.CETName;
                    }
                    else
                    {
                        Log.Print("Timezone correctly indentified as " + olsonTimeZone.Name);
                        timezone = olsonTimeZone.Name;
                    }
                }
                catch (Exception newEx)
                {
                    try
                    {
                        if (!sentDateTimeException)
                        {
                            sentDateTimeException = true;
                            Log.Print(newEx.ToString(), LogLevel.Fatal);
                            ExceptionHandler.SendExceptions(Instance.SessionInfo, string.Format("Error when getting local timezone: {0}{1}{2}", TimeZone.CurrentTimeZone.StandardName, Environment.NewLine, newEx));
                        }
                    }
                    catch { }
                    timezone = TimeZoneHelper.CETName;
                }
                // The detected or fallback name is saved, so later calls skip detection.
                Settings.Current.TimeZone = timezone;
            }
            // This check runs on every call, whatever the source of the name. A name LookupName
            // cannot resolve is reported each time and replaced for this call only; the saved
            // setting is not changed.
            if (TZ4Net.OlsonTimeZone.LookupName(timezone) == null)
            {                
                ExceptionHandler.SendExceptions(SessionInfo, string.Format("OlsonTimeZone.LookupName failed for timezone: " + timezone));                
                timezone = TimeZoneHelper.CETName;
            }
            return timezone;
        }

        /// <summary>
        /// Callback on the worker thread once GetArbs finishes. EndInvoke returns GetArbs's result
        /// or rethrows its exception into the catch below. Skipped leaves gettingArbs set, because
        /// it belongs to the fetch still running. Every other outcome, including an exception or
        /// the shutdown exit, clears the flag in finally.
        /// </summary>
        private void EndGetArbs(IAsyncResult ar)
        {
            bool resetGettingArbs = true;
            try
            {
                // During process shutdown it returns before EndInvoke, and finally still clears
                // gettingArbs.
                if (Environment.HasShutdownStarted)
                {
                    Log.Print("EndGetArbs arborting, shutdown has been initiated", LogLevel.Info); 
                    return;
                }
                GetArbsDelegate del = (GetArbsDelegate)ar.AsyncState;
                GetArbsResultEnum result = del.EndInvoke(ar); 
                LastArbUpdate = DateTime.Now;
                // While paused the merged feed data is kept but nothing is refreshed or shown,
                // unless DebugMode is on.
                if (!timer1.Enabled && !DebugMode) return;
                
                switch (result)
                {
                    case GetArbsResultEnum.Success:
                        if (CurrentFeedArbData != null)
                        {
                            // A full refresh runs when the last status was not NoChange, when the
                            // Betfair login state changed, or when Betfair is logged in and
                            // BetfairGridRefreshInterval ms have passed since LastBetfairRefresh.
                            // For example, NoChange while logged out with no login change reuses
                            // ArbForm.Arbs. NoChange while logged in, with a 5000 ms interval and
                            // 6 s elapsed, refreshes.
                            if (!(lastArbDataStatus == DataStatus.NoChange && !Betfair.LoginStatusChanged) || (Betfair.LoggedIn && DateTime.Now - LastBetfairRefresh >= TimeSpan.FromMilliseconds(Settings.Current.BetfairGridRefreshInterval)))
                            {
                                Betfair.LoginStatusChanged = false;
                                // Created on first use with the bookmaker settings of that moment.
                                // Later calls reuse it even if the settings change.
                                if (betfairRefresher == null)
                                {
                                    betfairRefresher = new BetfairRefresher(Settings.Current.BookmakerSettings, Program.ApplicationCode);
                                }
                                List<IBetEntityLight> arbView;
                                // Read under currentArbDataLock so GetArbs cannot replace the feed
                                // set during the refresh. When logged in, Betfair prices are
                                // refreshed with the session token; otherwise Betfair entries are
                                // removed.
                                lock (currentArbDataLock)
                                {
                                    if (Betfair.LoggedIn)
                                    {
                                        StopWatch sw1 = StopWatch.StartNew();
                                        CurrentLocalArbData = betfairRefresher.Refresh(CurrentFeedArbData, Betfair.SessionToken, PrintStatus);
                                        sw1.Stop();
                                    }
                                    else
                                    {
                                        StopWatch sw = StopWatch.StartNew();
                                        CurrentLocalArbData = BetfairRemover.Remove(CurrentFeedArbData);
                                        sw.Stop();
                                    }
                                }
                                // A pending Betfair login request is consumed and posted to the UI
                                // thread with the form's BeginInvoke, so it runs after this
                                // callback, not inside it.
                                if (Betfair.PerformLogin)
                                {
                                    Betfair.PerformLogin = false;
                                    BeginInvoke(new ValnoLor.Common.Delegates.BoolDelegate(Betfair.Login), new object[] { true, });                                   
                                }
                                // Runs in order under filteredArbDataLock: wrap the local data,
                                // shift times to the local time zone, apply the odds operator
                                // (which also fills ArbMap), then FilterArbs with excludedData
                                // builds the list that is shown.
                                lock (filteredArbDataLock)
                                {                                    
                                    CurrentFilterArbData = new FilteringArbData(CurrentLocalArbData, Program.ApplicationCode);
                                    StopWatch sw2 = StopWatch.StartNew();
                                    CurrentFilterArbData.PerformTimezoneAdjustment(GetLocalTimeZone(), true);
                                    sw2.Stop();
                                    sw2.Restart();
                                    CurrentFilterArbData.ApplyOddsOperations(_oddsOperator, out ArbMap);
                                    sw2.Stop();
                                    arbView = FilterArbs(excludedData);
                                }
                                // Set whether or not Betfair is logged in, so the refresh interval
                                // restarts from here.
                                LastBetfairRefresh = DateTime.Now;
                                GetArbsUpdateUI(arbView);
                                m_ArbForm.ResetHiddenRows();
                            }
                            else
                            {
                                // No need to refresh Betfair nor filtering, still update UI based on what we already have
                                GetArbsUpdateUI(ArbForm.Arbs);
                            }
                           
                        }
                        break;
                    case GetArbsResultEnum.Skipped:
                        resetGettingArbs = false;
                        break;
                    case GetArbsResultEnum.Failed:
                        Log.Print("async.EndInvoke in EndGetArbs failed", LogLevel.Warn);
                        break;
                    default:
                        // An enum value not listed here ends in the catch below as a logged
                        // exception.
                        throw new ArgumentOutOfRangeException();
                }
            } 
            catch (Exception ex) 
            { 
                // The user sees the exception only in DebugMode, but it is always logged.
                if (DebugMode) Instance.PrintStatus(strings.Error + ": " + ex.Message);
                Log.Print(ex.ToString(), LogLevel.Fatal);
            }
            finally
            {
                // Elapsed time counts from gettingArbsStart, so it includes both the server
                // request and the processing in this callback.
                TimeSpan timeSpan = DateTime.Now - gettingArbsStart;
                string message = string.Format(strings.MainForm_Took__0__seconds, Math.Round(timeSpan.TotalSeconds, 1));
                Log.Print(message, LogLevel.Debug);
                if (resetGettingArbs) gettingArbs = false;
            }
        }

        /// <summary>
        /// Gets Login's result and error through EndInvoke and passes them to UpdateLoginStatus. An
        /// exception that escapes Login surfaces here and is logged, with a generic server-error
        /// status unless DebugMode is on.
        /// </summary>
        private void EndLogin(IAsyncResult ar)
        {
            try
            {
                LoginDelegate del = (LoginDelegate)ar.AsyncState;
                string error = string.Empty;
                bool loginSuccess = del.EndInvoke(out error, ar);
                UpdateLoginStatus(loginSuccess, error);
            }
            catch (Exception ex)
            {
                if (DebugMode) Instance.PrintStatusDebug(ex.Message);
                else Instance.PrintStatus(strings.ExceptionHandler_Error_when_communicating_with_server);
                Log.Print(ex.ToString(), LogLevel.Fatal);

            }
        }

        /// <summary>
        /// Returns early if the form is gone, then marshals to the UI thread. Success switches the
        /// loop to GetArbs and arms the timer for the next tick. Failure leaves the mode unchanged
        /// and either prints a retry notice in SubscriptionNeeded mode or logs the error.
        /// </summary>
        private void UpdateLoginStatus(bool success, string error)
        {
            if (FormHelper.FormIsNullOrDisposed(this)) return; 
            if (InvokeRequired)
            {
                BeginInvoke(new UpdateLoginStatusDelegate(UpdateLoginStatus), new object[] { success, error, });
                return;
            }
            if (success)
            {
                if (ClientLoopMode == LoopMode.Login) PrintStatus(strings.MainForm_Logged_in_successfully);
                else if (ClientLoopMode == LoopMode.SubscriptionNeeded) PrintStatus(strings.MainForm_Subscription_renewed_successfully);
                ClientLoopMode = LoopMode.GetArbs;
                SetupTimerToActivateNextTick();
                return;
            }
            if (ClientLoopMode == LoopMode.SubscriptionNeeded) PrintStatus(strings.MainForm_Subscription_activation_not_complete__Checking_again_in_a_short_while_);
            else
            {
                Log.Print(error, LogLevel.Warn);
            }
        }  
    
        /// <summary>
        /// Shows a freshly filtered arb list. It pauses the calculator, compares the list with the
        /// previous markers to find new and improved arbs, and pushes everything to m_ArbForm. It
        /// then updates the tray tooltip and the status line and fires alerts when anything
        /// changed.
        /// </summary>
        private void GetArbsUpdateUI(List<IBetEntityLight> arbView)
        {
            if (FormHelper.FormIsNullOrDisposed(this)) return; 
            if (InvokeRequired)
            {
                BeginInvoke(new EventTableParameterDelegate(GetArbsUpdateUI), new object[] { arbView, });
                return;
            }
            bool calcActive = ArbForm.arbInfo1.CalculatorActive;
            if (calcActive) ArbForm.arbInfo1.Calculator.DisableCalculation = true;
            if (arbView == null) return;
            int nrOfArbs = arbView.Count;
            Dictionary<string, ArbMarker> arbMarkers = GetArbList(arbView);
            Dictionary<string, ArbMarker> newArbs;
            int newArbCount = 0;
            int improvedArbCount = 0;
            Dictionary<string, ArbMarker> updatedArbs;

            // Fills the new and updated marker dictionaries and their counts. A positive new count
            // or any entry in the updated dictionary counts as a change.
            NewOrUpdatedArbs(arbMarkers, out newArbs, out newArbCount, out improvedArbCount, out updatedArbs);
            bool newOrUpdatedArbs = (newArbCount > 0) || (updatedArbs.Count > 0);
            // Update UI
            m_ArbForm.SetArbs(arbView, updatedArbs, newArbs, _oddsOperator);
            ArbForm.UpdateVisibleColumns(GetMaxMode());
            
            // Grouping in the grid follows the profile's ShowMiddles filter setting.
            if (!Settings.Current.UserSettings.CurrentProfile.FilterSettings.ShowMiddles) m_ArbForm.SetArbsGrouped(false);
            else m_ArbForm.SetArbsGrouped(true);
            UpdateMaxMode(false);

            string newOrUpdatedInfo = string.Empty;
            if (newOrUpdatedArbs)
            {
                // The summary joins the two parts with "and" when both apply.
                if (updatedArbs.Count > 0) newOrUpdatedInfo = string.Format(strings.MainForm__0__new, updatedArbs.Count);
                if (improvedArbCount > 0)
                {
                    if (newOrUpdatedInfo != string.Empty) newOrUpdatedInfo += string.Format(" " + strings.MainForm__and__0__improved, improvedArbCount);
                    else newOrUpdatedInfo += string.Format(strings.MainForm__0__improved, improvedArbCount);
                }
            }
            else
            {
                // Without changes, it reports how many arbs have disappeared since the last call;
                // for example, 12 before and 9 now gives 3.
                if (previousNrOfArbs > nrOfArbs) newOrUpdatedInfo = string.Format(strings.MainForm___0__arbs_disappeared_, previousNrOfArbs - nrOfArbs);
            }
            string notifyAlertText = string.Empty;
            // The tray tooltip shows the count, with singular or plural wording, and the ROI taken
            // from the first entry of the view.
            decimal highestArbRoi = HighestArbRoi(arbView);
            string tempTitle = string.Format("{0} {1}. " + strings.MainForm_Highest + " {2}%", nrOfArbs, (nrOfArbs > 1 ? strings.arbs : strings.arb), highestArbRoi.ToString(Constants.Format.ODDSFORMAT));
            string title = tempTitle;
            notifyIcon1.Text = title;

            // Alert balloon
            if (improvedArbCount > 0 || updatedArbs.Count > 0)
            {
                string highestNewOrImprovedArbId;
                string highestNewArbId = "";
                decimal highestNewOrImprovedArbRoi = HighestArbRoi(updatedArbs, newArbs, out highestNewOrImprovedArbId);
                // Two highest values are looked up over the new and updated dictionaries. The
                // second call adds "Middle" as the extra argument of the four-argument overload.
                decimal highestNewArbRoi = HighestArbRoi(updatedArbs, newArbs, out highestNewArbId, "Middle");

                // om skipalerts satt till sant och BettingForm syns, visa inga alerts
                if (!Settings.Current.UserSettings.CurrentProfile.AlertSettings.HideAlertWhenBetting || !BettingBrowserInForeground())
                {                    
                    string balloonText = GetBalloonText(updatedArbs, newArbs, nrOfArbs, newOrUpdatedInfo, out notifyAlertText);
                    Alert.FireAlerts(highestNewOrImprovedArbRoi, highestNewOrImprovedArbId, highestNewArbRoi, highestNewArbId, notifyAlertText, balloonText);
                }
            }
            else
            {
                // Hide NotifyIcon if another event doesn't overwrite
                HideNotifyIcon();
            }
            
            string moreDebugInfoString = string.Empty;
            if (DebugMode)
            {
                TimeSpan tsTemp = DateTime.Now - gettingArbsStart;
                moreDebugInfoString += (". " + string.Format(strings.MainForm_Took__0__seconds, Math.Round(tsTemp.TotalSeconds,1)));
            }

            // Stored so the next call can work out how many arbs disappeared.
            previousNrOfArbs = nrOfArbs;
            string logText = string.Format(strings.MainForm_Received_0_arbs, nrOfArbs);
            if (newOrUpdatedInfo != string.Empty) logText += ". " + newOrUpdatedInfo;
            logText += moreDebugInfoString;
            PrintStatus(logText);

            // CleanOldMarkers returns the marker set that is kept for the next comparison.
            oldArbs = CleanOldMarkers(oldArbs);

            // Focus goes back to the calculator, and calculation resumes, only if it was active
            // before and no betting browser window is in front.
            if (calcActive && !BettingBrowserInForeground())
            {
                ArbForm.arbInfo1.Calculator.FocusLastActiveControl();
                ArbForm.arbInfo1.Calculator.DisableCalculation = false;
            }
        }

        /// <summary>
        /// Matches by form type, while InForeground matches this form by its window title.
        /// </summary>
        private bool BettingBrowserInForeground()
        {
            return ValnoLor.Client.Core.Helper.FormInForeground(typeof(BettingForm));
        }

        internal bool InForeground()
        {
            return ValnoLor.Client.Core.Helper.FormInForeground(this.Text);
        }

        /// <summary>
        /// Collects every entry of the first dictionary plus the entries of the second marked
        /// Updated with Tick 0, sorted by ArbMarker's own ordering, and writes at most three lines.
        /// Each line has the ROI with one decimal and a percent sign padded to five characters, an
        /// optional MIDDLE tag, the participants, and " @ bookmaker" when Program.IsVB. For
        /// example, five arbs give three lines plus "and 2 more". title stays empty when there are
        /// no arbs.
        /// </summary>
        private string GetBalloonText(Dictionary<string, ArbMarker> newArbs, Dictionary<string, ArbMarker> updatedArbs, int nrOfArbs, string newOrUpdatedInfo, out string title)
        {
            List<ArbMarker> allArbs = new List<ArbMarker>();
            foreach (KeyValuePair<string, ArbMarker> kvp in newArbs)
                allArbs.Add(kvp.Value);

            foreach (KeyValuePair<string, ArbMarker> kvp in updatedArbs)
                if (kvp.Value.Marker == Constants.ArbMarkerEnum.Updated && kvp.Value.Tick == 0)
                    allArbs.Add(kvp.Value);

            allArbs.Sort();

            title = string.Empty;
            string balloonText = string.Empty;
            if (allArbs.Count > 0)
            {
                for (int i = 0; i < (allArbs.Count > 3 ? 3 : allArbs.Count); i++)
                {
                    if (i > 0) balloonText += Environment.NewLine;

                    string arb = allArbs[i].ROI.ToString(Constants.Format.ARBFORMAT_1DECIMAL) + "%";
                    string middle = "";
                    if (allArbs[i].BetType == "Middle") middle = " " + strings.MainForm__MIDDLE_ + " ";
                    string bookmaker = Program.IsVB ? " @ " + allArbs[i].Bookmaker : string.Empty;

                    string participant1 = allArbs[i].Participant1;
                    string participant2 = allArbs[i].Participant2;
                    // The horse-racing rest-of-field placeholder is dropped as a second
                    // participant, which also drops the " - " separator.
                    if (allArbs[i].Participant2 != "HORSERACING_REST_OF_STARTFIELD")
                        participant2 = allArbs[i].Participant2;
                    else
                        participant2 = String.Empty;

                    string separator = String.IsNullOrEmpty(participant2) ? "" : " - ";

                    balloonText += string.Format("{0,-5} {1}{2}{3}{4}{5}", arb, middle, participant1, separator, participant2, bookmaker);

                    if (i == 0)
                    {
                        // Set only on the first line, so the title appears only when at least one
                        // arb is listed.
                        title = string.Format("{0} " + strings.arbs, newOrUpdatedInfo);
                    }
                }
                if (allArbs.Count > 3)
                {
                    balloonText += string.Format("{0}" + strings.@and + " {1} " + strings.more, Environment.NewLine, allArbs.Count - 3);
                }
            }
            return balloonText;
        }

        /// <summary>
        /// Takes the ROI or retention rate of the first bet only, through
        /// Alert.GetRoiOrRetentionRate, and returns zero for an empty list.
        /// </summary>
        private decimal HighestArbRoi(List<IBetEntityLight> bets)
        {
            decimal highestArbRoi = new decimal();            
            if (bets.Count > 0) highestArbRoi = Alert.GetRoiOrRetentionRate(bets[0]);
            return highestArbRoi;
        }

        /// <summary>
        /// Forwards to the four-argument overload with an empty string as the last argument.
        /// </summary>
        private decimal HighestArbRoi(Dictionary<string, ArbMarker> newArbs, Dictionary<string, ArbMarker> updatedArbs, out string highestNewOrImprovedArbId)
        {            
            return HighestArbRoi(newArbs, updatedArbs, out highestNewOrImprovedArbId, string.Empty);
        }

    }
}
