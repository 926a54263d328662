/*
 * Renders one Betfair odds cell (odds, available depth, stake and liability editors, return figure
 * and profit) and runs its place, confirm and edit bet flow. UpdateData stores the live record,
 * SetDisplayData stores a copied snapshot, and DisplayData pushes the snapshot, or the live record
 * when no snapshot exists, into the labels and editors. Stake and liability edits, whether by
 * spin, Enter, leaving the editor or clicking the bet button, are written into the live record,
 * passed on to BetfairBet.OtherPanels, redrawn through the DisplayArb callback and then checked
 * against market depth. The State property decides which buttons and editors show, and PlaceBet
 * reports through the Warning and Info delegates, which are invoked without a null check, so the
 * host assigns them before any edit or placement.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ValnoLor.BetfairAPI.TO;
using ValnoLor.Client.Common;
using OddsDataRecord = ValnoLor.Client.Common.BetfairPanelController.OddsDataRecord;
using ValnoLor.AutoSurf.Bookmaker;
using ValnoLor.Common.Constants;
using ValnoLor.AutoSurf;

using ValnoLor.Calculate.Common;
using ValnoLor.Client.Properties;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;

namespace ValnoLor.Client.Controls
{
    public partial class BetfairOdds : UserControl
    {
        /// <summary>
        /// Bold variant of the control's font, used for highlighted stakes and for every warning.
        /// </summary>
        private Font boldFont;
        /// <summary>
        /// The control's own Font object, used to restore the plain look.
        /// </summary>
        private Font normalFont;
        
        public BetfairOdds()
        {
            InitializeComponent();
            AutoSelectAll.EnableAutoSelectAll(spinBet);
            AutoSelectAll.EnableAutoSelectAll(spinLiability);
            boldFont = new Font(Font, FontStyle.Bold);
            normalFont = Font;
            // The designer's increment of 0.01 is replaced by 0, so the editor's own step leaves
            // the value unchanged and the spin handlers pass only the direction to the record.
            this.spinBet.Properties.Increment = 0;
            this.spinLiability.Properties.Increment = 0;

            if (Program.ApplicationCode == "MB")
            {
                lblWin.Visible = false;
            }
        }

        /// <summary>
        /// m_LastData is the live record that edits and bets act on; m_DisplayData is only what
        /// DisplayData renders.
        /// </summary>
        private OddsDataRecord m_LastData;
        private OddsDataRecord m_DisplayData;

        public BetfairBet BetfairBet { get; set; }

        /// <summary>
        /// Only stores the record; nothing on screen changes until DisplayData runs.
        /// </summary>
        public void UpdateData(OddsDataRecord data)
        {
            m_LastData = data;
        }

        public void SetDisplayData(OddsDataRecord data)
        {
            // Reads m_LastData.Nr, so UpdateData has to be called first or this throws; the
            // snapshot keeps the live record's Nr rather than the incoming one.
            m_DisplayData = data.ShallowCopy();
            m_DisplayData.Nr = m_LastData.Nr; //Get old nr
        }

        public void DisplayData()
        {
            if (m_DisplayData == null)
            {//If data is not set initialize.
                ResetDisplayData();
            }

            lblOdds.Text = m_DisplayData.DisplayOdds;
            lblAvailable.Text = m_DisplayData.DisplayAvailable;
            spinBet.Text = m_DisplayData.DisplayStake;
            lblStake.Text = m_DisplayData.DisplayStake;
            spinLiability.Text = m_DisplayData.DisplayLiability;
            lblLiability.Text = m_DisplayData.DisplayLiability;

            if (Program.ApplicationCode == "MB")
            {
                // In this mode BetfairBet must already be set, because its bookmakers pick the
                // bonus side for the return figure.
                var bookies = this.BetfairBet.BetInfo.Bookies;

                var bonusSide = BonusHelper.GetSideWithBonusActive(bookies, Settings.Current.BookmakerSettings);

                lblArb.Text = m_DisplayData.GetDisplayRR(bonusSide);
            }
            else
            {
                lblArb.Text = m_DisplayData.DisplayROI;
            }
            lblWin.Text = m_DisplayData.DisplayProfit;
            lblStakeCurrency.Text = m_DisplayData.Currency;
            lblLiabilityCurrency.Text = m_DisplayData.Currency;

            // Bold when the bet reports a positive maximum stake for this Nr. The warn flag
            // compares the editor with the live record's depth, not the snapshot's: a stake of 60
            // against 50 available gives bold dark red text either way.
            if (m_DisplayData.Bet.GetMaxStake(m_DisplayData.Nr) > 0)
            {
                SetFont("spinBet", boldFont, spinBet.Value > (decimal) m_LastData.Available);
            }
            else
            {
                SetFont("spinBet", normalFont, spinBet.Value > (decimal)m_LastData.Available);
            }
        }

        /// <summary>
        /// Recurses through all descendants but does not attach the handler to ctrl itself.
        /// </summary>
        public void AddClickEvent(Control ctrl, EventHandler eventHandler)
        {
            foreach (Control child in ctrl.Controls)
            {
                child.Click += eventHandler;
                if (child.HasChildren)
                {
                    AddClickEvent(child, eventHandler);
                }
            }
        }

        bool m_SelectedBet;

        /// <summary>
        /// Visibility here depends on the current State and m_LayBet, and the LayBet setter does
        /// not refresh it, so LayBet is set before SelectedBet for the liability row to match.
        /// </summary>
        public bool SelectedBet
        {
            get
            {
                return m_SelectedBet;
            }
            set
            {
                m_SelectedBet = value;

                btnPlaceBet.Visible = m_SelectedBet;

                spinBet.Visible = m_SelectedBet && State == StateEnum.PlaceBet;
                lblStake.Visible = m_SelectedBet && State != StateEnum.PlaceBet;
                lblStakeCurrency.Visible = m_SelectedBet;

                spinLiability.Visible = m_LayBet && m_SelectedBet && State == StateEnum.PlaceBet;
                lblLiability.Visible = m_LayBet && m_SelectedBet && State != StateEnum.PlaceBet;
                lblLiabilityCurrency.Visible = m_LayBet && m_SelectedBet;

                BackColor = SelectedBet ? selectedColor : unselectedColor;
            }
        }

        private static Color layColor = Color.FromArgb(255, 250, 169, 186);
        private static Color backColor = Color.FromArgb(255, 114, 187, 239);
        private static Color warningTextColor = Color.FromArgb(255, 155, 0, 0);
        private static Color selectedColor = Color.Gainsboro;
        private static Color unselectedColor = Color.WhiteSmoke;

        /// <summary>
        /// Hidden from designer serialization so the colour chosen by SelectedBet is not written
        /// into the designer file.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Looked up once per type and shared by all instances; it supplies the lay and back
        /// colours.
        /// </summary>
        private static AutoSurfBookmaker betfair = AutoSurf.Bookmaker.AutoSurfBookmakerFactory.Get(BookmakerEnum.Betfair.ToString());

        private bool m_LayBet;

        public bool LayBet
        {
            get
            {
                return m_LayBet;
            }
            set
            {
                m_LayBet = value;
                // Only the odds background changes; editor visibility waits for the next
                // SelectedBet or State assignment.
                labelBetBg.BackColor = m_LayBet ? betfair.LayColor : betfair.BackColor;
            }
        }


        /// <summary>
        /// Starts true, as the designer's default value says.
        /// </summary>
        [DefaultValue(true)]
        public bool ConfirmBets { get; set; } = true;

        public enum StateEnum
        {
            ConfirmBet = 0,
            PlaceBet = 1,
            BetPlaced = 2
        }

        /// <summary>
        /// The setter is not run for this initial value, so the first layout comes from the
        /// designer settings.
        /// </summary>
        private StateEnum _state = StateEnum.PlaceBet;

        /// <summary>
        /// The focused editor is committed first because its Leave may not have run yet, so the
        /// typed value reaches the record before the state changes or the bet is placed.
        /// </summary>
        private void btnPlaceBet_Click(object sender, EventArgs e)
        {
            if (spinBet.ContainsFocus)
            {
                BetChanged();
            }

            if (spinLiability.ContainsFocus)
            {
                LiabilityChanged();
            }

            // With confirmation on, PlaceBet goes to ConfirmBet; with it off, or outside PlaceBet
            // state, the bet is placed and BetPlaced is entered only on success.
            if (ConfirmBets && State != StateEnum.ConfirmBet)
            {
                State = StateEnum.ConfirmBet;
            }
            else
            {
                var success = PlaceBet();
                if (success)
                    this.State = StateEnum.BetPlaced;

            }
        }    

        public StateEnum State
        {
            get
            {
                return this._state;
            }

            // Private, so only the button handlers move between states; each case sets every
            // button and editor it touches.
            private set
            {
                this._state = value;

                switch (State)
                {
                    case StateEnum.PlaceBet:
                        this.btnPlaceBet.Text = "Place bet";
                        this.btnPlaceBet.Enabled = true;
                        this.btnPlaceBet.Visible = true;

                        this.btnEditBet.Visible = false;
                        this.btnConfirmBet.Visible = false;

                        this.spinBet.Visible = true;
                        this.spinLiability.Visible = this.m_LayBet;
                        this.lblStake.Visible = false;
                        this.lblLiability.Visible = false;
                        break;
                    case StateEnum.ConfirmBet:
                        this.btnPlaceBet.Text = "Confirm bet";
                        this.btnPlaceBet.Visible = false;

                        this.btnEditBet.Visible = true;
                        this.btnConfirmBet.Visible = true;

                        this.spinBet.Visible = false;
                        this.spinLiability.Visible = false;
                        this.lblStake.Visible = true;
                        this.lblLiability.Visible = this.m_LayBet;

                        break;
                    case StateEnum.BetPlaced:
                        // The button stays visible but disabled and shows the result; only the
                        // PlaceBet case re-enables it.
                        this.btnPlaceBet.Text = "Bet placed";
                        this.btnPlaceBet.Enabled = false;

                        this.btnEditBet.Visible = false;
                        this.btnConfirmBet.Visible = false;

                        this.spinBet.Visible = false;
                        this.spinLiability.Visible = false;
                        this.lblStake.Visible = true;
                        this.lblLiability.Visible = this.m_LayBet;


                    break;
                }
            }
        }



        public OddsDataRecord LastData
        {
            get
            {
                return m_LastData;
            }
        }

        /// <summary>
        /// Writes the label only, never the record; 1.5 shows as "1.50".
        /// </summary>
        public decimal Odds
        {
            set
            {
                lblOdds.Text = string.Format("{0:0.00}", value);
            }
        }

        /// <summary>
        /// Returns true only when Betfair reports SUCCESS, even if part or all of the bet is
        /// unmatched; every failure or user cancel returns false.
        /// </summary>
        private bool PlaceBet()
        {
            const string WARNING_TEXT = "This will lead to a (partially) unmatched bet. " +
                                              "This is not recommended. Proceed anyway?";

            // A stake above the live depth needs explicit OK, and Cancel aborts before anything is
            // sent.
            if ((spinBet.Value > LastData.Available) &&
                (MessageBox.Show(WARNING_TEXT, "Confirmation", MessageBoxButtons.OKCancel) != DialogResult.OK))
            {
                return false;
            }

            BetPlacementResult res = m_LastData.PlaceBet();

            if (res.HasException)
            {
                Warning(res.ErrorString);
                return false;
            }
            else if (res.Report.Status == ExecutionReportStatus.SUCCESS)
            {
                if (res.Matched)
                    Info(res.MatchedOutput);

                if (res.Unmatched)
                    Warning(res.UnmatchedOutput); 

                return true;
            }
            else
            {
                string reportString = res.ErrorString;
                // Any() guards the index; only a first-instruction INVALID_BET_SIZE code replaces
                // the generic error text.
                if (res.Report.InstructionReports.Any() && res.Report.InstructionReports[0].ErrorCode == InstructionReportErrorCode.INVALID_BET_SIZE)
                    reportString = "Invalid bet size. Probably below minimum bet size for the currency in account.";

                Warning(reportString);
                return false;
            }
        }

        /// <summary>
        /// Redraws the combined figures after an edit; every edit handler does nothing while this
        /// or m_LastData is null.
        /// </summary>
        public Action DisplayArb { get; set; }



        private void spinBet_Spin(object sender, SpinEventArgs e)
        {
            if (m_LastData != null && DisplayArb != null)
            {
                // Captured before SpinStake changes the record, so it tells whether the editor
                // held a value the record did not yet have.
                bool changedBetStake = m_LastData.LocalCurrencyStake != spinBet.Value;
                m_LastData.SpinStake(spinBet.Value, e.IsSpinUp);
                // Other panels receive the direction and this record's Nr so they can adjust their
                // own stakes to match.
                BetfairBet.OtherPanels.ForEach(p => p.SpinAllStakes(e.IsSpinUp, m_LastData.Nr));
                DisplayArb();
                if (changedBetStake)
                    CheckStakeAvailability();
            }
        }

        private void spinLiability_Spin(object sender, SpinEventArgs e)
        {
            if (m_LastData != null && DisplayArb != null)
            {
                bool changedLiabilityStake = m_LastData.LocalCurrencyLiability != spinLiability.Value;
                m_LastData.SpinLiability(spinLiability.Value, e.IsSpinUp);
                BetfairBet.OtherPanels.ForEach(p => p.SpinAllLiabilities(e.IsSpinUp, m_LastData.Nr));
                DisplayArb();
                if (changedLiabilityStake)
                    CheckStakeAvailability();
            }
        }

        /// <summary>
        /// Shared by Leave, Enter and the bet button click; the absolute value, not a direction, is
        /// sent to the record and the other panels.
        /// </summary>
        private void BetChanged()
        {
            if (m_LastData != null && DisplayArb != null)
            {
                bool changedBetStake = m_LastData.LocalCurrencyStake != spinBet.Value;
                m_LastData.SetStake(spinBet.Value);
                BetfairBet.OtherPanels.ForEach(p => p.SetAllStakes(spinBet.Value, m_LastData.Nr));
                DisplayArb();
                if (changedBetStake)
                    CheckStakeAvailability();
            }
        }

        private void LiabilityChanged()
        {
            if (m_LastData != null && DisplayArb != null)
            {
                bool changedLiabilityStake = m_LastData.LocalCurrencyLiability != spinLiability.Value;
                m_LastData.SetLiability(spinLiability.Value);
                BetfairBet.OtherPanels.ForEach(p => p.SetAllLiabilities(spinLiability.Value, m_LastData.Nr));
                DisplayArb();
                if (changedLiabilityStake)
                    CheckStakeAvailability();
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

        /// <summary>
        /// The name has to match a descendant, or indexing the empty result throws. warn forces the
        /// bold font and dark red text; the background is reset to white only when the passed font
        /// is not bold.
        /// </summary>
        public void SetFont(string controlName, Font fontStyle, bool warn=false)
        {
            var c = Controls.Find(controlName, true)[0];

            c.Font = warn ? boldFont : fontStyle;
            if (!fontStyle.Bold)
                c.BackColor = Color.White;
            c.ForeColor = warn ? warningTextColor : SystemColors.WindowText;
        }

        
        public void CheckStakeAvailability()
        {
            // Only the stake is compared with depth, yet both editors are flagged.
            if (spinBet.Value > (decimal) m_LastData.Available)
            {
                Warning("Stake is larger than available market depth!");
                SetFont("spinBet", boldFont, true);
                SetFont("spinLiability", boldFont, true);
            }
            else
            {
                // An empty string is sent so the host can clear an earlier depth warning.
                Warning("");
                spinBet.ForeColor = SystemColors.WindowText;
                spinLiability.ForeColor = SystemColors.WindowText;
                SetFont("spinBet", normalFont);
                SetFont("spinLiability", normalFont);
            }
        }

        /// <summary>
        /// Returns to editing so the stake and liability editors show again.
        /// </summary>
        private void btnEditBet_Click(object sender, EventArgs e)
        {
            this.State = StateEnum.PlaceBet;
        }

        /// <summary>
        /// Stays in ConfirmBet after a failed or cancelled placement, so the user can retry or
        /// edit.
        /// </summary>
        private void btnConfirmBet_Click(object sender, EventArgs e)
        {
            bool success = PlaceBet();

            if (success)
                this.State = StateEnum.BetPlaced;
        }

        /// <summary>
        /// Called for errors, unmatched output and depth messages, including an empty string to
        /// clear.
        /// </summary>
        public Action<string> Warning { get; set; }

        public Action<string> Info { get; set; }


        private void spinBet_KeyDown(object sender, KeyEventArgs e)
        {
            
            // Keys.Enter and Keys.Return are the same value in Windows Forms, so either test alone
            // would match.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                BetChanged();
            }
            
        }

        private void spinLiability_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                LiabilityChanged();
            }
            
        }

        /// <summary>
        /// Assigns the live record itself, not a copy, so later changes to it show on the next
        /// DisplayData.
        /// </summary>
        public void ResetDisplayData()
        {
            m_DisplayData = m_LastData;
        }
    }
}
