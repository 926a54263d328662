namespace ValnoLor.Client.Controls
{
    partial class BetfairOddsCaptions
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.rowOdds = new System.Windows.Forms.Panel();
            this.labelAvailable = new DevExpress.XtraEditors.LabelControl();
            this.labelOdds = new DevExpress.XtraEditors.LabelControl();
            this.rowLiability = new System.Windows.Forms.Panel();
            this.labelLiability = new DevExpress.XtraEditors.LabelControl();
            this.rowStake = new System.Windows.Forms.Panel();
            this.labelBet = new DevExpress.XtraEditors.LabelControl();
            this.rowArb = new System.Windows.Forms.Panel();
            this.labelProfit = new DevExpress.XtraEditors.LabelControl();
            this.labelArb = new DevExpress.XtraEditors.LabelControl();
            this.rowOdds.SuspendLayout();
            this.rowLiability.SuspendLayout();
            this.rowStake.SuspendLayout();
            this.rowArb.SuspendLayout();
            this.SuspendLayout();
            // 
            // rowOdds
            // 
            this.rowOdds.BackColor = System.Drawing.Color.Transparent;
            this.rowOdds.Controls.Add(this.labelAvailable);
            this.rowOdds.Controls.Add(this.labelOdds);
            this.rowOdds.Location = new System.Drawing.Point(-3, 8);
            this.rowOdds.Name = "rowOdds";
            this.rowOdds.Size = new System.Drawing.Size(61, 51);
            this.rowOdds.TabIndex = 1037;
            // 
            // labelAvailable
            // 
            this.labelAvailable.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelAvailable.Location = new System.Drawing.Point(5, 29);
            this.labelAvailable.Name = "labelAvailable";
            this.labelAvailable.Size = new System.Drawing.Size(82, 13);
            this.labelAvailable.TabIndex = 1028;
            this.labelAvailable.Text = "Available";
            // 
            // labelOdds
            // 
            this.labelOdds.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelOdds.Location = new System.Drawing.Point(6, 9);
            this.labelOdds.Name = "labelOdds";
            this.labelOdds.Size = new System.Drawing.Size(46, 13);
            this.labelOdds.TabIndex = 1027;
            this.labelOdds.Text = "Odds";
            // 
            // rowLiability
            // 
            this.rowLiability.Controls.Add(this.labelLiability);
            this.rowLiability.Location = new System.Drawing.Point(-3, 81);
            this.rowLiability.Name = "rowLiability";
            this.rowLiability.Size = new System.Drawing.Size(61, 24);
            this.rowLiability.TabIndex = 1039;
            // 
            // labelLiability
            // 
            this.labelLiability.Location = new System.Drawing.Point(5, 5);
            this.labelLiability.Name = "labelLiability";
            this.labelLiability.Size = new System.Drawing.Size(35, 13);
            this.labelLiability.TabIndex = 1031;
            this.labelLiability.Text = "Liability";
            // 
            // rowStake
            // 
            this.rowStake.Controls.Add(this.labelBet);
            this.rowStake.Location = new System.Drawing.Point(-3, 58);
            this.rowStake.Name = "rowStake";
            this.rowStake.Size = new System.Drawing.Size(61, 24);
            this.rowStake.TabIndex = 1038;
            // 
            // labelBet
            // 
            this.labelBet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelBet.Location = new System.Drawing.Point(6, 4);
            this.labelBet.Name = "labelBet";
            this.labelBet.Size = new System.Drawing.Size(46, 13);
            this.labelBet.TabIndex = 1034;
            this.labelBet.Text = "Lay";
            // 
            // rowArb
            // 
            this.rowArb.BackColor = System.Drawing.Color.Transparent;
            this.rowArb.Controls.Add(this.labelProfit);
            this.rowArb.Controls.Add(this.labelArb);
            this.rowArb.Location = new System.Drawing.Point(-3, 104);
            this.rowArb.Name = "rowArb";
            this.rowArb.Size = new System.Drawing.Size(61, 36);
            this.rowArb.TabIndex = 1038;
            // 
            // labelProfit
            // 
            this.labelProfit.Location = new System.Drawing.Point(5, 22);
            this.labelProfit.Name = "labelProfit";
            this.labelProfit.Size = new System.Drawing.Size(26, 13);
            this.labelProfit.TabIndex = 1024;
            this.labelProfit.Text = "Profit";
            // 
            // labelArb
            // 
            this.labelArb.Location = new System.Drawing.Point(5, 5);
            this.labelArb.Name = "labelArb";
            this.labelArb.Size = new System.Drawing.Size(17, 13);
            this.labelArb.TabIndex = 1008;
            this.labelArb.Text = "Arb";
            // 
            // BetfairOddsCaptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.rowArb);
            this.Controls.Add(this.rowOdds);
            this.Controls.Add(this.rowLiability);
            this.Controls.Add(this.rowStake);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "BetfairOddsCaptions";
            this.Size = new System.Drawing.Size(59, 235);
            this.rowOdds.ResumeLayout(false);
            this.rowLiability.ResumeLayout(false);
            this.rowLiability.PerformLayout();
            this.rowStake.ResumeLayout(false);
            this.rowArb.ResumeLayout(false);
            this.rowArb.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel rowOdds;
        private System.Windows.Forms.Panel rowLiability;
        private DevExpress.XtraEditors.LabelControl labelLiability;
        private System.Windows.Forms.Panel rowStake;
        private DevExpress.XtraEditors.LabelControl labelBet;
        private DevExpress.XtraEditors.LabelControl labelAvailable;
        private DevExpress.XtraEditors.LabelControl labelOdds;
        private System.Windows.Forms.Panel rowArb;
        private DevExpress.XtraEditors.LabelControl labelProfit;
        private DevExpress.XtraEditors.LabelControl labelArb;
    }
}
