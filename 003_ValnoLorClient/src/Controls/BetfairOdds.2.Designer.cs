namespace ValnoLor.Client.Controls
{
    partial class BetfairOdds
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            this.rowOdds = new System.Windows.Forms.Panel();
            this.labelBetBg = new System.Windows.Forms.Panel();
            this.lblOdds = new DevExpress.XtraEditors.LabelControl();
            this.lblAvailable = new DevExpress.XtraEditors.LabelControl();
            this.rowLiability = new System.Windows.Forms.Panel();
            this.lblLiability = new System.Windows.Forms.Label();
            this.lblLiabilityCurrency = new DevExpress.XtraEditors.LabelControl();
            this.spinLiability = new DevExpress.XtraEditors.SpinEdit();
            this.rowStake = new System.Windows.Forms.Panel();
            this.lblStake = new System.Windows.Forms.Label();
            this.lblStakeCurrency = new DevExpress.XtraEditors.LabelControl();
            this.spinBet = new DevExpress.XtraEditors.SpinEdit();
            this.rowArb = new System.Windows.Forms.Panel();
            this.lblWin = new DevExpress.XtraEditors.LabelControl();
            this.lblArb = new DevExpress.XtraEditors.LabelControl();
            this.btnPlaceBet = new DevExpress.XtraEditors.LabelControl();
            this.btnConfirmBet = new DevExpress.XtraEditors.LabelControl();
            this.btnEditBet = new DevExpress.XtraEditors.LabelControl();
            this.rowOdds.SuspendLayout();
            this.labelBetBg.SuspendLayout();
            this.rowLiability.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinLiability.Properties)).BeginInit();
            this.rowStake.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinBet.Properties)).BeginInit();
            this.rowArb.SuspendLayout();
            this.SuspendLayout();
            // 
            // rowOdds
            // 
            this.rowOdds.BackColor = System.Drawing.Color.Transparent;
            this.rowOdds.Controls.Add(this.labelBetBg);
            this.rowOdds.Location = new System.Drawing.Point(0, 8);
            this.rowOdds.Name = "rowOdds";
            this.rowOdds.Size = new System.Drawing.Size(99, 51);
            this.rowOdds.TabIndex = 1037;
            // 
            // labelBetBg
            // 
            this.labelBetBg.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(169)))), ((int)(((byte)(186)))));
            this.labelBetBg.Controls.Add(this.lblOdds);
            this.labelBetBg.Controls.Add(this.lblAvailable);
            this.labelBetBg.Location = new System.Drawing.Point(11, 3);
            this.labelBetBg.Name = "labelBetBg";
            this.labelBetBg.Size = new System.Drawing.Size(69, 48);
            this.labelBetBg.TabIndex = 1030;
            // 
            // lblOdds
            // 
            this.lblOdds.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblOdds.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblOdds.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblOdds.Location = new System.Drawing.Point(1, 8);
            this.lblOdds.Name = "lblOdds";
            this.lblOdds.Size = new System.Drawing.Size(67, 13);
            this.lblOdds.TabIndex = 1007;
            this.lblOdds.Text = "1.53";
            // 
            // lblAvailable
            // 
            this.lblAvailable.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblAvailable.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblAvailable.Location = new System.Drawing.Point(2, 27);
            this.lblAvailable.Name = "lblAvailable";
            this.lblAvailable.Size = new System.Drawing.Size(67, 13);
            this.lblAvailable.TabIndex = 1006;
            this.lblAvailable.Text = "? USD";
            // 
            // rowLiability
            // 
            this.rowLiability.Controls.Add(this.lblLiability);
            this.rowLiability.Controls.Add(this.lblLiabilityCurrency);
            this.rowLiability.Controls.Add(this.spinLiability);
            this.rowLiability.Location = new System.Drawing.Point(0, 81);
            this.rowLiability.Name = "rowLiability";
            this.rowLiability.Size = new System.Drawing.Size(99, 24);
            this.rowLiability.TabIndex = 1039;
            // 
            // lblLiability
            // 
            this.lblLiability.AutoSize = true;
            this.lblLiability.Location = new System.Drawing.Point(4, 10);
            this.lblLiability.Name = "lblLiability";
            this.lblLiability.Size = new System.Drawing.Size(35, 13);
            this.lblLiability.TabIndex = 1040;
            this.lblLiability.Text = "label2";
            // 
            // lblLiabilityCurrency
            // 
            this.lblLiabilityCurrency.Location = new System.Drawing.Point(70, 10);
            this.lblLiabilityCurrency.Name = "lblLiabilityCurrency";
            this.lblLiabilityCurrency.Size = new System.Drawing.Size(20, 13);
            this.lblLiabilityCurrency.TabIndex = 1039;
            this.lblLiabilityCurrency.Text = "USD";
            // 
            // spinLiability
            // 
            this.spinLiability.EditValue = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.spinLiability.Location = new System.Drawing.Point(4, 7);
            this.spinLiability.Name = "spinLiability";
            this.spinLiability.Properties.Appearance.Options.UseTextOptions = true;
            this.spinLiability.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.spinLiability.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, null, 5, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, null, null, null, true)});
            this.spinLiability.Properties.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.spinLiability.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.spinLiability.Properties.Mask.EditMask = "(\\d+)?(\\.\\d{0,2})?";
            this.spinLiability.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.spinLiability.Properties.Mask.ShowPlaceHolders = false;
            this.spinLiability.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.spinLiability.Properties.MaxValue = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.spinLiability.Size = new System.Drawing.Size(60, 20);
            this.spinLiability.TabIndex = 1032;
            this.spinLiability.ToolTip = "The potential loss";
            this.spinLiability.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.spinLiability_Spin);
            this.spinLiability.KeyDown += new System.Windows.Forms.KeyEventHandler(this.spinLiability_KeyDown);
            this.spinLiability.Leave += new System.EventHandler(this.spinLiability_Leave);
            // 
            // rowStake
            // 
            this.rowStake.Controls.Add(this.lblStake);
            this.rowStake.Controls.Add(this.lblStakeCurrency);
            this.rowStake.Controls.Add(this.spinBet);
            this.rowStake.Location = new System.Drawing.Point(0, 58);
            this.rowStake.Name = "rowStake";
            this.rowStake.Size = new System.Drawing.Size(99, 24);
            this.rowStake.TabIndex = 1038;
            // 
            // lblStake
            // 
            this.lblStake.AutoSize = true;
            this.lblStake.Location = new System.Drawing.Point(4, 7);
            this.lblStake.Name = "lblStake";
            this.lblStake.Size = new System.Drawing.Size(35, 13);
            this.lblStake.TabIndex = 1039;
            this.lblStake.Text = "label1";
            // 
            // lblStakeCurrency
            // 
            this.lblStakeCurrency.Location = new System.Drawing.Point(69, 7);
            this.lblStakeCurrency.Name = "lblStakeCurrency";
            this.lblStakeCurrency.Size = new System.Drawing.Size(20, 13);
            this.lblStakeCurrency.TabIndex = 1038;
            this.lblStakeCurrency.Text = "USD";
            // 
            // spinBet
            // 
            this.spinBet.EditValue = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.spinBet.Location = new System.Drawing.Point(3, 4);
            this.spinBet.Name = "spinBet";
            this.spinBet.Properties.Appearance.Options.UseTextOptions = true;
            this.spinBet.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.spinBet.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, null, 5, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, null, null, null, true)});
            this.spinBet.Properties.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.spinBet.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.spinBet.Properties.Mask.EditMask = "(\\d+)?(\\.\\d{0,2})?";
            this.spinBet.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.spinBet.Properties.Mask.ShowPlaceHolders = false;
            this.spinBet.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.spinBet.Properties.MaxValue = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.spinBet.Size = new System.Drawing.Size(60, 20);
            this.spinBet.TabIndex = 1036;
            this.spinBet.ToolTip = "The bet stake";
            this.spinBet.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.spinBet_Spin);
            this.spinBet.KeyDown += new System.Windows.Forms.KeyEventHandler(this.spinBet_KeyDown);
            this.spinBet.Leave += new System.EventHandler(this.spinBet_Leave);
            // 
            // rowArb
            // 
            this.rowArb.BackColor = System.Drawing.Color.Transparent;
            this.rowArb.Controls.Add(this.lblWin);
            this.rowArb.Controls.Add(this.lblArb);
            this.rowArb.Location = new System.Drawing.Point(0, 104);
            this.rowArb.Name = "rowArb";
            this.rowArb.Size = new System.Drawing.Size(99, 36);
            this.rowArb.TabIndex = 1038;
            // 
            // lblWin
            // 
            this.lblWin.Location = new System.Drawing.Point(5, 23);
            this.lblWin.Name = "lblWin";
            this.lblWin.Size = new System.Drawing.Size(12, 13);
            this.lblWin.TabIndex = 1023;
            this.lblWin.Text = "23";
            this.lblWin.ToolTip = "The profit received on this outcome";
            // 
            // lblArb
            // 
            this.lblArb.Location = new System.Drawing.Point(5, 6);
            this.lblArb.Name = "lblArb";
            this.lblArb.Size = new System.Drawing.Size(33, 13);
            this.lblArb.TabIndex = 1007;
            this.lblArb.Text = "22.2%";
            // 
            // btnPlaceBet
            // 
            this.btnPlaceBet.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnPlaceBet.Appearance.HoverImage = global::ValnoLor.Client.Properties.Resources.BetfairButtonHover;
            this.btnPlaceBet.Appearance.Image = global::ValnoLor.Client.Properties.Resources.BetfairButton;
            this.btnPlaceBet.Appearance.PressedImage = global::ValnoLor.Client.Properties.Resources.BetfairButtonHover;
            this.btnPlaceBet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.btnPlaceBet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnPlaceBet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.btnPlaceBet.Location = new System.Drawing.Point(7, 160);
            this.btnPlaceBet.Name = "btnPlaceBet";
            this.btnPlaceBet.Size = new System.Drawing.Size(76, 28);
            this.btnPlaceBet.TabIndex = 1041;
            this.btnPlaceBet.Text = "Place bet";
            this.btnPlaceBet.Click += new System.EventHandler(this.btnPlaceBet_Click);
            // 
            // btnConfirmBet
            // 
            this.btnConfirmBet.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnConfirmBet.Appearance.HoverImage = global::ValnoLor.Client.Properties.Resources.BetfairButtonHover;
            this.btnConfirmBet.Appearance.Image = global::ValnoLor.Client.Properties.Resources.BetfairButton;
            this.btnConfirmBet.Appearance.PressedImage = global::ValnoLor.Client.Properties.Resources.BetfairButtonHover;
            this.btnConfirmBet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.btnConfirmBet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnConfirmBet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.btnConfirmBet.Location = new System.Drawing.Point(7, 194);
            this.btnConfirmBet.Name = "btnConfirmBet";
            this.btnConfirmBet.Size = new System.Drawing.Size(76, 28);
            this.btnConfirmBet.TabIndex = 1042;
            this.btnConfirmBet.Text = "Confirm bet";
            this.btnConfirmBet.Visible = false;
            this.btnConfirmBet.Click += new System.EventHandler(this.btnConfirmBet_Click);
            // 
            // btnEditBet
            // 
            this.btnEditBet.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnEditBet.Appearance.HoverImage = global::ValnoLor.Client.Properties.Resources.BetfairButtonCancelHover;
            this.btnEditBet.Appearance.Image = global::ValnoLor.Client.Properties.Resources.BetfairButtonCancel;
            this.btnEditBet.Appearance.PressedImage = global::ValnoLor.Client.Properties.Resources.BetfairButtonHover;
            this.btnEditBet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.btnEditBet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnEditBet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.btnEditBet.Location = new System.Drawing.Point(7, 160);
            this.btnEditBet.Name = "btnEditBet";
            this.btnEditBet.Size = new System.Drawing.Size(76, 28);
            this.btnEditBet.TabIndex = 1043;
            this.btnEditBet.Text = "Edit bet";
            this.btnEditBet.Visible = false;
            this.btnEditBet.Click += new System.EventHandler(this.btnEditBet_Click);
            // 
            // BetfairOdds
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnEditBet);
            this.Controls.Add(this.btnConfirmBet);
            this.Controls.Add(this.btnPlaceBet);
            this.Controls.Add(this.rowArb);
            this.Controls.Add(this.rowOdds);
            this.Controls.Add(this.rowLiability);
            this.Controls.Add(this.rowStake);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "BetfairOdds";
            this.Size = new System.Drawing.Size(93, 231);
            this.rowOdds.ResumeLayout(false);
            this.labelBetBg.ResumeLayout(false);
            this.rowLiability.ResumeLayout(false);
            this.rowLiability.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinLiability.Properties)).EndInit();
            this.rowStake.ResumeLayout(false);
            this.rowStake.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinBet.Properties)).EndInit();
            this.rowArb.ResumeLayout(false);
            this.rowArb.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Panel rowOdds;
        private System.Windows.Forms.Panel labelBetBg;
        private DevExpress.XtraEditors.LabelControl lblAvailable;
        private System.Windows.Forms.Panel rowLiability;
        private DevExpress.XtraEditors.SpinEdit spinLiability;
        private System.Windows.Forms.Panel rowStake;
        private DevExpress.XtraEditors.LabelControl lblStakeCurrency;
        private DevExpress.XtraEditors.SpinEdit spinBet;
        private DevExpress.XtraEditors.LabelControl lblOdds;
        private DevExpress.XtraEditors.LabelControl lblLiabilityCurrency;
        private System.Windows.Forms.Panel rowArb;
        private DevExpress.XtraEditors.LabelControl lblWin;
        private DevExpress.XtraEditors.LabelControl lblArb;
        private DevExpress.XtraEditors.LabelControl btnPlaceBet;
        private DevExpress.XtraEditors.LabelControl btnConfirmBet;
        private DevExpress.XtraEditors.LabelControl btnEditBet;
        private System.Windows.Forms.Label lblLiability;
        private System.Windows.Forms.Label lblStake;



    }
}
