namespace ValnoLor.Client.Controls
{
    partial class BetfairBet
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblUsername = new DevExpress.XtraEditors.LabelControl();
            this.lblBalance = new DevExpress.XtraEditors.LabelControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.chkConfirmBets = new System.Windows.Forms.CheckBox();
            this.lblWarning = new DevExpress.XtraEditors.LabelControl();
            this.lblInfo = new DevExpress.XtraEditors.LabelControl();
            this.lblParticipantMarketNames = new System.Windows.Forms.Label();
            this.btnTest1 = new DevExpress.XtraEditors.SimpleButton();
            this.btnTest2 = new DevExpress.XtraEditors.SimpleButton();
            this.btnTest3 = new DevExpress.XtraEditors.SimpleButton();
            this.btnTest4 = new DevExpress.XtraEditors.SimpleButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblRunnerName = new System.Windows.Forms.Label();
            this.betfairOdds5 = new BetfairOdds();
            this.betfairOdds4 = new BetfairOdds();
            this.betfairOdds3 = new BetfairOdds();
            this.betfairOdds2 = new BetfairOdds();
            this.betfairOdds1 = new BetfairOdds();
            this.betfairOddsCaptions1 = new BetfairOddsCaptions();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblUsername
            // 
            this.lblUsername.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblUsername.Location = new System.Drawing.Point(431, 15);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(117, 13);
            this.lblUsername.TabIndex = 1000;
            this.lblUsername.TabStop = true;
            this.lblUsername.Text = "Logged in as SampleUser";
            // 
            // lblBalance
            // 
            this.lblBalance.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblBalance.Location = new System.Drawing.Point(431, 37);
            this.lblBalance.Name = "lblBalance";
            this.lblBalance.Size = new System.Drawing.Size(85, 13);
            this.lblBalance.TabIndex = 1001;
            this.lblBalance.TabStop = true;
            this.lblBalance.Text = "Balance: 666 USD";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.FromArgb(39, 58, 71);
            this.panel1.Controls.Add(this.labelControl1);
            this.panel1.Controls.Add(this.lblUsername);
            this.panel1.Controls.Add(this.lblBalance);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(816, 69);
            this.panel1.TabIndex = 1009;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControl1.Location = new System.Drawing.Point(26, 15);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(32, 13);
            this.labelControl1.TabIndex = 1002;
            this.labelControl1.TabStop = true;
            this.labelControl1.Text = "Betfair";
            // 
            // chkConfirmBets
            // 
            this.chkConfirmBets.AutoSize = true;
            this.chkConfirmBets.Checked = true;
            this.chkConfirmBets.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkConfirmBets.Location = new System.Drawing.Point(64, 333);
            this.chkConfirmBets.Name = "chkConfirmBets";
            this.chkConfirmBets.Size = new System.Drawing.Size(158, 17);
            this.chkConfirmBets.TabIndex = 1010;
            this.chkConfirmBets.Text = "Confirm bets before placing";
            this.chkConfirmBets.UseVisualStyleBackColor = true;
            this.chkConfirmBets.CheckedChanged += new System.EventHandler(this.chkConfirmBets_CheckedChanged);
            // 
            // lblWarning
            // 
            this.lblWarning.Appearance.BackColor = System.Drawing.Color.White;
            this.lblWarning.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblWarning.Appearance.ForeColor = System.Drawing.Color.Red;
            this.lblWarning.Location = new System.Drawing.Point(64, 356);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(185, 13);
            this.lblWarning.TabIndex = 1011;
            this.lblWarning.Text = "Warnings here      Warnings here ";
            // 
            // lblInfo
            // 
            this.lblInfo.Appearance.BackColor = System.Drawing.Color.White;
            this.lblInfo.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblInfo.Appearance.ForeColor = System.Drawing.Color.ForestGreen;
            this.lblInfo.Location = new System.Drawing.Point(64, 356);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(97, 13);
            this.lblInfo.TabIndex = 1012;
            this.lblInfo.Text = "Information here";
            // 
            // lblParticipantMarketNames
            // 
            this.lblParticipantMarketNames.AutoSize = true;
            this.lblParticipantMarketNames.BackColor = System.Drawing.Color.White;
            this.lblParticipantMarketNames.Location = new System.Drawing.Point(3, 0);
            this.lblParticipantMarketNames.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblParticipantMarketNames.Name = "lblParticipantMarketNames";
            this.lblParticipantMarketNames.Size = new System.Drawing.Size(188, 13);
            this.lblParticipantMarketNames.TabIndex = 1013;
            this.lblParticipantMarketNames.Text = "Liverpool v Tottenham - Match Odds -";
            // 
            // btnTest1
            // 
            this.btnTest1.Location = new System.Drawing.Point(62, 385);
            this.btnTest1.Name = "btnTest1";
            this.btnTest1.Size = new System.Drawing.Size(46, 23);
            this.btnTest1.TabIndex = 1014;
            this.btnTest1.Text = "warn";
            this.btnTest1.Visible = false;
            this.btnTest1.Click += new System.EventHandler(this.btnTest1_Click);
            // 
            // btnTest2
            // 
            this.btnTest2.Location = new System.Drawing.Point(113, 385);
            this.btnTest2.Name = "btnTest2";
            this.btnTest2.Size = new System.Drawing.Size(46, 23);
            this.btnTest2.TabIndex = 1015;
            this.btnTest2.Text = "info";
            this.btnTest2.Visible = false;
            this.btnTest2.Click += new System.EventHandler(this.btnTest2_Click);
            // 
            // btnTest3
            // 
            this.btnTest3.Location = new System.Drawing.Point(165, 385);
            this.btnTest3.Name = "btnTest3";
            this.btnTest3.Size = new System.Drawing.Size(46, 23);
            this.btnTest3.TabIndex = 1016;
            this.btnTest3.Text = "change";
            this.btnTest3.Visible = false;
            this.btnTest3.Click += new System.EventHandler(this.btnTest3_Click);
            // 
            // btnTest4
            // 
            this.btnTest4.Location = new System.Drawing.Point(217, 385);
            this.btnTest4.Name = "btnTest4";
            this.btnTest4.Size = new System.Drawing.Size(46, 23);
            this.btnTest4.TabIndex = 1017;
            this.btnTest4.Text = "dissap";
            this.btnTest4.Visible = false;
            this.btnTest4.Click += new System.EventHandler(this.btnTest4_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.lblParticipantMarketNames);
            this.flowLayoutPanel1.Controls.Add(this.lblRunnerName);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(256, 333);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(2000, 17);
            this.flowLayoutPanel1.TabIndex = 1018;
            // 
            // lblRunnerName
            // 
            this.lblRunnerName.AutoSize = true;
            this.lblRunnerName.BackColor = System.Drawing.Color.White;
            this.lblRunnerName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblRunnerName.Location = new System.Drawing.Point(191, 0);
            this.lblRunnerName.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblRunnerName.Name = "lblRunnerName";
            this.lblRunnerName.Size = new System.Drawing.Size(59, 13);
            this.lblRunnerName.TabIndex = 1014;
            this.lblRunnerName.Text = "Liverpool";
            // 
            // betfairOdds5
            // 
            this.betfairOdds5.BetfairBet = null;
            this.betfairOdds5.ConfirmBets = false;
            this.betfairOdds5.DisplayArb = null;
            this.betfairOdds5.Info = null;
            this.betfairOdds5.LayBet = true;
            this.betfairOdds5.Location = new System.Drawing.Point(456, 89);
            this.betfairOdds5.Name = "betfairOdds5";
            this.betfairOdds5.SelectedBet = false;
            this.betfairOdds5.Size = new System.Drawing.Size(92, 235);
            this.betfairOdds5.TabIndex = 1008;
            this.betfairOdds5.Warning = null;
            // 
            // betfairOdds4
            // 
            this.betfairOdds4.BetfairBet = null;
            this.betfairOdds4.ConfirmBets = false;
            this.betfairOdds4.DisplayArb = null;
            this.betfairOdds4.Info = null;
            this.betfairOdds4.LayBet = true;
            this.betfairOdds4.Location = new System.Drawing.Point(358, 89);
            this.betfairOdds4.Name = "betfairOdds4";
            this.betfairOdds4.SelectedBet = false;
            this.betfairOdds4.Size = new System.Drawing.Size(92, 235);
            this.betfairOdds4.TabIndex = 1007;
            this.betfairOdds4.Warning = null;
            // 
            // betfairOdds3
            // 
            this.betfairOdds3.BetfairBet = null;
            this.betfairOdds3.ConfirmBets = false;
            this.betfairOdds3.DisplayArb = null;
            this.betfairOdds3.Info = null;
            this.betfairOdds3.LayBet = true;
            this.betfairOdds3.Location = new System.Drawing.Point(260, 89);
            this.betfairOdds3.Name = "betfairOdds3";
            this.betfairOdds3.SelectedBet = false;
            this.betfairOdds3.Size = new System.Drawing.Size(92, 235);
            this.betfairOdds3.TabIndex = 1006;
            this.betfairOdds3.Warning = null;
            // 
            // betfairOdds2
            // 
            this.betfairOdds2.BetfairBet = null;
            this.betfairOdds2.ConfirmBets = false;
            this.betfairOdds2.DisplayArb = null;
            this.betfairOdds2.Info = null;
            this.betfairOdds2.LayBet = true;
            this.betfairOdds2.Location = new System.Drawing.Point(162, 89);
            this.betfairOdds2.Name = "betfairOdds2";
            this.betfairOdds2.SelectedBet = false;
            this.betfairOdds2.Size = new System.Drawing.Size(92, 235);
            this.betfairOdds2.TabIndex = 1005;
            this.betfairOdds2.Warning = null;
            // 
            // betfairOdds1
            // 
            this.betfairOdds1.BetfairBet = null;
            this.betfairOdds1.ConfirmBets = false;
            this.betfairOdds1.DisplayArb = null;
            this.betfairOdds1.Info = null;
            this.betfairOdds1.LayBet = true;
            this.betfairOdds1.Location = new System.Drawing.Point(64, 89);
            this.betfairOdds1.Name = "betfairOdds1";
            this.betfairOdds1.SelectedBet = true;
            this.betfairOdds1.Size = new System.Drawing.Size(92, 235);
            this.betfairOdds1.TabIndex = 1004;
            this.betfairOdds1.Warning = null;
            // 
            // betfairOddsCaptions1
            // 
            this.betfairOddsCaptions1.BackColor = System.Drawing.Color.Transparent;
            this.betfairOddsCaptions1.Location = new System.Drawing.Point(3, 89);
            this.betfairOddsCaptions1.Name = "betfairOddsCaptions1";
            this.betfairOddsCaptions1.Size = new System.Drawing.Size(55, 235);
            this.betfairOddsCaptions1.TabIndex = 1003;
            // 
            // BetfairBet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.btnTest4);
            this.Controls.Add(this.btnTest3);
            this.Controls.Add(this.btnTest2);
            this.Controls.Add(this.btnTest1);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblWarning);
            this.Controls.Add(this.chkConfirmBets);
            this.Controls.Add(this.betfairOdds5);
            this.Controls.Add(this.betfairOdds4);
            this.Controls.Add(this.betfairOdds3);
            this.Controls.Add(this.betfairOdds2);
            this.Controls.Add(this.betfairOdds1);
            this.Controls.Add(this.betfairOddsCaptions1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "BetfairBet";
            this.Size = new System.Drawing.Size(816, 415);
            this.ParentChanged += new System.EventHandler(this.BetfairBet_ParentChanged);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.LabelControl lblUsername;
        private DevExpress.XtraEditors.LabelControl lblBalance;
        private BetfairOddsCaptions betfairOddsCaptions1;
        private BetfairOdds betfairOdds1;
        private BetfairOdds betfairOdds2;
        private BetfairOdds betfairOdds3;
        private BetfairOdds betfairOdds4;
        private BetfairOdds betfairOdds5;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chkConfirmBets;
        private DevExpress.XtraEditors.LabelControl lblWarning;
        private DevExpress.XtraEditors.LabelControl lblInfo;
        private System.Windows.Forms.Label lblParticipantMarketNames;
        private DevExpress.XtraEditors.SimpleButton btnTest1;
        private DevExpress.XtraEditors.SimpleButton btnTest2;
        private DevExpress.XtraEditors.SimpleButton btnTest3;
        private DevExpress.XtraEditors.SimpleButton btnTest4;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label lblRunnerName;
    }
}
