/*
 * Shows one Betfair price (odds and available amount) with stake and liability editors, a return
 * figure and a place/confirm/edit button flow. UpdateData stores the live record, SetDisplayData
 * stores a copy for display, and DisplayData writes the display record into the labels and
 * editors. Editing the stake or liability, by spinning, pressing Enter, leaving the editor or
 * clicking the place button, writes the value into the live record, passes it to
 * BetfairBet.OtherPanels, calls DisplayArb and then checks market depth. The State property
 * decides which buttons and editors are visible, and PlaceBet reports its outcome through the
 * Warning and Info callbacks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using ValnoLor.Client.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Client.Properties;
using ValnoLor.Common;
using ValnoLor.AutoSurf;
using ValnoLor.AutoSurf.Bookmaker;

namespace ValnoLor.Client.Controls
{
    public partial class BetfairOdds : UserControl
    {
        #region Colors
        private static Color layColor = Color.FromArgb(0xff, 250, 169, 186);
        private static Color backColor = Color.FromArgb(0xff, 114, 187, 239);
        /// <summary>
        /// Text colour that SetFont applies when its warn flag is set.
        /// </summary>
        private static Color warningTextColor = Color.FromArgb(0xff, 155, 0, 0);

        /// <summary>
        /// Background of the whole control, chosen by the SelectedBet setter.
        /// </summary>
        private static Color selectedColor = Color.Gainsboro;
        private static Color unselectedColor = Color.WhiteSmoke;
        #endregion

        /// <summary>
        /// Static, so the bookmaker lookup runs once for all instances; its LayColor and BackColor
        /// tint the odds box in the LayBet setter.
        /// </summary>
        private static AutoSurfBookmaker betfair = AutoSurfBookmakerFactory.GetCached(BookmakerEnum.betfair.ToString());
        /// <summary>
        /// Live record: every edit is written into it, PlaceBet acts on it, and its Available
        /// amount drives the depth warnings.
        /// </summary>
        BetfairPanelController.OddsDataRecord m_LastData;
        /// <summary>
        /// Either a shallow copy made by SetDisplayData or, after ResetDisplayData, the same object
        /// as m_LastData.
        /// </summary>
        BetfairPanelController.OddsDataRecord m_DisplayData; // Display in GUI
        bool m_SelectedBet;
        bool m_LayBet;

        public enum StateEnum { ConfirmBet, PlaceBet, BetPlaced };
        /// <summary>
        /// A new control starts in the editable state.
        /// </summary>
        StateEnum _state = StateEnum.PlaceBet;


        /// <summary>
        /// Built from the control's font in the constructor; used to emphasise the stake editor.
        /// </summary>
        Font boldFont;
        Font normalFont;

        public BetfairOdds()
        {
            InitializeComponent();
            AutoSelectAll.EnableAutoSelectAll(spinBet);
            AutoSelectAll.EnableAutoSelectAll(spinLiability);
            boldFont = new Font(Font, FontStyle.Bold);
            normalFont = Font;

            // Replaces the designer's 0.01 step with zero; the Spin handlers send only the
            // direction to the record's SpinStake and SpinLiability.
            spinBet.Properties.Increment = 0;
            spinLiability.Properties.Increment = 0;

            // DEV-1088: Disable displaying total winnings if this is a Matched Betting version
            if (Program.ApplicationCode == "MB")
                lblWin.Visible = false;
        }
        
        /// <summary>
        /// Supplies BetInfo.Bookies for the MB return figure and OtherPanels for spreading edits,
        /// so it must be set before either path runs.
        /// </summary>
        public BetfairBet BetfairBet { get; set; }

        public void UpdateData(BetfairPanelController.OddsDataRecord data)
        {
            // Only stores the reference; nothing is redrawn until DisplayData is called.
            m_LastData = data;
        }

        public void SetDisplayData(BetfairPanelController.OddsDataRecord data)
        {
            m_DisplayData = data.ShallowCopy();
            // Keeps this panel's own outcome number on the copy, which requires UpdateData to have
            // run first or m_LastData is null.
            m_DisplayData.Nr = m_LastData.Nr;
        }

        public void DisplayData()
        {
            // With no display record set, the live record is shown.
            if (m_DisplayData == null)
                ResetDisplayData();

            lblOdds.Text = m_DisplayData.DisplayOdds;
            lblAvailable.Text = m_DisplayData.DisplayAvailable;
            spinBet.Text = m_DisplayData.DisplayStake;
            lblStake.Text = m_DisplayData.DisplayStake;
            spinLiability.Text = m_DisplayData.DisplayLiability;
            lblLiability.Text = m_DisplayData.DisplayLiability;

            // The MB build shows a figure that depends on which side has a bonus active; the other
            // builds show ROI.
            if (Program.ApplicationCode == "MB")
            {
                var bookies = BetfairBet.BetInfo.Bookies;
                var sideWithBonusActive = Properties.Settings.Current.BookmakerSettings.GetSideWithBonusActive(bookies);
                lblArb.Text = m_DisplayData.GetDisplayRR(sideWithBonusActive);
            }
            else {
                lblArb.Text = m_DisplayData.DisplayROI;
            }
            lblWin.Text = m_DisplayData.DisplayProfit;

            lblStakeCurrency.Text = m_DisplayData.Currency;
            lblLiabilityCurrency.Text = m_DisplayData.Currency;

            // The stake is bold when the arb allows a positive maximum stake for this outcome. The
            // warn flag overrides that: with Available 40 and a stake of 50 it is true, so the
            // editor turns bold with warning-coloured text.
            if (m_DisplayData.Arb.GetMaxStake(m_DisplayData.Nr) > 0)
            {
                SetFont("spinBet", boldFont, spinBet.Value > m_LastData.Available);
            }
            else
            {
                SetFont("spinBet", normalFont, spinBet.Value > m_LastData.Available);
            }
            
        }

        /// <summary>
        /// Recurses through child controls only, so ctrl itself gets no handler.
        /// </summary>
        public void AddClickEvent(Control ctrl, EventHandler eventHandler)
        {
            foreach (Control control in ctrl.Controls)
            {
                control.Click += eventHandler;

                if (control.HasChildren)
                {
                    AddClickEvent(control, eventHandler);
                }
            }
        }

        #region Properties

        public bool SelectedBet
        {
            get { return m_SelectedBet; }
            set
            {
                // Each editor is shown only in the PlaceBet state and its read-only label only in
                // the other states; liability controls appear only for lay bets.
                m_SelectedBet = value;
                btnPlaceBet.Visible = m_SelectedBet;
                spinBet.Visible = m_SelectedBet && State == StateEnum.PlaceBet;
                lblStake.Visible = m_SelectedBet && State != StateEnum.PlaceBet;
                lblStakeCurrency.Visible = m_SelectedBet;

                spinLiability.Visible = m_LayBet && m_SelectedBet && State == StateEnum.PlaceBet;
                lblLiability.Visible = m_LayBet && m_SelectedBet && State != StateEnum.PlaceBet;
                lblLiabilityCurrency.Visible = m_LayBet && m_SelectedBet;
                base.BackColor = SelectedBet ? selectedColor : unselectedColor;
            }
        }

        /// <summary>
        /// Hidden from designer serialization so a colour set in the designer is not saved; the
        /// SelectedBet setter decides the colour at run time.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        public bool LayBet
        {
            get { return m_LayBet; }
            set
            {
                m_LayBet = value;
                // Lay prices get the bookmaker's lay tint, back prices its back tint.
                labelBetBg.BackColor = m_LayBet ? betfair.LayColor : betfair.BackColor;
            }
        }

        /// <summary>
        /// When true, placing takes two clicks: Place bet first, then Confirm bet.
        /// </summary>
        bool _confirmBets = true;
        [DefaultValue(true)]
        public bool ConfirmBets
        {
            get { return _confirmBets; }
            set { _confirmBets = value; }
        }

        private void btnPlaceBet_Click(object sender, EventArgs e)
        {
            // Commits a value still being typed so that the bet and the confirm view use it.
            if (spinBet.ContainsFocus)
            {
                BetChanged();
            }
            if (spinLiability.ContainsFocus)
            {
                LiabilityChanged();
            }

            // With confirmation on, the first click only switches to ConfirmBet, where this button
            // is hidden, so placing happens through btnConfirmBet_Click. With confirmation off,
            // the bet is placed at once.
            if (ConfirmBets && State != StateEnum.ConfirmBet)
            {
                State = StateEnum.ConfirmBet;
            }
            else
            {
                bool placed = PlaceBet();
                if (placed) State = StateEnum.BetPlaced;
            }
        }

        public StateEnum State
        {
            get { return _state; }
            // Private, so the state changes only through the button handlers; each case sets
            // button captions and visibility and swaps editors for read-only labels.
            private set
            {
                _state = value;

                switch (State)
                {
                    case StateEnum.PlaceBet:
                        btnPlaceBet.Text = "Place bet";
                        btnPlaceBet.Enabled = true;
                        btnPlaceBet.Visible = true;
                        btnEditBet.Visible = false;
                        btnConfirmBet.Visible = false;
                        spinBet.Visible = true;
                        spinLiability.Visible = m_LayBet;
                        lblStake.Visible = false;
                        lblLiability.Visible = false;
                        break;
                    case StateEnum.ConfirmBet:
                        btnPlaceBet.Text = "Confirm bet";
                        btnPlaceBet.Visible = false;
                        btnEditBet.Visible = true;
                        btnConfirmBet.Visible = true;
                        spinBet.Visible = false;
                        spinLiability.Visible = false;
                        lblStake.Visible = true;
                        lblLiability.Visible = m_LayBet;
                        break;
                    case StateEnum.BetPlaced:
                        btnPlaceBet.Text = "Bet placed";
                        btnPlaceBet.Enabled = false;
                        btnEditBet.Visible = false;
                        btnConfirmBet.Visible = false;
                        spinBet.Visible = false;
                        spinLiability.Visible = false;
                        lblStake.Visible = true;
                        lblLiability.Visible = m_LayBet;
                        break;
                }
            }
        }

        public BetfairPanelController.OddsDataRecord LastData
        {
            get { return m_LastData; }
        }

        public decimal Odds
        {
            // Write-only; shows two decimals, so 1.5 appears as "1.50".
            set
            {
                lblOdds.Text = string.Format("{0:0.00}", value);
            }
        }
        #endregion

        bool PlaceBet()
        {
            // A stake above the available depth needs explicit OK; Cancel returns false and the
            // state stays unchanged.
            if (spinBet.Value > LastData.Available)
            {
                if (MessageBox.Show("This will lead to a (partially) unmatched bet. This is not recommended. Proceed anyway?", "Confirmation", MessageBoxButtons.OKCancel) != DialogResult.OK)
                    return false;
            }



            var result = m_LastData.PlaceBet();

            // An exception during placement is reported and counts as not placed.
            if (result.HasException)
            {
                Warning(result.ErrorString);
                return false;
            }

            // An OK status counts as placed even if part is unmatched; the matched and unmatched
            // messages can both appear.
            if (result.Report.Status == BetfairAPI.TO.ExecutionReportStatus.OK)
            {
                if (result.Matched)
                {
                    Info(result.MatchedOutput);
                }

                if (result.Unmatched)
                {
                    Warning(result.UnmatchedOutput);
                }
                return true;
            }
            else
            {
                Warning(result.ErrorString);
                return false;
            }
        }

        /// <summary>
        /// Callback to display arbitrage etc.
        /// </summary>
        public Action DisplayArb { get; set; }

        private void spinBet_Spin(object sender, SpinEventArgs e)
        {
            if (m_LastData != null && DisplayArb != null)
            {
                // Compared before SpinStake changes the record, so depth is rechecked only when
                // the editor held a value other than the record's stake.
                bool mustCheckStake = m_LastData.LocalCurrencyStake != spinBet.Value;
                m_LastData.SpinStake(spinBet.Value, e.IsSpinUp);
                // The other panels spin in the same direction, and each receives this panel's
                // outcome number.
                BetfairBet.OtherPanels.ForEach(p => p.SpinAllStakes(e.IsSpinUp, LastData.Nr));
                DisplayArb();
                if (mustCheckStake) CheckStakeAvailability();
            }
        }

        private void spinLiability_Spin(object sender, SpinEventArgs e)
        {

            if (m_LastData != null && DisplayArb != null)
            {
                bool mustCheckStake = m_LastData.LocalCurrencyLiability != spinLiability.Value;
                m_LastData.SpinLiability(spinLiability.Value, e.IsSpinUp);
                BetfairBet.OtherPanels.ForEach(p => p.SpinAllLiabilities(e.IsSpinUp, LastData.Nr));
                DisplayArb();
                if (mustCheckStake) CheckStakeAvailability();
            }
        }

        /// <summary>
        /// Same flow as the spin handler but sets an absolute stake, which the other panels also
        /// receive.
        /// </summary>
        void BetChanged()
        {
            if (m_LastData != null && DisplayArb != null)
            {
                bool mustCheckStake = m_LastData.LocalCurrencyStake != spinBet.Value;
                m_LastData.SetStake(spinBet.Value);
                BetfairBet.OtherPanels.ForEach(p => p.SetAllStakes(spinBet.Value, LastData.Nr));
                DisplayArb();
                if (mustCheckStake) CheckStakeAvailability();
            }
        }
        /// <summary>
        /// Liability counterpart of BetChanged; the depth check still compares only the stake.
        /// </summary>
        void LiabilityChanged()
        {
            if (m_LastData != null && DisplayArb != null)
            {
                bool mustCheckStake = m_LastData.LocalCurrencyLiability != spinLiability.Value;
                m_LastData.SetLiability(spinLiability.Value);
                BetfairBet.OtherPanels.ForEach(p => p.SetAllLiabilities(spinLiability.Value, LastData.Nr));
                DisplayArb();
                if (mustCheckStake) CheckStakeAvailability();
            }
        }
        private void spinBet_Leave(object sender, EventArgs e)
        {
            BetChanged();
        }

        private void spinLiability_Leave(object sender, EventArgs e)
        {
            LiabilityChanged();
        }

        public void SetFont(string controlName, Font fontStyle, bool warn = false)
        {
            // Takes the first match from a recursive search; a name that is not found leaves the
            // array empty and indexing it throws.
            Control ctrl = Controls.Find(controlName, true)[0];
            ctrl.Font = warn ? boldFont : fontStyle;
            // Only a non-bold font resets the background to white; a bold call leaves the
            // background as it was.
            if (!fontStyle.Bold)
            {
                ctrl.BackColor = Color.White;
            }
            ctrl.ForeColor = warn ? warningTextColor : SystemColors.WindowText;

        }

        /// <summary>
        /// Flags both editors whenever the stake alone exceeds the available depth.
        /// </summary>
        public void CheckStakeAvailability()
        {
            if (spinBet.Value > m_LastData.Available)
            {
                Warning("Stake is larger than available market depth!");
                SetFont("spinBet", boldFont, true);
                SetFont("spinLiability", boldFont, true);
            }
            else
            {
                // An empty string clears any earlier depth warning.
                Warning("");
                spinBet.ForeColor = SystemColors.WindowText;
                spinLiability.ForeColor = SystemColors.WindowText;
                SetFont("spinBet", normalFont);
                SetFont("spinLiability", normalFont);
            }


        }

        private void btnEditBet_Click(object sender, EventArgs e)
        {
            // Returns from the confirm view to the editable view without placing anything.
            State = StateEnum.PlaceBet;
        }

        private void btnConfirmBet_Click(object sender, EventArgs e)
        {
            bool placed = PlaceBet();
            if (placed) State = StateEnum.BetPlaced;
        }

        public Action<string> Warning { get; set; }
        public Action<string> Info { get; set; }

        private void spinBet_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits the typed stake at once, without waiting for the editor to lose focus.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            {
                BetChanged();
            }
        }

        private void spinLiability_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            {
                LiabilityChanged();
            }
        }

        public void ResetDisplayData()
        {
            // Shares the live record rather than copying it, so the display follows later updates.
            m_DisplayData = m_LastData;
        }

    }
}
