namespace BetLog
{
    partial class ConfirmBetForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.chkAlwaysShow = new DevExpress.XtraEditors.CheckEdit();
            this.linkFAQ = new DevExpress.XtraEditors.HyperLinkEdit();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.outcome1 = new BetLog.OutcomeControl();
            this.outcome2 = new BetLog.OutcomeControl();
            this.outcome3 = new BetLog.OutcomeControl();
            ((System.ComponentModel.ISupportInitialize)(this.chkAlwaysShow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkFAQ.Properties)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnConfirm
            // 
            this.btnConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfirm.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnConfirm.Location = new System.Drawing.Point(72, 135);
            this.btnConfirm.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(75, 23);
            this.btnConfirm.TabIndex = 3;
            this.btnConfirm.Text = "&Ok";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(155, 135);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "&Cancel";
            // 
            // chkAlwaysShow
            // 
            this.chkAlwaysShow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkAlwaysShow.EditValue = true;
            this.chkAlwaysShow.Location = new System.Drawing.Point(11, 108);
            this.chkAlwaysShow.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.chkAlwaysShow.Name = "chkAlwaysShow";
            this.chkAlwaysShow.Properties.Caption = "Always show this window";
            this.chkAlwaysShow.Size = new System.Drawing.Size(221, 19);
            this.chkAlwaysShow.TabIndex = 999;
            this.chkAlwaysShow.TabStop = false;
            this.chkAlwaysShow.ToolTip = "Untick to prevent this confirmation on future bets. Can be enabled again in options.";
            this.chkAlwaysShow.Visible = false;
            // 
            // linkFAQ
            // 
            this.linkFAQ.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkFAQ.EditValue = "How to log your bets";
            this.linkFAQ.Location = new System.Drawing.Point(13, 82);
            this.linkFAQ.Name = "linkFAQ";
            this.linkFAQ.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.linkFAQ.Properties.Appearance.Options.UseBackColor = true;
            this.linkFAQ.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.linkFAQ.Size = new System.Drawing.Size(220, 18);
            this.linkFAQ.TabIndex = 10;
            this.linkFAQ.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.linkFAQ_OpenLink);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.outcome1);
            this.flowLayoutPanel1.Controls.Add(this.outcome2);
            this.flowLayoutPanel1.Controls.Add(this.outcome3);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(10, 12);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(412, 66);
            this.flowLayoutPanel1.TabIndex = 1001;
            // 
            // outcome1
            // 
            this.outcome1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.outcome1.Label = "Bet 1";
            this.outcome1.LabelVisible = true;
            this.outcome1.Location = new System.Drawing.Point(0, 0);
            this.outcome1.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.outcome1.Name = "outcome1";
            this.outcome1.OddsFormat = "##0.00#";
            this.outcome1.Size = new System.Drawing.Size(124, 61);
            this.outcome1.Stake = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.outcome1.TabIndex = 0;
            // 
            // outcome2
            // 
            this.outcome2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.outcome2.Label = "Bet 1";
            this.outcome2.LabelVisible = true;
            this.outcome2.Location = new System.Drawing.Point(138, 0);
            this.outcome2.Margin = new System.Windows.Forms.Padding(4, 0, 10, 0);
            this.outcome2.Name = "outcome2";
            this.outcome2.OddsFormat = "##0.00#";
            this.outcome2.Size = new System.Drawing.Size(124, 61);
            this.outcome2.Stake = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.outcome2.TabIndex = 0;
            // 
            // outcome3
            // 
            this.outcome3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.outcome3.Label = "Bet 1";
            this.outcome3.LabelVisible = true;
            this.outcome3.Location = new System.Drawing.Point(276, 0);
            this.outcome3.Margin = new System.Windows.Forms.Padding(4, 0, 10, 0);
            this.outcome3.Name = "outcome3";
            this.outcome3.OddsFormat = "##0.00#";
            this.outcome3.Size = new System.Drawing.Size(124, 61);
            this.outcome3.Stake = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.outcome3.TabIndex = 0;
            // 
            // ConfirmBetForm
            // 
            this.AcceptButton = this.btnConfirm;
            this.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(243, 172);
            this.ControlBox = false;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.linkFAQ);
            this.Controls.Add(this.chkAlwaysShow);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "ConfirmBetForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Confirm placed bet";
            this.Shown += new System.EventHandler(this.ConfirmBetForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.chkAlwaysShow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkFAQ.Properties)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnConfirm;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.CheckEdit chkAlwaysShow;
        private DevExpress.XtraEditors.HyperLinkEdit linkFAQ;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private OutcomeControl outcome1;
        private OutcomeControl outcome2;
        private OutcomeControl outcome3;
    }
}
