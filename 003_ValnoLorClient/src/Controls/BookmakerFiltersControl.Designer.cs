namespace ValnoLor.Client.Controls
{
    partial class BookmakerFiltersControl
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
            this.chkEnabled = new DevExpress.XtraEditors.CheckEdit();
            this.lblBookmaker = new DevExpress.XtraEditors.LabelControl();
            this.txtMinOdds = new DevExpress.XtraEditors.TextEdit();
            this.comboBonusType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.chkRequired = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnabled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinOdds.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBonusType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRequired.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // chkEnabled
            // 
            this.chkEnabled.Location = new System.Drawing.Point(3, 1);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Properties.Appearance.BackColor = System.Drawing.SystemColors.ControlLight;
            this.chkEnabled.Properties.Appearance.Options.UseBackColor = true;
            this.chkEnabled.Properties.Caption = "";
            this.chkEnabled.Size = new System.Drawing.Size(22, 19);
            this.chkEnabled.TabIndex = 3;
            this.chkEnabled.ToolTip = "Arbs involving this bookmaker will show";
            this.chkEnabled.CheckedChanged += new System.EventHandler(this.chkEnabled_CheckedChanged);
            // 
            // lblBookmaker
            // 
            this.lblBookmaker.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblBookmaker.Location = new System.Drawing.Point(46, 3);
            this.lblBookmaker.Name = "lblBookmaker";
            this.lblBookmaker.Size = new System.Drawing.Size(91, 13);
            this.lblBookmaker.TabIndex = 5;
            this.lblBookmaker.Text = "VictorChandler";
            this.lblBookmaker.Click += new System.EventHandler(this.lblBookmaker_Click);
            // 
            // txtMinOdds
            // 
            this.txtMinOdds.Location = new System.Drawing.Point(161, 1);
            this.txtMinOdds.Name = "txtMinOdds";
            this.txtMinOdds.Properties.Mask.EditMask = "f2";
            this.txtMinOdds.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtMinOdds.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.txtMinOdds.Size = new System.Drawing.Size(53, 20);
            this.txtMinOdds.TabIndex = 6;
            this.txtMinOdds.Visible = false;
            this.txtMinOdds.Validated += new System.EventHandler(this.txtMinOdds_Validated);
            // 
            // comboBonusType
            // 
            this.comboBonusType.EditValue = "";
            this.comboBonusType.Location = new System.Drawing.Point(220, 1);
            this.comboBonusType.Name = "comboBonusType";
            this.comboBonusType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBonusType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBonusType.Size = new System.Drawing.Size(217, 20);
            this.comboBonusType.TabIndex = 8;
            this.comboBonusType.Visible = false;
            this.comboBonusType.SelectedIndexChanged += new System.EventHandler(this.comboBonusType_SelectedIndexChanged);
            // 
            // chkRequired
            // 
            this.chkRequired.Location = new System.Drawing.Point(23, 1);
            this.chkRequired.Name = "chkRequired";
            this.chkRequired.Properties.Appearance.BackColor = System.Drawing.SystemColors.ControlLight;
            this.chkRequired.Properties.Appearance.Options.UseBackColor = true;
            this.chkRequired.Properties.Caption = "";
            this.chkRequired.Size = new System.Drawing.Size(22, 19);
            this.chkRequired.TabIndex = 3;
            this.chkRequired.ToolTip = "Arb must involve this bookmaker to show";
            this.chkRequired.CheckedChanged += new System.EventHandler(this.chkRequired_CheckedChanged);
            // 
            // BookmakerFiltersControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBonusType);
            this.Controls.Add(this.txtMinOdds);
            this.Controls.Add(this.chkRequired);
            this.Controls.Add(this.chkEnabled);
            this.Controls.Add(this.lblBookmaker);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "BookmakerFiltersControl";
            this.Size = new System.Drawing.Size(464, 22);
            ((System.ComponentModel.ISupportInitialize)(this.chkEnabled.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinOdds.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBonusType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRequired.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.CheckEdit chkEnabled;
        private DevExpress.XtraEditors.LabelControl lblBookmaker;
        private DevExpress.XtraEditors.TextEdit txtMinOdds;
        private DevExpress.XtraEditors.ComboBoxEdit comboBonusType;
        private DevExpress.XtraEditors.CheckEdit chkRequired;
    }
}
