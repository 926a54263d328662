namespace ValnoLor.Client.Controls
{
    partial class CalculatorControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalculatorControl));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.lblOdds = new DevExpress.XtraEditors.LabelControl();
            this.lblStake = new DevExpress.XtraEditors.LabelControl();
            this.lblProfit = new DevExpress.XtraEditors.LabelControl();
            this.lblStakeTotal = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.chkAutoStake = new DevExpress.XtraEditors.CheckEdit();
            this.spinStakeTotal = new DevExpress.XtraEditors.SpinEdit();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblCurrency = new DevExpress.XtraEditors.LabelControl();
            this.singleOutcomeControl1 = new ValnoLor.Client.Controls.Calculator.SingleOutcomeControl();
            this.singleOutcomeControl2 = new ValnoLor.Client.Controls.Calculator.SingleOutcomeControl();
            this.singleOutcomeControl3 = new ValnoLor.Client.Controls.Calculator.SingleOutcomeControl();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoStake.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinStakeTotal.Properties)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblOdds
            // 
            this.lblOdds.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.lblOdds, "lblOdds");
            this.lblOdds.Name = "lblOdds";
            // 
            // lblStake
            // 
            this.lblStake.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.lblStake, "lblStake");
            this.lblStake.Name = "lblStake";
            // 
            // lblProfit
            // 
            resources.ApplyResources(this.lblProfit, "lblProfit");
            this.lblProfit.Name = "lblProfit";
            // 
            // lblStakeTotal
            // 
            this.lblStakeTotal.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.lblStakeTotal, "lblStakeTotal");
            this.lblStakeTotal.Name = "lblStakeTotal";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // chkAutoStake
            // 
            this.chkAutoStake.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.chkAutoStake, "chkAutoStake");
            this.flowLayoutPanel1.SetFlowBreak(this.chkAutoStake, true);
            this.chkAutoStake.Name = "chkAutoStake";
            this.chkAutoStake.Properties.Caption = resources.GetString("chkAutoStake.Properties.Caption");
            this.chkAutoStake.CheckedChanged += new System.EventHandler(this.chkAutoStakes_CheckedChanged);
            // 
            // spinStakeTotal
            // 
            resources.ApplyResources(this.spinStakeTotal, "spinStakeTotal");
            this.spinStakeTotal.Name = "spinStakeTotal";
            this.spinStakeTotal.Properties.Appearance.Options.UseTextOptions = true;
            this.spinStakeTotal.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.spinStakeTotal.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spinStakeTotal.Properties.Buttons"))), resources.GetString("spinStakeTotal.Properties.Buttons1"), ((int)(resources.GetObject("spinStakeTotal.Properties.Buttons2"))), ((bool)(resources.GetObject("spinStakeTotal.Properties.Buttons3"))), ((bool)(resources.GetObject("spinStakeTotal.Properties.Buttons4"))), ((bool)(resources.GetObject("spinStakeTotal.Properties.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("spinStakeTotal.Properties.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("spinStakeTotal.Properties.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("spinStakeTotal.Properties.Buttons8"), resources.GetObject("spinStakeTotal.Properties.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("spinStakeTotal.Properties.Buttons10"))), ((bool)(resources.GetObject("spinStakeTotal.Properties.Buttons11"))))});
            this.spinStakeTotal.Properties.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.spinStakeTotal.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.spinStakeTotal.Properties.Mask.EditMask = resources.GetString("spinStakeTotal.Properties.Mask.EditMask");
            this.spinStakeTotal.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("spinStakeTotal.Properties.Mask.MaskType")));
            this.spinStakeTotal.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("spinStakeTotal.Properties.Mask.ShowPlaceHolders")));
            this.spinStakeTotal.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("spinStakeTotal.Properties.Mask.UseMaskAsDisplayFormat")));
            this.spinStakeTotal.Properties.MaxValue = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.spinStakeTotal.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.spinStakeTotal_Spin);
            this.spinStakeTotal.Enter += new System.EventHandler(this.controlEnter);
            this.spinStakeTotal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.spinStakeTotal_KeyPress);
            this.spinStakeTotal.Leave += new System.EventHandler(this.spinStakeTotal_Leave);
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.singleOutcomeControl1);
            this.flowLayoutPanel1.Controls.Add(this.singleOutcomeControl2);
            this.flowLayoutPanel1.Controls.Add(this.singleOutcomeControl3);
            this.flowLayoutPanel1.Controls.Add(this.lblStakeTotal);
            this.flowLayoutPanel1.Controls.Add(this.spinStakeTotal);
            this.flowLayoutPanel1.Controls.Add(this.lblCurrency);
            this.flowLayoutPanel1.Controls.Add(this.chkAutoStake);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // lblCurrency
            // 
            resources.ApplyResources(this.lblCurrency, "lblCurrency");
            this.lblCurrency.Name = "lblCurrency";
            // 
            // singleOutcomeControl1
            // 
            resources.ApplyResources(this.singleOutcomeControl1, "singleOutcomeControl1");
            this.singleOutcomeControl1.Index = 0;
            this.singleOutcomeControl1.IsBack = true;
            this.singleOutcomeControl1.Liability = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.singleOutcomeControl1.MaxChecked = false;
            this.singleOutcomeControl1.Name = "singleOutcomeControl1";
            this.singleOutcomeControl1.Stake = new decimal(new int[] {
            10000,
            0,
            0,
            131072});
            this.singleOutcomeControl1.ChangedOdds += new ValnoLor.Client.Controls.Calculator.SingleOutcomeControl.ChangedOddsEvent(this.singleOutcomeControl_ChangedOdds);
            this.singleOutcomeControl1.ChangedStake += new ValnoLor.Client.Controls.Calculator.SingleOutcomeControl.ChangedStakeEvent(this.singleOutcomeControl_ChangedStake);
            this.singleOutcomeControl1.ChangedLiability += new ValnoLor.Client.Controls.Calculator.SingleOutcomeControl.ChangedLiabilityEvent(this.singleOutcomeControl_ChangedLiability);
            this.singleOutcomeControl1.ChangedRounding += new ValnoLor.Client.Controls.Calculator.SingleOutcomeControl.ChangedRoundingEvent(this.singleOutcomeControl_ChangedRounding);
            this.singleOutcomeControl1.ChangedMax += new ValnoLor.Client.Controls.Calculator.SingleOutcomeControl.ChangedMaxEvent(this.singleOutcomeControl_ChangedMax);
            this.singleOutcomeControl1.SizeChanged += new System.EventHandler(this.singleOutcomeControl_SizeChanged);
            // 
            // singleOutcomeControl2
            // 
            resources.ApplyResources(this.singleOutcomeControl2, "singleOutcomeControl2");
            this.singleOutcomeControl2.Index = 1;
            this.singleOutcomeControl2.IsBack = true;
            this.singleOutcomeControl2.Liability = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.singleOutcomeControl2.MaxChecked = false;
            this.singleOutcomeControl2.Name = "singleOutcomeControl2";
            this.singleOutcomeControl2.Stake = new decimal(new int[] {
            10000,
            0,
            0,
            131072});
            this.singleOutcomeControl2.ChangedOdds += new ValnoLor.Client.Controls.Calculator.SingleOutcomeControl.ChangedOddsEvent(this.singleOutcomeControl_ChangedOdds);
            this.singleOutcomeControl2.ChangedStake += new ValnoLor.Client.Controls.Calculator.SingleOutcomeControl.ChangedStakeEvent(this.singleOutcomeControl_ChangedStake);
            this.singleOutcomeControl2.ChangedLiability += new ValnoLor.Client.Controls.Calculator.SingleOutcomeControl.ChangedLiabilityEvent(this.singleOutcomeControl_ChangedLiability);
            this.singleOutcomeControl2.ChangedRounding += new ValnoLor.Client.Controls.Calculator.SingleOutcomeControl.ChangedRoundingEvent(this.singleOutcomeControl_ChangedRounding);
            this.singleOutcomeControl2.ChangedMax += new ValnoLor.Client.Controls.Calculator.SingleOutcomeControl.ChangedMaxEvent(this.singleOutcomeControl_ChangedMax);
            // 
            // singleOutcomeControl3
            // 
            resources.ApplyResources(this.singleOutcomeControl3, "singleOutcomeControl3");
            this.singleOutcomeControl3.Index = 2;
            this.singleOutcomeControl3.IsBack = false;
            this.singleOutcomeControl3.Liability = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.singleOutcomeControl3.MaxChecked = false;
            this.singleOutcomeControl3.Name = "singleOutcomeControl3";
            this.singleOutcomeControl3.Stake = new decimal(new int[] {
            10000,
            0,
            0,
            131072});
            this.singleOutcomeControl3.ChangedOdds += new ValnoLor.Client.Controls.Calculator.SingleOutcomeControl.ChangedOddsEvent(this.singleOutcomeControl_ChangedOdds);
            this.singleOutcomeControl3.ChangedStake += new ValnoLor.Client.Controls.Calculator.SingleOutcomeControl.ChangedStakeEvent(this.singleOutcomeControl_ChangedStake);
            this.singleOutcomeControl3.ChangedLiability += new ValnoLor.Client.Controls.Calculator.SingleOutcomeControl.ChangedLiabilityEvent(this.singleOutcomeControl_ChangedLiability);
            this.singleOutcomeControl3.ChangedRounding += new ValnoLor.Client.Controls.Calculator.SingleOutcomeControl.ChangedRoundingEvent(this.singleOutcomeControl_ChangedRounding);
            this.singleOutcomeControl3.ChangedMax += new ValnoLor.Client.Controls.Calculator.SingleOutcomeControl.ChangedMaxEvent(this.singleOutcomeControl_ChangedMax);
            // 
            // CalculatorControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.lblProfit);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.lblStake);
            this.Controls.Add(this.lblOdds);
            this.Name = "CalculatorControl";
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoStake.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinStakeTotal.Properties)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl lblOdds;
        private DevExpress.XtraEditors.LabelControl lblStake;
        private DevExpress.XtraEditors.LabelControl lblProfit;
        private DevExpress.XtraEditors.LabelControl lblStakeTotal;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit chkAutoStake;
        private DevExpress.XtraEditors.SpinEdit spinStakeTotal;
        private ValnoLor.Client.Controls.Calculator.SingleOutcomeControl singleOutcomeControl1;
        private ValnoLor.Client.Controls.Calculator.SingleOutcomeControl singleOutcomeControl2;
        private ValnoLor.Client.Controls.Calculator.SingleOutcomeControl singleOutcomeControl3;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private DevExpress.XtraEditors.LabelControl lblCurrency;
    }
}
