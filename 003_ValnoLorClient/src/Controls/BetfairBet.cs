/*
 * Drives one exchange betting panel: a header with account name and balance, a caption column,
 * five price columns, a confirm-bets checkbox and a message line. Load fetches data once in the
 * background, then a UI timer repeatedly calls the controller's Refresh on a worker thread and
 * redraws on the UI thread, keeping the user's chosen price selected across refreshes. Selecting a
 * column pushes its bet to the hosting BettingForm and copies its odds, total stake and display
 * data to every panel in OtherPanels. Warnings and info messages show on a shared label line and
 * hide after a fixed delay.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Threading;
using DevExpress.XtraBars;
using BetLog;
using DevExpress.XtraEditors;
using ValnoLor.Client.Common;
using ValnoLor.Logging;
using ValnoLor.Bookmaker;
using ValnoLor.Client.Forms;
using ValnoLor.AutoSurf;
using ValnoLor.Common;
using ValnoLor.Client.Properties;
using ValnoLor.Client.Core;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.Client.Controls
{
    public partial class BetfairBet : UserControl, IDisposable
    {
        #region Delegates

        /// <summary>
        /// Signature used to marshal a BackColor change back onto the UI thread from the flashing
        /// thread.
        /// </summary>
        private delegate void UpdateTextboxDelegate(Control control, Color originalColor);

        #endregion

        #region Constants

        /// <summary>
        /// Timer interval in milliseconds, so a message stays visible for 9 seconds after the most
        /// recent Warning or Info call.
        /// </summary>
        private const int MessageHideDelay = 9000;

        #endregion

        #region Member Variables

        /// <summary>
        /// Counts refresh exceptions so only every tenth one reaches the user-facing log, while
        /// every one goes to Core.Log.
        /// </summary>
        int m_NumFailedRefresh = 0;
        /// <summary>
        /// Panels that mirror this one's selection; AddOtherPanel does not check for duplicates, so
        /// adding a panel twice makes every propagation run twice.
        /// </summary>
        private List<BetfairBet> m_OtherPanels = new List<BetfairBet>();
        private BetfairPanelController m_Controller;
        private System.Windows.Forms.Timer m_RefreshTimer;
        private System.Windows.Forms.Timer m_MessageTimer;
        /// <summary>
        /// The five price columns in left-to-right screen order; index i here always pairs with
        /// m_Controller.OddsData[i].
        /// </summary>
        private List<BetfairOdds> m_Odds = null;
        /// <summary>
        /// Set and cleared only on the UI thread, so a timer tick that arrives while a refresh is
        /// still running is skipped instead of queued.
        /// </summary>
        bool m_IsRefreshing = false;
        /// <summary>
        /// Once set by StopRefreshing, StartRefreshing becomes a no-op, so a late Load continuation
        /// cannot restart the timer.
        /// </summary>
        bool m_RefreshingStopped = false;

        #endregion

        #region Public Methods

        public BetfairBet(BetInfo betInfo)
        {
            BetInfo = betInfo;
            // BetInfo is assigned before the designer controls are built, so it is already
            // available to any handler raised during initialisation.
            InitializeComponent();

            ResetGUI();

            m_Odds = new List<BetfairOdds>() { betfairOdds1, betfairOdds2, betfairOdds3, betfairOdds4, betfairOdds5 };
            m_Odds.ForEach(o => o.BetfairBet = this);

            // Wire up events
            foreach (var odds in m_Odds)
            {
                // Clears the selection the designer gives the first column; this lets
                // BetfairBet_ParentChanged pass SetSelected's not-yet-selected check for it.
                odds.SelectedBet = false;
                EventHandler clickEvent = new EventHandler(betfairOdds_Clicked);
                odds.Click += clickEvent;
                odds.AddClickEvent(odds, clickEvent);
                // Columns report their messages through this panel, so they share its label line,
                // logging and hide timer.
                odds.Info = new Action<string>(Info);
                odds.Warning = new Action<string>(Warning);
            }
            BookmakerSetting betfairSettings;
            Settings.Current.BookmakerSettings.Get(Constants.BookmakerEnum.Betfair, out betfairSettings);
            m_Controller = new BetfairPanelController(betInfo, betfairSettings, Settings.Current.SaveLoginInfo)
            {
                Warning = Warning,
                Info = Info
            };
            chkConfirmBets.Checked = Settings.Current.ConfirmBetfairBets;
            m_Odds.ForEach(o => o.ConfirmBets = Settings.Current.ConfirmBetfairBets);
            m_MessageTimer = new System.Windows.Forms.Timer();
            m_MessageTimer.Interval = MessageHideDelay;
            m_MessageTimer.Tick += HideMessages;
            // Stopping refresh here as well as in Dispose() means a disposed control stops ticking
            // either way; only this handler disposes the message timer.
            Disposed += (s, e) =>
            {
                StopRefreshing();
                m_MessageTimer.Dispose();
            };
        }

        public BetInfo BetInfo { get; private set; }
        public List<BetfairBet> OtherPanels
        {
            get { return m_OtherPanels; }
        }

        private void ResetGUI()
        {
            lblInfo.Text = "";
            lblWarning.Text = "";
        }

        public void AdjustCurrencySettings(Action<string> setCurrencyAction)
        {
            // Uses the session token of the main form's exchange connection, so that connection
            // must be established first.
            m_Controller.AdjustCurrencySettings(MainForm.Instance.Betfair.SessionToken, setCurrencyAction);
        }

        #region Load & Dispose

        /// <summary>
        /// Must be called on the UI thread: FromCurrentSynchronizationContext captures that
        /// thread's context so the continuation can touch controls.
        /// </summary>
        public void Load()
        {
            var source = new CancellationTokenSource();
            CancellationToken token = source.Token;

            // The continuation uses TaskContinuationOptions.None, so UpdateForm and
            // StartRefreshing run even when the controller's Load throws.
            Task.Factory.StartNew(() => m_Controller.Load(MainForm.Instance.Betfair.SessionToken), token).ContinueWith(ant =>
            {
                UpdateForm();
                StartRefreshing();
            }, token, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Only stops refreshing; it does not release the control's resources, which remain handled
        /// by the Dispose(bool) override.
        /// </summary>
        public void Dispose()
        {
            StopRefreshing();
        }

        #endregion

        #endregion

        #region Button Events

        private void chkConfirmBets_CheckedChanged(object sender, EventArgs e)
        {
            // Persists the choice into the current settings so new panels start with the same
            // confirm-bets state.
            Settings.Current.ConfirmBetfairBets = chkConfirmBets.Checked;
            foreach (var odds in m_Odds)
            {
                odds.ConfirmBets = chkConfirmBets.Checked;
            }
        }

        #endregion

        #region Private Methods

        #region Refreshing

        private void StartRefreshing()
        {
            if (m_RefreshingStopped)
                return;
            // Each call creates a fresh timer whose interval, in milliseconds, is read from
            // settings at that moment.
            m_RefreshTimer = new System.Windows.Forms.Timer();
            m_RefreshTimer.Interval = Settings.Current.BetfairPanelRefreshInterval;
            m_RefreshTimer.Tick += refreshTimer_Tick;
            m_RefreshTimer.Start();
        }

        private void StopRefreshing()
        {
            m_RefreshingStopped = true;
            if (m_RefreshTimer != null)
                m_RefreshTimer.Stop();
        }

        /// <summary>
        /// Snapshot of the selection taken before a refresh, carried through the worker task to the
        /// UI continuation so SelectOdds can compare before and after.
        /// </summary>
        private class RefreshTaskResult
        {
            public RefreshTaskResult()
            {
                // decimal.MinValue stands for "nothing selected"; no column's odds are expected to
                // equal it, so no column matches that snapshot.
                OldSelectedOddsValue = decimal.MinValue;
                OldSelectedAvailable = decimal.MinValue;
                OldBestDisplayOdds = null;
            }
            public BetfairOdds OldSelectedOdds
            { 
                get { return m_OldSelectedOdds; }
                // Copies odds and available at assignment time; because they are decimals, later
                // refreshes of LastData do not alter the snapshot.
                set
                {
                    m_OldSelectedOdds = value;
                    if (m_OldSelectedOdds != null)
                    {
                        OldSelectedOddsValue = m_OldSelectedOdds.LastData.Odds;
                        OldSelectedAvailable = m_OldSelectedOdds.LastData.Available;
                    }
                }
            }
            public decimal OldSelectedOddsValue { get; set; }
            public decimal OldSelectedAvailable { get; set; }
            public string OldBestDisplayOdds { get; set; }
            public bool Success { get; set; }
            private BetfairOdds m_OldSelectedOdds = null;
        }

        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            Console.WriteLine("Refresh ticked");
            // The snapshot is built on the UI thread before the worker runs, so it reflects what
            // the user saw.
            var result = new RefreshTaskResult() { OldSelectedOdds = m_Odds.FirstOrDefault(o => o.SelectedBet) };
            if (m_Controller.OddsData.Count > 0)
            {
                // Column 0 always holds the first record, so its display odds serve as the "best
                // odds" reference for the change warning.
                result.OldBestDisplayOdds = m_Odds[0].LastData.DisplayOdds;
            }

            var source = new CancellationTokenSource();
            CancellationToken token = source.Token;

            if (m_IsRefreshing)
                return;
            m_IsRefreshing = true;

            Task.Factory.StartNew(args =>
            {
                Console.WriteLine("Running refresh task");
                var o = (RefreshTaskResult)args;
                try
                {
                    o.Success = m_Controller.Refresh(MainForm.Instance.Betfair.SessionToken);
                }
                catch(Exception ex)
                {
                    // Post-increment means the counter values 0, 10, 20 pass, so the 1st, 11th and
                    // 21st failures produce a user-visible warning.
                    if(m_NumFailedRefresh++ % 10 == 0)
                    {
                        Log("Failed to refresh Betfair panel.", LogLevel.Warning);
                    }
                    Core.Log.Print("Failed to refresh Betfair panel. Exception: " + ex, LogLevel.Error);
                    o.Success = false;
                }
                return o;
            }, result, token)
                .ContinueWith(ant =>
            {
                if (ant.IsFaulted)
                {
                    Exception ex = ant.Exception;
                    // Unwraps nested AggregateException wrappers so the log shows the innermost
                    // exception.
                    while (ex is AggregateException && ex.InnerException != null)
                        ex = ex.InnerException;
                    Core.Log.Print("Failed to refresh Betfair panel. Exception: " + ex, LogLevel.Error);
                }
                
                Console.WriteLine("Running continuation task");
                RefreshTaskResult o = ant.Result;
                if (o.Success)
                {
                    try
                    {
                        UpdateForm();
                        // UpdateForm must run first: SelectOdds reads the LastData that UpdateForm
                        // has just loaded into the columns.
                        SelectOdds(o);
                    }
                    catch (Exception ex)
                    {
                        Core.Log.Print("Failed to update Betfair panel form. Exception: " + ex, LogLevel.Error);
                    }
                }
                // Cleared only after the redraw, so the next tick cannot start a refresh while
                // this one's results are still being applied.
                m_IsRefreshing = false;
            }, token, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Restores the selection after a refresh. Example: the user selected 2.5 in column 2; if
        /// prices shift so 2.5 is now in column 3, column 3 is selected. If 2.5 is no longer
        /// offered, column 1 is selected. If it stays in column 2 but its available amount changed,
        /// only the displayed available is updated.
        /// </summary>
        private void SelectOdds(RefreshTaskResult result)
        {
            if (m_Controller.OddsData.Count > 0)
            {
                // Normal case
                var displayOdds = m_Odds[0].LastData.DisplayOdds;
                // No warning when the old value was null, so the first refresh that brings prices
                // does not report a change.
                if (!displayOdds.Equals(result.OldBestDisplayOdds))
                {
                    if(result.OldBestDisplayOdds != null)
                    {
                        Warning(string.Format("Best odds changed from {0} to {1}", result.OldBestDisplayOdds, displayOdds));
                    }   
                }
            }
            else if(result.OldBestDisplayOdds != null)
            {
                // All odds disappeared
                Warning(string.Format("Odds {0} disappeared.", result.OldBestDisplayOdds));
            }

            // Only columns with a record are searched (Take), so hidden columns holding stale
            // LastData cannot match.
            BetfairOdds correspondingOdds = m_Odds.Take(m_Controller.OddsData.Count).FirstOrDefault(o => o.LastData != null && o.LastData.Odds == result.OldSelectedOddsValue);
            if (!ReferenceEquals(result.OldSelectedOdds, correspondingOdds) && correspondingOdds != null)
            {
                // New corresponding odds found
                SetSelected(correspondingOdds);
            }
            else if (correspondingOdds == null && result.OldSelectedOdds != null)
            {
                // Selected odds couldn't be found
                result.OldSelectedOdds.SelectedBet = false;
                // Sets the flags directly instead of calling SetSelected, so other panels and the
                // BettingForm are not updated in this fallback case.
                m_Odds[0].SelectedBet = true;
            }
            else if (result.OldSelectedOdds != null && ReferenceEquals(result.OldSelectedOdds, correspondingOdds) && result.OldSelectedOdds.LastData.Available != result.OldSelectedAvailable)
            {
                // Update available for selected odds

                SetDisplayAvailable(result.OldSelectedOdds.LastData.DisplayAvailable);
            }
        }

        /// <summary>
        /// Called after every refresh and by other panels; it reloads all columns from OddsData, so
        /// it overwrites any edits made only to a column's display data.
        /// </summary>
        public void UpdateForm()
        {
            lblUsername.Text = string.Format("Logged in as {0}", m_Controller.Name);
            lblBalance.Text = string.Format("Balance: {0}", m_Controller.Balance);

            lblParticipantMarketNames.Text = m_Controller.MatchAndMarket;
            lblRunnerName.Text = m_Controller.RunnerName;

            // Columns without a record are hidden. With 3 records, columns 4 and 5 are hidden;
            // records beyond the fifth are not shown.
            for (int i = 0; i < m_Odds.Count; i++)
            {
                if (i < m_Controller.OddsData.Count)
                {
                    m_Odds[i].Show();
                    m_Odds[i].UpdateData(m_Controller.OddsData[i]);
                    m_Odds[i].SetDisplayData(m_Controller.OddsData[i]);
                    m_Odds[i].DisplayData();
                }
                else
                {
                    m_Odds[i].Hide();
                }
            }

            if (m_Controller.OddsData.Count > 0)
            {
                // The first record's Back flag decides lay mode for the whole panel: Back true
                // means back captions. With no records, the previous mode stays.
                SetLay(!m_Controller.OddsData[0].Back);
            }
        }
        
        private void SetLay(bool lay)
        {
            betfairOddsCaptions1.SetLay(lay);
            m_Odds.ForEach(o => o.LayBet = lay);
        }
        #endregion

        #region Betting Region

        private void betfairOdds_Clicked(object sender, EventArgs e)
        {
            if (!(sender is Control)) return;

            Control ctl = sender as Control;
            // Clicks may come from a child control inside a column, so the loop walks up the
            // Parent chain to the owning BetfairOdds and gives up if the chain ends first.
            while (!(ctl is BetfairOdds))
            {
                if (ctl == null || ctl.Parent == null) return;
                ctl = ctl.Parent;
            }
            
            SetSelected(ctl as BetfairOdds);
        }

        /// <summary>
        /// Re-selecting the already selected column does nothing. Requires a BettingForm parent and
        /// that the column's index is within OddsData, and SetDisplayAvailable must have been
        /// assigned.
        /// </summary>
        private void SetSelected(BetfairOdds odds)
        {
            if (!odds.SelectedBet)
            {
                ClearMessages();

                odds.SelectedBet = true;
                odds.ResetDisplayData();

                m_Odds.Where(o => o != odds).ToList().ForEach(o =>
                {
                    o.SelectedBet = false;
                    o.ResetDisplayData();
                });
                odds.CheckStakeAvailability();

                // Clears max stakes here and in every linked panel, and each of those calls
                // redraws its panel.
                RemoveAllMaxStakes();

                m_OtherPanels.ForEach(p => p.RemoveAllMaxStakes());
                
                int index = m_Odds.IndexOf(odds);

                ((BettingForm)ParentForm).Bet = m_Controller.OddsData[index].Bet;
                ((BettingForm)ParentForm).DisplayBet();
                SetDisplayAvailable(m_Controller.OddsData[index].DisplayAvailable);

                m_OtherPanels.ForEach(p => p.SetAllOdds(odds.LastData.Odds, m_Controller.BetInfo.Nr));
                m_OtherPanels.ForEach(p => p.SetSelectedTotalStake(odds.LastData.Bet.DisplayTotalStake));

                m_OtherPanels.ForEach(p => p.SetSelectedDisplayData(odds.LastData));
                UpdateForm();
                m_OtherPanels.ForEach(p => p.UpdateForm());
            }
        }

        /// <summary>
        /// Called by a linked panel: the selected column shows the other panel's record, and
        /// unselected columns revert to their own data.
        /// </summary>
        private void SetSelectedDisplayData(BetfairPanelController.OddsDataRecord data)
        {
            m_Odds.Where(o => o.SelectedBet).ToList().ForEach(o => o.SetDisplayData(data));
            m_Odds.Where(o => !o.SelectedBet).ToList().ForEach(o => o.ResetDisplayData());
        }

        private void RemoveAllMaxStakes()
        {
            m_Controller.RemoveAllMaxStakes();
            UpdateForm();
        }

        #endregion

        #region Other XChange Panels

        public BetfairPanelController Controller
        {
            get
            {
                return m_Controller;
            }
        }

        public void AddOtherPanel(BetfairBet panel)
        {
            m_OtherPanels.Add(panel);
        }

        /// <summary>
        /// Unlike the stake setters, this does not redraw; SetSelected calls UpdateForm on every
        /// linked panel afterwards.
        /// </summary>
        public void SetAllOdds(decimal odds, int nr)
        {
            m_Controller.SetAllOdds(odds, nr);
        }

        /// <summary>
        /// After changing stakes in the controller, the stake availability of the selected column
        /// is checked again before the redraw. The three methods that follow work the same way.
        /// </summary>
        public void SetAllStakes(decimal stake, int nr)
        {
            m_Controller.SetAllStakes(stake, nr);
            m_Odds.Where(o => o.SelectedBet).ToList().ForEach(o => o.CheckStakeAvailability());
            UpdateForm();
        }

        public void SpinAllStakes(bool increase, int nr)
        {
            m_Controller.SpinAllStakes(increase, nr);
            m_Odds.Where(o => o.SelectedBet).ToList().ForEach(o => o.CheckStakeAvailability());
            UpdateForm();
        }

        public void SetAllLiabilities(decimal liability, int nr)
        {
            m_Controller.SetAllLiabilities(liability, nr);
            m_Odds.Where(o => o.SelectedBet).ToList().ForEach(o => o.CheckStakeAvailability());
            UpdateForm();
        }

        public void SpinAllLiabilities(bool increase, int nr)
        {
            m_Controller.SpinAllLiabilities(increase, nr);
            m_Odds.Where(o => o.SelectedBet).ToList().ForEach(o => o.CheckStakeAvailability());
            UpdateForm();
        }

        #endregion

        #region Messages

        private void ClearMessages()
        {
            lblInfo.Text = "";
            lblWarning.Text = "";
        }
        /// <summary>
        /// Callback assigned by the host that shows the available amount; SetSelected and
        /// SelectOdds invoke it without a null check.
        /// </summary>
        public Action<string> SetDisplayAvailable { get; set; }

        #endregion
        #region Others

        /// <summary>
        /// Runs on every parent change; it binds each column's DisplayArb to the hosting
        /// BettingForm and selects column 1, but only when that column already has data.
        /// </summary>
        private void BetfairBet_ParentChanged(object sender, EventArgs e)
        {
            m_Odds.ForEach(o => o.DisplayArb = ((BettingForm)ParentForm).DisplayBet);
            if (m_Odds.Count > 0 && m_Odds[0].LastData != null)
            {
                SetSelected(m_Odds[0]);
                m_Odds[0].CheckStakeAvailability();
            }
        }
        #region BetfairPanelController.Message delegates

        /// <summary>
        /// Shows only the warning label, logs the message, and restarts the hide timer so the
        /// newest message gets the full delay.
        /// </summary>
        private void Warning(string msg)
        {
            lblInfo.Visible = false;
            lblWarning.Visible = true;
            lblWarning.Text = msg;
            Log(msg, LogLevel.Warning);
            lblWarning.Highlight();
            // Stop then Start resets the countdown; Start alone on a running timer would not.
            m_MessageTimer.Stop();
            m_MessageTimer.Start();
        }

        private void Info(string msg)
        {
            lblInfo.Visible = true;
            lblInfo.Text = msg;
            Log(msg, LogLevel.Info);
            lblWarning.Visible = false;
            lblInfo.Highlight(Color.LightGray);
            m_MessageTimer.Stop();
            m_MessageTimer.Start();
        }

        private void HideMessages(object source, EventArgs e)
        {
            lblInfo.Visible = false;
            lblWarning.Visible = false;
            // Stopping here makes the timer fire once per message instead of repeatedly.
            m_MessageTimer.Stop();
        }

        private void Log(string msg, LogLevel level)
        {
            // Tags the log entry with this bet's number so messages from several panels can be
            // told apart.
            int nr = m_Controller.BetInfo.Nr;
            AutoSurfBookmaker.Log(nr, msg, level);
        }

        #endregion

        #endregion
        
        #region Controls

        #region Test Buttons

        /// <summary>
        /// The four test buttons are created hidden in the designer; each one calls the message or
        /// highlight routines directly.
        /// </summary>
        private void btnTest1_Click(object sender, EventArgs e)
        {
            Warning("Test warning!");
        }

        private void btnTest2_Click(object sender, EventArgs e)
        {
            Info("Test information!");
        }

        private void btnTest3_Click(object sender, EventArgs e)
        {
            betfairOdds1.Highlight();
            betfairOdds2.Highlight();
            betfairOdds3.Highlight();
        }

        private void btnTest4_Click(object sender, EventArgs e)
        {
            betfairOdds2.Highlight(Color.OrangeRed);
            Warning("Selected odds disappeared");
        }
        #endregion

        #region Flashing

        /// <summary>
        /// Each call starts a new thread, so the caller does not wait for the flashing to finish.
        /// </summary>
        public void Flash(Control control, int interval, Color color, int flashes)
        {
            new Thread(() => FlashInternal(control, interval, color, flashes)).Start();
        }

        public void UpdateTextbox(Control textBox, Color color)
        {
            if (textBox.InvokeRequired)
            {
                // Invoke blocks the flashing thread until the UI thread has applied the colour,
                // which keeps the sleeps in step with what is painted.
                this.Invoke(new UpdateTextboxDelegate(UpdateTextbox), textBox, color);
            }
            else
            {
                textBox.BackColor = color;
            }
        }

        private void FlashInternal(Control control, int interval, Color flashColor, int flashes)
        {
            Color originalColor = control.BackColor;
            for (int i = 0; i < flashes; i++)
            {
                UpdateTextbox(control, flashColor);
                // Each flash takes one interval, half in the flash colour and half in the
                // original. With interval 500 and 3 flashes, that is 250 ms each, 1500 ms in all.
                Thread.Sleep((int)(interval / 2));
                UpdateTextbox(control, originalColor);
                Thread.Sleep((int)(interval / 2));
            }
        }

        #endregion

        /// <summary>
        /// Writes only to the selected column's LastData and does not redraw; the caller must call
        /// UpdateForm to show the change.
        /// </summary>
        public void SetSelectedStake(decimal stake)
        {
            m_Odds.Where(o => o.SelectedBet).ToList().ForEach(o => o.LastData.SetStake(stake));
        }

        public void SetSelectedLiability(decimal liability)
        {
            m_Odds.Where(o => o.SelectedBet).ToList().ForEach(o => o.LastData.SetLiability(liability));
        }

        /// <summary>
        /// Internal because it is reached from SetSelected on a linked panel, which sends the total
        /// stake of its own selected bet.
        /// </summary>
        internal void SetSelectedTotalStake(decimal totalStake)
        {
            m_Odds.Where(o => o.SelectedBet).ToList().ForEach(o => o.LastData.SetTotalStake(totalStake));
        }
        #endregion
        #endregion
    }
}
