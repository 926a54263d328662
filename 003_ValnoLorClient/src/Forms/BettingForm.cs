using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ValnoLor.Bookmaker;
using ValnoLor.Calculate.Common.Bets;
using ValnoLor.Client.Common;
using ValnoLor.Client.Controls;
using ValnoLor.Client.Core;
using ValnoLor.Client.Properties;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.Client.Forms
{
    /// <summary>
    /// Shows the outcomes of one bet side by side, one BookmakerControl each, and lets AutoSurf
    /// take every bookmaker's page to the odds. "Bet placed" confirms and logs the bet, then closes
    /// the form with OK, which makes the main form hide the bet.
    /// </summary>
    public class BettingForm : XtraForm
    {
        private readonly TableLayoutPanel panelBookmakers = new TableLayoutPanel { Dock = DockStyle.Fill, RowCount = 1 };
        private readonly List<BookmakerControl> bookmakerControls = new List<BookmakerControl>();
        private BetWrapper betWrapper;

        /// <summary>
        /// Raised with AutoSurfCompleteEventArgs when a bookmaker's AutoSurf has run its last step.
        /// </summary>
        public event EventHandler AutoSurfCompleteEvent;

        public BettingForm()
        {
            Name = "BettingForm";
            Icon = ResourcesHelper.Icon;
            Text = strings.ValnoLor;
            Size = new Size(1200, 800);
            var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var btnClose = new SimpleButton { Text = "Close", DialogResult = DialogResult.Cancel };
            var btnPlaced = new SimpleButton { Text = "Bet placed" };
            var btnScreenshots = new SimpleButton { Text = "Save screenshots", Width = 110 };
            btnScreenshots.Click += (s, e) => SaveScreenshots();
            // The form is not modal, so a button's DialogResult alone does not close it.
            btnClose.Click += (s, e) => Close();
            // Waited for here (it completes at once), so an exception of the confirm dialog reaches the program's handler.
            btnPlaced.Click += (s, e) =>
            {
                if (ArbRow != null && new BetLogger(Settings.Current.BetTrackerApiHost, Settings.Current.BetTrackerAuthHost, Program.ApplicationCode,
                    Settings.Current.LoginUsername).ConfirmAndLogBet(Bet, ArbRow, this).GetAwaiter().GetResult()) { DialogResult = DialogResult.OK; Close(); }
            };
            bar.Controls.AddRange(new Control[] { btnClose, btnPlaced, btnScreenshots });
            Controls.Add(panelBookmakers);
            Controls.Add(bar);
            CancelButton = btnClose;
        }

        public IBetEntityLight ArbRow { get; private set; }

        /// <summary>
        /// The calculated bet the stakes come from; a Betfair panel sets another one when its
        /// price level changes.
        /// </summary>
        public BetBase Bet
        {
            get { return betWrapper == null ? null : betWrapper.Arb; }
            set { if (betWrapper != null) betWrapper.Arb = value; }
        }

        public void DisplayBet(IBetEntityLight arbRow, OddsOperator oddsOperator, bool testMode = false, bool runPostTest = false,
            OutcomeEnum outcome = OutcomeEnum.Home, bool autoSurf = true, bool doLogin = true)
        {
            DisplayBet(new BetWrapper(arbRow, oddsOperator, Program.ApplicationCode), testMode, runPostTest, outcome, autoSurf, doLogin);
        }

        /// <summary>
        /// Shows the bet. Without autoSurf an open bet with the same outcomes only gets its stakes
        /// updated; otherwise every outcome gets a new page and AutoSurf runs. In test mode only
        /// the given outcome is surfed.
        /// </summary>
        public void DisplayBet(BetWrapper bw, bool testMode, bool runPostTest, OutcomeEnum outcome, bool autoSurf, bool doLogin = true)
        {
            if (!Visible) Show();
            bool sameOutcomes = betWrapper != null && !bw.FreeArb && bookmakerControls.Count == bw.NrOutcomes;
            betWrapper = bw;
            ArbRow = bw.Bet;
            if (!autoSurf && sameOutcomes)
            {
                DisplayBet();
                return;
            }
            bookmakerControls.ForEach(c => c.Dispose());
            bookmakerControls.Clear();
            panelBookmakers.Controls.Clear();
            if (bw.FreeArb) return;

            Text = strings.ValnoLor + " - " + bw.Outcomes[0].EventName;
            for (int i = 0; i < bw.NrOutcomes; i++)
            {
                var control = new BookmakerControl(bw, i);
                control.AutoSurfComplete += (s, e) => { if (AutoSurfCompleteEvent != null) AutoSurfCompleteEvent(this, e); };
                bookmakerControls.Add(control);
                panelBookmakers.Controls.Add(control, i, 0);
            }
            ResetPanelSizes();
            foreach (var control in bookmakerControls)
                if (!testMode || control.Bet.Outcome.ToOldStyle() == outcome.ToOldStyle())
                    control.AutoSurf(testMode, runPostTest, doLogin);
        }

        /// <summary>
        /// Shows the stakes of the current bet again, also in the Betfair panels that have their prices.
        /// </summary>
        public void DisplayBet()
        {
            if (!Visible) Show();
            if (Bet == null) return;
            foreach (var control in bookmakerControls)
            {
                control.ShowStake(Bet);
                var panel = control.BetfairPanel as BetfairBet;
                if (panel != null && panel.Controls.OfType<BetfairOdds>().Any(o => o.LastData != null)) panel.UpdateForm();
            }
        }

        /// <summary>
        /// The width BetfairBet is designed for (BetfairBet.Designer.cs).
        /// </summary>
        private const int BetfairPanelWidth = 816;

        /// <summary>
        /// Gives an outcome with a Betfair panel the width that panel is designed for, beside the outcome's bet and log;
        /// the other outcomes share the rest equally.
        /// </summary>
        public void ResetPanelSizes()
        {
            panelBookmakers.ColumnStyles.Clear();
            panelBookmakers.ColumnCount = Math.Max(1, bookmakerControls.Count);
            for (int i = 0; i < panelBookmakers.ColumnCount; i++)
            {
                var panel = i < bookmakerControls.Count ? bookmakerControls[i].BetfairPanel : null;
                panelBookmakers.ColumnStyles.Add(panel == null ? new ColumnStyle(SizeType.Percent, 100f)
                    : new ColumnStyle(SizeType.Absolute, bookmakerControls[i].Margin.Horizontal + panel.Parent.Left + BetfairPanelWidth));
            }
        }

        private void SaveScreenshots()
        {
            if (ArbRow == null) return;
            string dir = Screenshot.CreateDirectory(ArbRow.Match.EventName, new[] { ArbRow.Match.Participant1.Name, ArbRow.Match.Participant2.Name });
            List<string> info = bookmakerControls.Select(c => Bookmakers.GetDisplayName(c.Bookmaker)).ToList();
            bool saved = Screenshot.GetScreenshotFromBookieControls(bookmakerControls, info, dir);
            for (int i = 0; i < bookmakerControls.Count; i++)
                saved &= Screenshot.SaveScreenshotOfBookmaker(bookmakerControls[i], info[i], dir);
            if (saved) XtraMessageBox.Show(this, strings.BettingForm_Screenshots_saved);
        }
    }
}
