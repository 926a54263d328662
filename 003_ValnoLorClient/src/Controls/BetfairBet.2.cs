/*
 * Shows one bet's Betfair market as up to five odds columns and keeps them current. Load fetches
 * controller data on a worker task, then on the UI thread fills the form and starts a timer. Each
 * tick repeats the fetch; a snapshot taken before it is used to re-find the selected column by its
 * odds value and to warn when the best odds change or vanish. Column i of m_Odds shows
 * m_Controller.OddsData[i], and columns beyond the data count are hidden. Selecting a column
 * pushes its odds, total stake and display data to the linked panels in OtherPanels, and sets the
 * arb on the parent BettingForm.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Threading;
using ValnoLor.Client.Common;
using ValnoLor.Schema.DataSet1TableAdapters;
using ValnoLor.Bookmaker;
using ValnoLor.Client.Extensions;
using ValnoLor.Client.Forms;
using ValnoLor.Client.Properties;
using ValnoLor.Logging;
using ValnoLor.AutoSurf;
using ValnoLor.Common.Extensions;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Client.Core;
using Timer = System.Windows.Forms.Timer;

namespace ValnoLor.Client.Controls
{
    public partial class BetfairBet : UserControl, IDisposable
    {
        /// <summary>
        /// Milliseconds a warning or info message stays visible before the message timer hides it;
        /// each new message restarts the countdown.
        /// </summary>
        private const int MessageHideDelay = 3000;
        private BetfairPanelController m_Controller;
        private Timer m_RefreshTimer;
        private Timer m_MessageTimer;
        /// <summary>
        /// Counts failed refreshes across ticks; it is bumped inside the worker task and drives the
        /// every-tenth-failure logging below.
        /// </summary>
        private int m_NumFailedRefresh = 0;
        /// <summary>
        /// Panels of the same betting form that take over this panel's selection; filled through
        /// AddOtherPanel, and OtherPanels returns this same list.
        /// </summary>
        private List<BetfairBet> m_OtherPanels = new List<BetfairBet>();

        // Shortcuts
        private List<BetfairOdds> m_Odds = null;

        public BetfairBet(BetInfo betInfo)
        {

            // Stored before InitializeComponent, so BetInfo is set before any designer-raised
            // event can run.
            this.BetInfo = betInfo;

            InitializeComponent();

            // Clears the designer placeholder texts from the info and warning labels.
            ResetGUI();

            // Fixed display order; from here on, index i in this list matches index i of the
            // controller's OddsData.
            m_Odds = new List<BetfairOdds>(5) { betfairOdds1, betfairOdds2, betfairOdds3, betfairOdds4, betfairOdds5 };
            m_Odds.ForEach(o => o.BetfairBet = this);

            foreach (var o in m_Odds)
            {
                o.SelectedBet = false;
                // The same handler goes to Click and to AddClickEvent; betfairOdds_Clicked climbs
                // the parent chain from its sender, so a child control as sender still selects its
                // column.
                EventHandler ev = betfairOdds_Clicked;
                o.Click += ev;
                o.AddClickEvent(o, ev);
                o.Info = Info;
                o.Warning = Warning;
            }

            var ok = Settings.Current.BookmakerSettings.Get(BookmakerEnum.Betfair, out BookmakerSetting bmSettings);
            // The controller reports through the same Warning and Info methods that the odds
            // columns use.
            m_Controller = new BetfairPanelController(betInfo, bmSettings, Settings.Current.SaveLoginInfo) { Warning = Warning, Info = Info };
            // Assigning Checked can raise CheckedChanged, which writes the same value back to
            // settings and to the columns.
            chkConfirmBets.Checked = Settings.Current.ConfirmBetfairBets;
            m_Odds.ForEach(o => o.ConfirmBets = Settings.Current.ConfirmBetfairBets);

            m_MessageTimer = new Timer();
            m_MessageTimer.Interval = MessageHideDelay;
            m_MessageTimer.Tick += new EventHandler(HideMessages);
            // The refresh timer exists only after the first load completes, hence the null check.
            Disposed += (s, e) =>
            {
                m_RefreshTimer?.Dispose();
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
            // Passes the main form's Betfair session token to the controller.
            m_Controller.AdjustCurrencySettings(MainForm.Instance.Betfair.SessionToken, setCurrencyAction);
        }

        /// <summary>
        /// Controller.Load blocks, so it runs on a pool task. The continuation uses the
        /// synchronization context captured here, so Load must be called on the UI thread; it runs
        /// whether or not the load succeeded, and only then does refreshing start.
        /// </summary>
        public void Load()
        {
            var src = new CancellationTokenSource();
            var token = src.Token;
            Task.Factory.StartNew(() => m_Controller.Load(MainForm.Instance.Betfair.SessionToken), token)
                .ContinueWith((ant) =>
                {
                    UpdateForm();
                    StartRefreshing();
                }, token, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public void Dispose()
        {
            // Only stops the refresh timer; the timers are disposed in the Disposed handler set up
            // in the constructor.
            StopRefreshing();
        }

        /// <summary>
        /// Persists the choice and copies it to all five columns.
        /// </summary>
        private void chkConfirmBets_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Current.ConfirmBetfairBets = chkConfirmBets.Checked;
            foreach (var o in m_Odds)
            {
                o.ConfirmBets = chkConfirmBets.Checked;
            }
        }

        private void StartRefreshing()
        {
            // A disposed control gets no timer, so no tick will run against released controls. The
            // interval from settings is in milliseconds.
            if (IsDisposed)
                return;
            m_RefreshTimer = new System.Windows.Forms.Timer();
            m_RefreshTimer.Interval = Settings.Current.BetfairPanelRefreshInterval;
            m_RefreshTimer.Tick += new EventHandler(refreshTimer_Tick);
            m_RefreshTimer.Start();
        }

        private void StopRefreshing()
        {
            // Null until Load's continuation has run.
            m_RefreshTimer?.Stop();
        }

        /// <summary>
        /// Snapshot of the selection and best odds, taken on the UI thread before a refresh. It
        /// goes to the worker task as its state and returns to the continuation, which compares it
        /// with the refreshed data.
        /// </summary>
        private class RefreshTaskResult
        {
            private BetfairOdds m_OldSelectedOdds;

            public RefreshTaskResult()
            {
                m_OldSelectedOdds = null;
                // -1 marks that no column was selected; the setter overwrites it only for a
                // non-null column.
                OldSelectedOddsValue = -1;
                OldSelectedAvailable = -1;
                OldBestDisplayOdds = null;
            }

            public BetfairOdds OldSelectedOdds
            {
                get { return m_OldSelectedOdds; }
                set
                {
                    // The odds and available amount are copied at assignment, so the comparison
                    // uses the values from before the refresh.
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
        }

        /// <summary>
        /// Prevents overlapping refreshes: set before the task starts and cleared at the end of the
        /// UI-thread continuation. A tick that arrives while a fetch is running does nothing.
        /// </summary>
        private bool m_IsRefreshing = false;

        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            Console.WriteLine("Refresh ticked");
            // The snapshot is taken from the columns as they were last displayed.
            var res = new RefreshTaskResult()
            {
                OldSelectedOdds = m_Odds.FirstOrDefault(o => o.SelectedBet),
            };
            // Column 0 holds the best odds. With no data the value stays null, so SelectOdds
            // raises no change warning.
            if (m_Controller.OddsData.Count > 0)
            {
                res.OldBestDisplayOdds = m_Odds[0].LastData.DisplayOdds;
            }

            var src = new CancellationTokenSource();
            var token = src.Token;

            if (m_IsRefreshing) return;

            m_IsRefreshing = true;

            // Controller.Refresh runs off the UI thread. Its exceptions are caught inside, so the
            // task reports Success false rather than faulting.
            Task.Factory.StartNew((args) =>
            {
                Console.WriteLine("Running refresh task");
                var result = (RefreshTaskResult)args;

                try
                {
                    result.Success = m_Controller.Refresh(MainForm.Instance.Betfair.SessionToken);
                }
                catch (Exception ex)
                {
                    // Post-increment with modulo 10: the count values 0, 10, 20 (the 1st, 11th and
                    // 21st failures) reach the bet log, while every failure is printed to the core
                    // log.
                    if (m_NumFailedRefresh++ % 10 == 0)
                    {
                        Log("Failed to refresh Betfair panel.", ValnoLor.Logging.LogLevel.ERROR);
                    }
                    Core.Log.Print("Failed to refresh Betfair panel. Exception: " + ex, ValnoLor.Logging.LogLevel.FATAL);
                    result.Success = false;
                }

                return result;
            }, res, token)
                .ContinueWith((ant) =>
                {
                    // Nested AggregateExceptions are unwrapped so the innermost cause is logged.
                    if (ant.IsFaulted)
                    {
                        Exception ex = ant.Exception;
                        while (ex is AggregateException && ex.InnerException != null)
                        {
                            ex = ex.InnerException;
                        }
                        Core.Log.Print("Failed to refresh Betfair panel. Exception: " + ex, ValnoLor.Logging.LogLevel.FATAL);
                    }

                    Console.WriteLine("Running continuation task");
                    var result = ant.Result;

                    // After a failed refresh the form is left as it was, so the previous values
                    // stay on screen.
                    if (result.Success)
                    {
                        try
                        {
                            UpdateForm();
                            SelectOdds(result);
                        }
                        catch (Exception ex)
                        {
                            Core.Log.Print("Failed to update Betfair panel form. Exception: " + ex, ValnoLor.Logging.LogLevel.FATAL);
                        }
                    }

                    // Also reached when UpdateForm or SelectOdds throws, because that exception is
                    // caught above; the next tick can then start a new refresh.
                    m_IsRefreshing = false;

                }, token, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Compares the refreshed data with the snapshot. Example: the best odds were 2.5 and are
        /// now 2.6, so a warning reports the change; if no rows remain, the old best is reported as
        /// gone. The old selected value is then looked up among the shown columns. If it moved,
        /// that column is selected; if it is gone, the old column is deselected; if it stayed in
        /// place with a new available amount, only the shown availability is updated.
        /// </summary>
        private void SelectOdds(RefreshTaskResult result)
        {
            if (m_Controller.OddsData.Count > 0)
            {
                var newBestOdds = m_Odds[0].LastData.DisplayOdds;
                if (!newBestOdds.Equals(result.OldBestDisplayOdds))
                {
                    // With no earlier best (null), no change is reported.
                    if (result.OldBestDisplayOdds != null)
                    {
                        Warning(string.Format("Best odds changed from {0} to {1}", result.OldBestDisplayOdds, newBestOdds));
                    }
                }
            }
            else if (result.OldBestDisplayOdds != null)
            {
                Warning(string.Format("Odds {0} disappeared.", result.OldBestDisplayOdds));
            }

            // Only columns backed by a data row are searched, so a hidden column with stale
            // LastData cannot match. Matching is by exact decimal odds value.
            var oSelOdds = m_Odds.Where((o, i) => i < m_Controller.OddsData.Count)
                .FirstOrDefault(o => o.LastData != null && o.LastData.Odds == result.OldSelectedOddsValue);

            if (result.OldSelectedOdds != oSelOdds && oSelOdds != null)
            {
                // SetSelected also does the full cross-panel propagation for the new column.
                SetSelected(oSelOdds);
            }
            else if (oSelOdds == null && result.OldSelectedOdds != null)
            {
                result.OldSelectedOdds.SelectedBet = false;
            }
            else if (result.OldSelectedOdds != null && result.OldSelectedOdds == oSelOdds
                && result.OldSelectedOdds.LastData.Available != result.OldSelectedAvailable)
            {
                SetDisplayAvailable(result.OldSelectedOdds.LastData.DisplayAvailable);
            }
        }

        /// <summary>
        /// Redraws everything from the controller's current state. Called after each change in this
        /// panel, and by a linked panel after it pushes a selection here.
        /// </summary>
        public void UpdateForm()
        {
            lblUsername.Text = string.Format("Logged in as {0}", m_Controller.Name);
            lblBalance.Text = string.Format("Balance: {0}", m_Controller.Balance);
            lblParticipantMarketNames.Text = m_Controller.MatchAndMarket;
            lblRunnerName.Text = m_Controller.RunnerName;
            
            // Example: with three data rows, columns 0 to 2 are shown and filled, and columns 3
            // and 4 are hidden.
            for (int i = 0; i < m_Odds.Count; i++)
            {
                if (i < m_Controller.OddsData.Count)
                {
                    m_Odds[i].Show();
                    m_Odds[i].UpdateData(m_Controller.OddsData[i]);
                    m_Odds[i].DisplayData();
                }
                else
                {
                    m_Odds[i].Hide();
                }
            }

            // Back or lay mode follows the first row; with no rows the previous mode stays.
            if (m_Controller.OddsData.Count > 0)
            {
                SetLay(!m_Controller.OddsData[0].Back);
            }
        }

        private void SetLay(bool lay)
        {
            betfairOddsCaptions1.SetLay(lay);
            m_Odds.ForEach(o => o.LayBet = lay);
        }

        /// <summary>
        /// A click can come from a child control inside a column, so the parent chain is climbed
        /// until a BetfairOdds is found; a click outside any column is ignored.
        /// </summary>
        private void betfairOdds_Clicked(object sender, EventArgs e)
        {
            if (sender is Control)
            {
                Control clickedControl = sender as Control;
                while (!(clickedControl is BetfairOdds))
                {
                    if (clickedControl == null || clickedControl.Parent == null) return;
                    clickedControl = clickedControl.Parent;
                }

                SetSelected(clickedControl as BetfairOdds);
            }
        }

        /// <summary>
        /// Does nothing if the column is already selected. Otherwise it clears messages, marks only
        /// this column as selected, drops max stakes here and in the linked panels, and sets the
        /// form's arb from the matching controller row. It then pushes odds, total stake and
        /// display data to the linked panels and redraws all of them. ParentForm must be a
        /// BettingForm.
        /// </summary>
        private void SetSelected(BetfairOdds odds)
        {
            if (!odds.SelectedBet)
            {
                ClearMessages();

                odds.SelectedBet = true;
                odds.ResetDisplayData();
                m_Odds.Where(o => o != odds).ToList()
                    .ForEach(o =>
                    {
                        o.SelectedBet = false;
                        o.ResetDisplayData();
                    });

                odds.CheckStakeAvailability();

                // Each call also redraws that panel through RemoveAllMaxStakes.
                RemoveAllMaxStakes();
                m_OtherPanels.ForEach(p => p.RemoveAllMaxStakes());

                // The column's list index is the index of its controller row.
                var ix = m_Odds.IndexOf(odds);

                ((BettingForm)ParentForm).Arb = m_Controller.OddsData[ix].Arb;
                ((BettingForm)ParentForm).DisplayArb();

                SetDisplayAvailable(m_Controller.OddsData[ix].DisplayAvailable);

                // Linked panels receive this column's odds together with this bet's Nr.
                m_OtherPanels.ForEach(p => p.SetAllOdds(odds.LastData.Odds, m_Controller.BetInfo.Nr));
                m_OtherPanels.ForEach(p => p.SetSelectedTotalStake(odds.LastData.Arb.DisplayTotalStake));
                m_OtherPanels.ForEach(p => p.SetSelectedDisplayData(odds.LastData));

                UpdateForm();
                m_OtherPanels.ForEach(p => p.UpdateForm());
            }
        }

        /// <summary>
        /// Gives the selected column the shared record and blanks the others.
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

        public BetfairPanelController Controller
        {
            get { return m_Controller; }
        }

        public void AddOtherPanel(BetfairBet panel)
        {
            m_OtherPanels.Add(panel);
        }

        public void SetAllOdds(decimal odds, int nr)
        {
            // Only changes controller data; the caller redraws, as SetSelected does through
            // UpdateForm.
            m_Controller.SetAllOdds(odds, nr);
        }

        public void SetAllStakes(decimal stake, int nr)
        {
            // After each stake change the selected column's availability is re-checked and the
            // panel redrawn; the three methods below follow the same pattern.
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

        /// <summary>
        /// Leaves label visibility as it is; the next Warning or Info sets it again.
        /// </summary>
        private void ClearMessages()
        {
            lblInfo.Text = "";
            lblWarning.Text = "";
        }

        /// <summary>
        /// Takes the availability text of the selected row. It must be set before any selection
        /// happens, because SetSelected and SelectOdds call it directly.
        /// </summary>
        public Action<string> SetDisplayAvailable { get; set; }

        /// <summary>
        /// Runs when the control gets a parent, and expects the parent form to be a BettingForm. If
        /// column 0 already has data, it is selected, so the form shows an arb straight away.
        /// </summary>
        private void BetfairBet_ParentChanged(object sender, EventArgs e)
        {
            m_Odds.ForEach(o => o.DisplayArb = ((BettingForm)ParentForm).DisplayArb);

            if (m_Odds.Count > 0 && m_Odds[0].LastData != null)
            {
                SetSelected(m_Odds[0]);
                m_Odds[0].CheckStakeAvailability();
            }
        }
    }
}
