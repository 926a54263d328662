/*
 * Lets a user check the arbitrage calculator. It builds a sample two- or three-outcome bet from
 * fixed odds, optionally with the last outcome laid, and passes it to the embedded
 * CalculatorControl. The Threeway and Lay check boxes, the Update button and the hidden type
 * dropdown all lead to UpdateBet, which rebuilds the bet and then calls DisplayBet. DisplayBet
 * also runs whenever the control raises Updated. The report compares the control's ROI with the
 * ROI of a second Arb rebuilt from the same odds, roundings and stakes.
 */
namespace ValnoLor.Client.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    using ValnoLor.Calculate.Common;
    using ValnoLor.Calculate.Common.Bets;
    using ValnoLor.Calculate.Common.Market;
    using ValnoLor.Client.Common;
    using ValnoLor.Client.Controls;
    using ValnoLor.Client.Core;
    using ValnoLor.Client.Properties;
    using ValnoLor.Common.Constants;
    using ValnoLor.LightWeightModel.LightWeightEntityClasses;

    public class CalculatorForm : Form
    {
        private ValnoLor.Client.Controls.CalculatorControl calculatorControl1;
        private System.Windows.Forms.ComboBox comboArbTypes;
        private System.Windows.Forms.CheckBox chkThreeway;
        private System.Windows.Forms.CheckBox chkLay;
        private System.Windows.Forms.RichTextBox txtInfo;
        private System.Windows.Forms.TextBox txtCurrencyBack;
        private System.Windows.Forms.TextBox txtCurrencyLay;
        private System.Windows.Forms.TextBox txtCurrencyBase;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;

        /// <summary>
        /// Default bookmakers. Their currencies prefill the currency boxes, and layBookmaker also
        /// supplies the bookmaker and commission of a laid outcome. Back outcomes are set to Unibet
        /// directly in CreateEmptyBet, not read from backBookmaker.
        /// </summary>
        BookmakerEnum backBookmaker = BookmakerEnum.Unibet, layBookmaker = BookmakerEnum.Betfair;
        /// <summary>
        /// Sport used for the lay commission lookup and stored on the bet's match.
        /// </summary>
        SportEnum sport = SportEnum.Soccer;

        private System.ComponentModel.IContainer components = null;

        public CalculatorForm()
        {
            InitializeComponent();

            this.Icon = ValnoLor.Client.Properties.Resources.ValnoLor;

            CreateDropdown();
            InitDefault();

            // Changes made inside the control reach the report without pressing Update.
            calculatorControl1.Updated += (sender, args) =>
                {
                    DisplayBet();
                };
        }

        void InitDefault()
        {
            // Each side uses the bookmaker's own currency setting and falls back to the global
            // currency when that setting is empty. The base box always shows the global currency.
            txtCurrencyBack.Text = Client.Properties.Settings.Current.BookmakerSettings.GetCurrency(backBookmaker);
            if (txtCurrencyBack.Text == "")
                txtCurrencyBack.Text = Client.Properties.Settings.Current.Currency;

            txtCurrencyLay.Text=  Client.Properties.Settings.Current.BookmakerSettings.GetCurrency(layBookmaker);
            if (txtCurrencyLay.Text == "")
                txtCurrencyLay.Text = Client.Properties.Settings.Current.Currency;

            txtCurrencyBase.Text = Client.Properties.Settings.Current.Currency;
        }

        void CreateDropdown()
        {
            var vals = Enum.GetValues(typeof(ArbTypeID));

            foreach (ArbTypeID val in vals)
            {
                // Values whose name ends in R, and the value -1, are left out of the list.
                if (val.ToString().EndsWith("R") || (int)val == -1)
                    continue;

                comboArbTypes.Items.Add(val);
            }

            // UpdateBet ignores the dropdown's selection, so the dropdown acts only as another
            // trigger for rebuilding the bet.
            comboArbTypes.SelectedIndex = 0;
        }

        void Dropdown_Update(object sender, EventArgs e)
        {
            UpdateBet();
        }

        void UpdateBet()
        {
            // The bet's shape comes only from the two check boxes.
            IBetEntityLight bet = CreateEmptyBet(chkThreeway.Checked,chkLay.Checked);
            SetBet(bet);

            DisplayBet();
        }

        void DisplayBet()
        {
            var bf = new StringBuilder();

            var wrap = calculatorControl1.BetWrapper;

            var arb = calculatorControl1.BetWrapper.Arb;
            bf.AppendLine(String.Format("ROI {0}%", arb.Value));

            var real = GetVerifiedArb();
            bf.AppendLine(String.Format("ROI {0}% for real", real.Value));

            // This is exact decimal equality, so any rounding difference, however small, shows as
            // INCORRECT.
            if (arb.Value == real.Value)
                bf.AppendLine("Correct");
            else
                bf.AppendLine("INCORRECT");

            // Writes one line per outcome, pairing the wrapper's bookmaker with the commission the
            // control's Arb holds at the same index.
            for(int i=0;i < wrap.NrOutcomes;i++)
            {
                bf.AppendLine(String.Format("{0} commission {1}%", wrap.Outcomes[i].Bookmaker,arb.Commissions[i]));
            }

            txtInfo.Text = bf.ToString();
            txtInfo.Highlight();
        }

        /// <summary>
        /// Builds a separate Arb from the control's current odds, back/lay flags, per-outcome
        /// roundings and stakes. It picks the risk-free market rule by outcome count, where 3 odds
        /// means three-way. Only indexes 0 to 2 are copied, so the result covers two or three
        /// outcomes.
        /// </summary>
        Arb GetVerifiedArb()
        {
            var org = Calculator.BetWrapper.Arb;

            var threeway = org.Odds.Length == 3;
            var currentMarket = new MarketRule(threeway ? ArbTypeID.RiskFree3Way : ArbTypeID.RiskFree2Way);

            var backOdds = new List<decimal>(org.Odds.Length);
            var backs = new List<bool>(org.Odds.Length);

            for (int i = 0; i < org.Odds.Length; i++)
            {
                backOdds.Add(org.Odds[i]);
                backs.Add(org.OddsIsBack[i]);
            }

            if (backs.Any(b => !b))
                throw new NotImplementedException("Fixa comission för utfallen");

            Arb real = new Arb(backOdds.ToArray(), backs.ToArray(), currentMarket);
            var roundings = new List<decimal>() { org.GetRounding(0), org.GetRounding(1) };
            if (threeway)
                roundings.Add(org.GetRounding(2));

            real.SetRounding(roundings.ToArray());

            real.Stake[0] = org.Stake[0];
            real.Stake[1] = org.Stake[1];

            if (threeway)
                real.Stake[2] = org.Stake[2];

            return real;
        }

        internal IBetEntityLight CreateEmptyBet(bool threeway, bool lay)
        {
            var bet = new ArbEntityLight();

            // The outcome count is the Last enum member plus one. The indexing below needs it to
            // be 3 for three-way and 2 for two-way.
            var nrOutcomes = threeway ? (int)ThreeWayOutcome.Last + 1 : (int)TwoWayOutcome.Last + 1;

            bet.Outcomes = new List<OddsEntityLight>[nrOutcomes];

            if (threeway)
            {
                // Three backs at 3.05 give implied probabilities of 3 × (1/3.05) ≈ 0.984, which is
                // below 1. With Lay checked, the third outcome becomes a lay at 3.1 instead.
                bet.Outcomes[0] = new List<OddsEntityLight>() { new OddsEntityLight() { Odds = 3.05M, Back = true, Outcome = OutcomeEnum.One.ToString() } };
                bet.Outcomes[1] = new List<OddsEntityLight>() { new OddsEntityLight() { Odds = 3.05M, Back = true, Outcome = OutcomeEnum.X.ToString() } };
                bet.Outcomes[2] = new List<OddsEntityLight>() { new OddsEntityLight() { Odds = lay ? 3.1M : 3.05M, Back = !lay, Outcome = OutcomeEnum.Two.ToString() } };
            }
            else {
                // Two backs at 2.05 sum to 2/2.05 ≈ 0.976. With Lay checked, the second outcome
                // becomes a lay at 1.9.
                bet.Outcomes[0] = new List<OddsEntityLight>() { new OddsEntityLight() { Odds = 2.05M, Back = true, Outcome = OutcomeEnum.One.ToString() } };
                bet.Outcomes[1] = new List<OddsEntityLight>() { new OddsEntityLight() { Odds = lay ? 1.9M : 2.05M, Back = !lay, Outcome = OutcomeEnum.Two.ToString() } };
            }
            // TopOutcomes holds the same objects as the first entry of each outcome list, so the
            // loop below updates both.
            bet.TopOutcomes = threeway ? 
                new OddsEntityLight[] { bet.Outcomes[0][0], bet.Outcomes[1][0], bet.Outcomes[2][0] } : 
                new OddsEntityLight[] { bet.Outcomes[0][0], bet.Outcomes[1][0] };

            bet.MatchID = "";
            bet.ArbID = Guid.NewGuid().ToString();
            bet.MarketType = "Win";

            // Outcomes[0][0] is handled first, so TopOutcomes[0].OddsType already equals
            // MarketType by the time a lay outcome reads it for the commission lookup.
            bet.Outcomes.ToList().ForEach(l => l.ForEach(o =>
            {
                o.OddsType = bet.MarketType;
                // Each outcome stays open for bets until twelve hours from now.
                o.LastBetDate = DateTime.Now.AddHours(12);
                if (o.Back)
                {
                    o.Bookie = BookmakerEnum.Unibet;
                    o.Bookmaker = BookmakerEnum.Unibet.ToString();
                } else
                {
                    o.Bookie = layBookmaker;
                    o.Bookmaker = layBookmaker.ToString();
                    // The looked-up value is divided by 100, so a setting of 5 is stored as 0.05.
                    o.Commission = Client.Properties.Settings.Current.BookmakerSettings.GetCommission(layBookmaker, sport, bet.TopOutcomes[0].OddsType) / 100M;
                }
            }));

            bet.CalculationGroup = threeway ? ArbTypeID.RiskFree3Way.ToString() : ArbTypeID.RiskFree2Way.ToString();
            bet.Match = new MatchEntityLight() { Sport = sport.ToString() };

            // In debug builds, checks that the last outcome, which is the laid one, received a
            // positive commission from the settings.
            if (chkLay.Checked)
                Debug.Assert(bet.Outcomes[nrOutcomes - 1][0].Commission > 0);

            return bet;
        }

        internal void SetBet(IBetEntityLight row)
        {
            // A new OddsOperator is passed with every bet.
            this.calculatorControl1.SetArb(row, new OddsOperator());
        }

        /// <summary>
        /// Exposes the embedded control. GetVerifiedArb reads the control's current Arb through
        /// this property.
        /// </summary>
        public ValnoLor.Client.Controls.CalculatorControl Calculator
        {
            get { return this.calculatorControl1; }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            UpdateBet();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout setup. The dropdown and both check boxes share Dropdown_Update, and the dropdown
        /// starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboArbTypes = new System.Windows.Forms.ComboBox();
            this.chkThreeway = new System.Windows.Forms.CheckBox();
            this.chkLay = new System.Windows.Forms.CheckBox();
            this.txtInfo = new System.Windows.Forms.RichTextBox();
            this.calculatorControl1 = new ValnoLor.Client.Controls.CalculatorControl();
            this.txtCurrencyBack = new System.Windows.Forms.TextBox();
            this.txtCurrencyLay = new System.Windows.Forms.TextBox();
            this.txtCurrencyBase = new System.Windows.Forms.TextBox();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // comboArbTypes
            // 
            this.comboArbTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboArbTypes.FormattingEnabled = true;
            this.comboArbTypes.Location = new System.Drawing.Point(12, 58);
            this.comboArbTypes.Name = "comboArbTypes";
            this.comboArbTypes.Size = new System.Drawing.Size(73, 21);
            this.comboArbTypes.TabIndex = 1;
            this.comboArbTypes.Visible = false;
            this.comboArbTypes.SelectedValueChanged += new System.EventHandler(this.Dropdown_Update);
            // 
            // chkThreeway
            // 
            this.chkThreeway.AutoSize = true;
            this.chkThreeway.Location = new System.Drawing.Point(12, 12);
            this.chkThreeway.Name = "chkThreeway";
            this.chkThreeway.Size = new System.Drawing.Size(73, 17);
            this.chkThreeway.TabIndex = 2;
            this.chkThreeway.Text = "Threeway";
            this.chkThreeway.UseVisualStyleBackColor = true;
            this.chkThreeway.CheckedChanged += new System.EventHandler(this.Dropdown_Update);
            // 
            // chkLay
            // 
            this.chkLay.AutoSize = true;
            this.chkLay.Location = new System.Drawing.Point(12, 35);
            this.chkLay.Name = "chkLay";
            this.chkLay.Size = new System.Drawing.Size(43, 17);
            this.chkLay.TabIndex = 3;
            this.chkLay.Text = "Lay";
            this.chkLay.UseVisualStyleBackColor = true;
            this.chkLay.CheckedChanged += new System.EventHandler(this.Dropdown_Update);
            // 
            // txtInfo
            // 
            this.txtInfo.BackColor = System.Drawing.SystemColors.ControlLight;
            this.txtInfo.Location = new System.Drawing.Point(12, 243);
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.ReadOnly = true;
            this.txtInfo.Size = new System.Drawing.Size(321, 127);
            this.txtInfo.TabIndex = 4;
            this.txtInfo.Text = "";
            // 
            // calculatorControl1
            // 
            this.calculatorControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.calculatorControl1.Location = new System.Drawing.Point(12, 85);
            this.calculatorControl1.Name = "calculatorControl1";
            this.calculatorControl1.Size = new System.Drawing.Size(285, 152);
            this.calculatorControl1.TabIndex = 0;
            // 
            // txtCurrencyBack
            // 
            this.txtCurrencyBack.Location = new System.Drawing.Point(117, 10);
            this.txtCurrencyBack.MaxLength = 3;
            this.txtCurrencyBack.Name = "txtCurrencyBack";
            this.txtCurrencyBack.Size = new System.Drawing.Size(30, 20);
            this.txtCurrencyBack.TabIndex = 5;
            // 
            // txtCurrencyLay
            // 
            this.txtCurrencyLay.Location = new System.Drawing.Point(117, 34);
            this.txtCurrencyLay.MaxLength = 3;
            this.txtCurrencyLay.Name = "txtCurrencyLay";
            this.txtCurrencyLay.Size = new System.Drawing.Size(30, 20);
            this.txtCurrencyLay.TabIndex = 6;
            this.txtCurrencyLay.Text = " ";
            // 
            // txtCurrencyBase
            // 
            this.txtCurrencyBase.Location = new System.Drawing.Point(117, 58);
            this.txtCurrencyBase.MaxLength = 3;
            this.txtCurrencyBase.Name = "txtCurrencyBase";
            this.txtCurrencyBase.Size = new System.Drawing.Size(30, 20);
            this.txtCurrencyBase.TabIndex = 7;
            this.txtCurrencyBase.Text = " ";
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(239, 56);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(58, 23);
            this.btnUpdate.TabIndex = 8;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(153, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Back currency";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(153, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Lay currency";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(153, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Base currency";
            // 
            // CalculatorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(377, 382);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.txtCurrencyBase);
            this.Controls.Add(this.txtCurrencyLay);
            this.Controls.Add(this.txtCurrencyBack);
            this.Controls.Add(this.txtInfo);
            this.Controls.Add(this.chkLay);
            this.Controls.Add(this.chkThreeway);
            this.Controls.Add(this.comboArbTypes);
            this.Controls.Add(this.calculatorControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "CalculatorForm";
            this.Text = "CalculatorForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
