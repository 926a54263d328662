namespace ValnoLor.Client.Controls
{
    partial class BookmakerSetupControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BookmakerSetupControl));
            this.txtUsername = new DevExpress.XtraEditors.TextEdit();
            this.txtPassword = new DevExpress.XtraEditors.TextEdit();
            this.btnRegisterBookie = new DevExpress.XtraEditors.SimpleButton();
            this.spinCommission = new DevExpress.XtraEditors.SpinEdit();
            this.comboRounding = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblBookmaker = new DevExpress.XtraEditors.LabelControl();
            this.groupAutoSurf = new DevExpress.XtraEditors.GroupControl();
            this.lblDescription = new DevExpress.XtraEditors.LabelControl();
            this.lblLoginAtStartup = new DevExpress.XtraEditors.LabelControl();
            this.chkUseSystemBrowser = new System.Windows.Forms.CheckBox();
            this.chkLoginAtStartup = new System.Windows.Forms.CheckBox();
            this.comboDomain = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblUsername = new DevExpress.XtraEditors.LabelControl();
            this.lblPassword = new DevExpress.XtraEditors.LabelControl();
            this.lblUseSystemBrowser = new DevExpress.XtraEditors.LabelControl();
            this.lblDomain = new DevExpress.XtraEditors.LabelControl();
            this.groupStakes = new DevExpress.XtraEditors.GroupControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.txtMinProfit = new RBTextEdit();
            this.lblCommission = new DevExpress.XtraEditors.LabelControl();
            this.comboTaxType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.spinTaxAmount = new DevExpress.XtraEditors.SpinEdit();
            this.lblCurrency = new DevExpress.XtraEditors.LabelControl();
            this.lblTax = new DevExpress.XtraEditors.LabelControl();
            this.lblRounding = new DevExpress.XtraEditors.LabelControl();
            this.comboCurrency = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblMinProfit = new DevExpress.XtraEditors.LabelControl();
            this.btnVisitBookie = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinCommission.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboRounding.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupAutoSurf)).BeginInit();
            this.groupAutoSurf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboDomain.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupStakes)).BeginInit();
            this.groupStakes.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinProfit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboTaxType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinTaxAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboCurrency.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtUsername
            // 
            resources.ApplyResources(this.txtUsername, "txtUsername");
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.TextChanged += new System.EventHandler(this.txt_TextChanged);
            this.txtUsername.Leave += new System.EventHandler(this.txt_TxtLeave);
            this.txtUsername.Validating += new System.ComponentModel.CancelEventHandler(this.txtUsername_Validating);
            // 
            // txtPassword
            // 
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Properties.PasswordChar = '*';
            this.txtPassword.TextChanged += new System.EventHandler(this.txt_TextChanged);
            this.txtPassword.Leave += new System.EventHandler(this.txt_TxtLeave);
            // 
            // btnRegisterBookie
            // 
            resources.ApplyResources(this.btnRegisterBookie, "btnRegisterBookie");
            this.btnRegisterBookie.Name = "btnRegisterBookie";
            this.btnRegisterBookie.Click += new System.EventHandler(this.btnRegisterBookie_Click);
            // 
            // spinCommission
            // 
            resources.ApplyResources(this.spinCommission, "spinCommission");
            this.spinCommission.Name = "spinCommission";
            this.spinCommission.Properties.Appearance.Options.UseTextOptions = true;
            this.spinCommission.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.spinCommission.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinCommission.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.spinCommission.Properties.Mask.EditMask = resources.GetString("spinCommission.Properties.Mask.EditMask");
            this.spinCommission.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("spinCommission.Properties.Mask.UseMaskAsDisplayFormat")));
            this.spinCommission.Properties.MaxLength = 4;
            this.spinCommission.Properties.MaxValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.spinCommission.Enter += new System.EventHandler(this.spinCommission_Enter);
            // 
            // comboRounding
            // 
            resources.ApplyResources(this.comboRounding, "comboRounding");
            this.comboRounding.Name = "comboRounding";
            this.comboRounding.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboRounding.Properties.Buttons"))))});
            this.comboRounding.Properties.Items.AddRange(new object[] {
            resources.GetString("comboRounding.Properties.Items"),
            resources.GetString("comboRounding.Properties.Items1"),
            resources.GetString("comboRounding.Properties.Items2"),
            resources.GetString("comboRounding.Properties.Items3"),
            resources.GetString("comboRounding.Properties.Items4"),
            resources.GetString("comboRounding.Properties.Items5"),
            resources.GetString("comboRounding.Properties.Items6"),
            resources.GetString("comboRounding.Properties.Items7")});
            this.comboRounding.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblBookmaker
            // 
            resources.ApplyResources(this.lblBookmaker, "lblBookmaker");
            this.lblBookmaker.Name = "lblBookmaker";
            // 
            // groupAutoSurf
            // 
            this.groupAutoSurf.Controls.Add(this.lblDescription);
            this.groupAutoSurf.Controls.Add(this.lblLoginAtStartup);
            this.groupAutoSurf.Controls.Add(this.chkUseSystemBrowser);
            this.groupAutoSurf.Controls.Add(this.chkLoginAtStartup);
            this.groupAutoSurf.Controls.Add(this.comboDomain);
            this.groupAutoSurf.Controls.Add(this.lblUsername);
            this.groupAutoSurf.Controls.Add(this.lblPassword);
            this.groupAutoSurf.Controls.Add(this.lblUseSystemBrowser);
            this.groupAutoSurf.Controls.Add(this.lblDomain);
            this.groupAutoSurf.Controls.Add(this.txtUsername);
            this.groupAutoSurf.Controls.Add(this.txtPassword);
            resources.ApplyResources(this.groupAutoSurf, "groupAutoSurf");
            this.groupAutoSurf.Name = "groupAutoSurf";
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // lblLoginAtStartup
            // 
            this.lblLoginAtStartup.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblLoginAtStartup.Appearance.Font")));
            this.lblLoginAtStartup.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("lblLoginAtStartup.Appearance.ForeColor")));
            resources.ApplyResources(this.lblLoginAtStartup, "lblLoginAtStartup");
            this.lblLoginAtStartup.Name = "lblLoginAtStartup";
            this.lblLoginAtStartup.Click += new System.EventHandler(this.lblLoginAtStartup_Click);
            // 
            // chkUseSystemBrowser
            // 
            resources.ApplyResources(this.chkUseSystemBrowser, "chkUseSystemBrowser");
            this.chkUseSystemBrowser.Name = "chkUseSystemBrowser";
            this.chkUseSystemBrowser.UseVisualStyleBackColor = true;
            // 
            // chkLoginAtStartup
            // 
            resources.ApplyResources(this.chkLoginAtStartup, "chkLoginAtStartup");
            this.chkLoginAtStartup.Name = "chkLoginAtStartup";
            this.chkLoginAtStartup.UseVisualStyleBackColor = true;
            // 
            // comboDomain
            // 
            resources.ApplyResources(this.comboDomain, "comboDomain");
            this.comboDomain.Name = "comboDomain";
            this.comboDomain.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboDomain.Properties.Buttons"))))});
            this.comboDomain.Properties.Items.AddRange(new object[] {
            resources.GetString("comboDomain.Properties.Items"),
            resources.GetString("comboDomain.Properties.Items1"),
            resources.GetString("comboDomain.Properties.Items2"),
            resources.GetString("comboDomain.Properties.Items3")});
            this.comboDomain.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblUsername
            // 
            resources.ApplyResources(this.lblUsername, "lblUsername");
            this.lblUsername.Name = "lblUsername";
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // lblUseSystemBrowser
            // 
            resources.ApplyResources(this.lblUseSystemBrowser, "lblUseSystemBrowser");
            this.lblUseSystemBrowser.Name = "lblUseSystemBrowser";
            // 
            // lblDomain
            // 
            this.lblDomain.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblDomain.Appearance.Font")));
            this.lblDomain.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("lblDomain.Appearance.ForeColor")));
            resources.ApplyResources(this.lblDomain, "lblDomain");
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Click += new System.EventHandler(this.lblDomain_Click);
            // 
            // groupStakes
            // 
            this.groupStakes.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.groupStakes, "groupStakes");
            this.groupStakes.Name = "groupStakes";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.txtMinProfit, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.spinCommission, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblCommission, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.comboTaxType, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.spinTaxAmount, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblCurrency, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblTax, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblRounding, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.comboCurrency, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboRounding, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblMinProfit, 0, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // txtMinProfit
            // 
            resources.ApplyResources(this.txtMinProfit, "txtMinProfit");
            this.txtMinProfit.Name = "txtMinProfit";
            this.txtMinProfit.Properties.Appearance.Options.UseTextOptions = true;
            this.txtMinProfit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtMinProfit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtMinProfit.Properties.DisplayFormat.FormatString = "##0";
            this.txtMinProfit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtMinProfit.Properties.EditFormat.FormatString = "##0";
            this.txtMinProfit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtMinProfit.Properties.Mask.EditMask = resources.GetString("txtMinProfit.Properties.Mask.EditMask");
            this.txtMinProfit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtMinProfit.Properties.Mask.MaskType")));
            this.txtMinProfit.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtMinProfit.Properties.Mask.ShowPlaceHolders")));
            this.txtMinProfit.Properties.MaxLength = 3;
            // 
            // lblCommission
            // 
            resources.ApplyResources(this.lblCommission, "lblCommission");
            this.lblCommission.Name = "lblCommission";
            // 
            // comboTaxType
            // 
            resources.ApplyResources(this.comboTaxType, "comboTaxType");
            this.comboTaxType.Name = "comboTaxType";
            this.comboTaxType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboTaxType.Properties.Buttons"))))});
            this.comboTaxType.Properties.Items.AddRange(new object[] {
            resources.GetString("comboTaxType.Properties.Items")});
            this.comboTaxType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboTaxType.SelectedIndexChanged += new System.EventHandler(this.comboTaxType_SelectedIndexChanged);
            // 
            // spinTaxAmount
            // 
            resources.ApplyResources(this.spinTaxAmount, "spinTaxAmount");
            this.spinTaxAmount.Name = "spinTaxAmount";
            this.spinTaxAmount.Properties.Appearance.Options.UseTextOptions = true;
            this.spinTaxAmount.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.spinTaxAmount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinTaxAmount.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.spinTaxAmount.Properties.Mask.EditMask = resources.GetString("spinTaxAmount.Properties.Mask.EditMask");
            this.spinTaxAmount.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("spinTaxAmount.Properties.Mask.UseMaskAsDisplayFormat")));
            this.spinTaxAmount.Properties.MaxLength = 4;
            this.spinTaxAmount.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.spinTaxAmount.Enter += new System.EventHandler(this.spinCommission_Enter);
            // 
            // lblCurrency
            // 
            resources.ApplyResources(this.lblCurrency, "lblCurrency");
            this.lblCurrency.Name = "lblCurrency";
            // 
            // lblTax
            // 
            this.lblTax.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblTax.Appearance.Font")));
            this.lblTax.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("lblTax.Appearance.ForeColor")));
            resources.ApplyResources(this.lblTax, "lblTax");
            this.lblTax.Name = "lblTax";
            this.lblTax.Click += new System.EventHandler(this.lblTax_Click);
            // 
            // lblRounding
            // 
            resources.ApplyResources(this.lblRounding, "lblRounding");
            this.lblRounding.Name = "lblRounding";
            // 
            // comboCurrency
            // 
            resources.ApplyResources(this.comboCurrency, "comboCurrency");
            this.comboCurrency.Name = "comboCurrency";
            this.comboCurrency.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboCurrency.Properties.Buttons"))))});
            this.comboCurrency.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblMinProfit
            // 
            resources.ApplyResources(this.lblMinProfit, "lblMinProfit");
            this.lblMinProfit.Name = "lblMinProfit";
            // 
            // btnVisitBookie
            // 
            resources.ApplyResources(this.btnVisitBookie, "btnVisitBookie");
            this.btnVisitBookie.Name = "btnVisitBookie";
            this.btnVisitBookie.Click += new System.EventHandler(this.btnVisitBookie_Click);
            // 
            // BookmakerSetupControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupStakes);
            this.Controls.Add(this.groupAutoSurf);
            this.Controls.Add(this.btnRegisterBookie);
            this.Controls.Add(this.lblBookmaker);
            this.Controls.Add(this.btnVisitBookie);
            this.DoubleBuffered = true;
            this.Name = "BookmakerSetupControl";
            ((System.ComponentModel.ISupportInitialize)(this.txtUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinCommission.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboRounding.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupAutoSurf)).EndInit();
            this.groupAutoSurf.ResumeLayout(false);
            this.groupAutoSurf.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboDomain.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupStakes)).EndInit();
            this.groupStakes.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinProfit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboTaxType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinTaxAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboCurrency.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.TextEdit txtUsername;
        private DevExpress.XtraEditors.TextEdit txtPassword;
        private DevExpress.XtraEditors.SimpleButton btnRegisterBookie;
        private DevExpress.XtraEditors.SpinEdit spinCommission;
        private DevExpress.XtraEditors.ComboBoxEdit comboRounding;
        private DevExpress.XtraEditors.LabelControl lblBookmaker;
        internal DevExpress.XtraEditors.GroupControl groupAutoSurf;
        internal DevExpress.XtraEditors.GroupControl groupStakes;
        private DevExpress.XtraEditors.LabelControl lblUsername;
        private DevExpress.XtraEditors.LabelControl lblPassword;
        private DevExpress.XtraEditors.LabelControl lblRounding;
        private DevExpress.XtraEditors.LabelControl lblCurrency;
        private DevExpress.XtraEditors.LabelControl lblCommission;
        private DevExpress.XtraEditors.ComboBoxEdit comboCurrency;
        private DevExpress.XtraEditors.SimpleButton btnVisitBookie;
        private DevExpress.XtraEditors.ComboBoxEdit comboDomain;
        private DevExpress.XtraEditors.LabelControl lblDomain;
        private DevExpress.XtraEditors.ComboBoxEdit comboTaxType;
        private DevExpress.XtraEditors.LabelControl lblTax;
        private DevExpress.XtraEditors.SpinEdit spinTaxAmount;
        private DevExpress.XtraEditors.LabelControl lblLoginAtStartup;
        private System.Windows.Forms.CheckBox chkLoginAtStartup;
        private DevExpress.XtraEditors.LabelControl lblDescription;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.LabelControl lblMinProfit;
        private RBTextEdit txtMinProfit;
        private System.Windows.Forms.CheckBox chkUseSystemBrowser;
        private DevExpress.XtraEditors.LabelControl lblUseSystemBrowser;
    }
}
