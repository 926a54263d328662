namespace BetLog
{
    partial class OutcomeControl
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
            this.spinStake = new DevExpress.XtraEditors.SpinEdit();
            this.txtOdds = new DevExpress.XtraEditors.TextEdit();
            this.lblOdds = new DevExpress.XtraEditors.LabelControl();
            this.lblStake = new DevExpress.XtraEditors.LabelControl();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panelLabel = new System.Windows.Forms.Panel();
            this.label = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.spinStake.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOdds.Properties)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.panelLabel.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // spinStake
            // 
            this.spinStake.EditValue = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.spinStake.Location = new System.Drawing.Point(61, 24);
            this.spinStake.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.spinStake.Name = "spinStake";
            this.spinStake.Properties.Appearance.Options.UseTextOptions = true;
            this.spinStake.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.spinStake.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, null, 5, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleLeft, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, null, null, null, true)});
            this.spinStake.Properties.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.spinStake.Properties.DisplayFormat.FormatString = "##.##";
            this.spinStake.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinStake.Properties.EditFormat.FormatString = "##.##";
            this.spinStake.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinStake.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.spinStake.Properties.Mask.EditMask = "(\\d+)?(\\.\\d{0,2})?";
            this.spinStake.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.spinStake.Properties.Mask.ShowPlaceHolders = false;
            this.spinStake.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.spinStake.Properties.MaxValue = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.spinStake.Size = new System.Drawing.Size(56, 20);
            this.spinStake.TabIndex = 6;
            this.spinStake.ToolTip = "The bet stake";
            // 
            // txtOdds
            // 
            this.txtOdds.Location = new System.Drawing.Point(61, 1);
            this.txtOdds.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.txtOdds.Name = "txtOdds";
            this.txtOdds.Size = new System.Drawing.Size(56, 20);
            this.txtOdds.TabIndex = 5;
            // 
            // lblOdds
            // 
            this.lblOdds.Location = new System.Drawing.Point(6, 4);
            this.lblOdds.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.lblOdds.Name = "lblOdds";
            this.lblOdds.Size = new System.Drawing.Size(25, 13);
            this.lblOdds.TabIndex = 3;
            this.lblOdds.Text = "Odds";
            // 
            // lblStake
            // 
            this.lblStake.Location = new System.Drawing.Point(6, 27);
            this.lblStake.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.lblStake.Name = "lblStake";
            this.lblStake.Size = new System.Drawing.Size(27, 13);
            this.lblStake.TabIndex = 4;
            this.lblStake.Text = "Stake";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.panelLabel);
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(124, 66);
            this.flowLayoutPanel1.TabIndex = 7;
            // 
            // panelLabel
            // 
            this.panelLabel.Controls.Add(this.label);
            this.panelLabel.Location = new System.Drawing.Point(0, 0);
            this.panelLabel.Margin = new System.Windows.Forms.Padding(0);
            this.panelLabel.Name = "panelLabel";
            this.panelLabel.Size = new System.Drawing.Size(121, 16);
            this.panelLabel.TabIndex = 1;
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(3, 0);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(32, 13);
            this.label.TabIndex = 0;
            this.label.Text = "Bet 1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblOdds);
            this.panel2.Controls.Add(this.spinStake);
            this.panel2.Controls.Add(this.lblStake);
            this.panel2.Controls.Add(this.txtOdds);
            this.panel2.Location = new System.Drawing.Point(0, 16);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(121, 48);
            this.panel2.TabIndex = 2;
            // 
            // OutcomeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "OutcomeControl";
            this.Size = new System.Drawing.Size(124, 66);
            ((System.ComponentModel.ISupportInitialize)(this.spinStake.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOdds.Properties)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panelLabel.ResumeLayout(false);
            this.panelLabel.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SpinEdit spinStake;
        private DevExpress.XtraEditors.TextEdit txtOdds;
        private DevExpress.XtraEditors.LabelControl lblOdds;
        private DevExpress.XtraEditors.LabelControl lblStake;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panelLabel;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.Panel panel2;

    }
}
