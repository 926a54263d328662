namespace ValnoLor.Client.Forms.Options
{
    partial class OptionsApplication
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsApplication));
            this.dxValidationProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
            this.chkHideWhenMinimized = new DevExpress.XtraEditors.CheckEdit();
            this.chkClosingMinimizes = new DevExpress.XtraEditors.CheckEdit();
            this.chkConfirmExit = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.comboSkin = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnProxy = new DevExpress.XtraEditors.SimpleButton();
            this.chkTrayIcon = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.numHideArbMarkersAfter = new DevExpress.XtraEditors.SpinEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.chkShowArbMarkers = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowLastBetDate = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowArbAge = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.chkMaximizeWholeBrowserPanel = new DevExpress.XtraEditors.CheckEdit();
            this.groupSupport = new DevExpress.XtraEditors.GroupControl();
            this.chkClearCacheStartup = new DevExpress.XtraEditors.CheckEdit();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.chkClearCookiesStartup = new DevExpress.XtraEditors.CheckEdit();
            this.btnClearCache = new DevExpress.XtraEditors.SimpleButton();
            this.btnClearCookies = new DevExpress.XtraEditors.SimpleButton();
            this.chkFiltersEnabled = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowEventName = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideWhenMinimized.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkClosingMinimizes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkConfirmExit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboSkin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTrayIcon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numHideArbMarkersAfter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowArbMarkers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowLastBetDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowArbAge.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkMaximizeWholeBrowserPanel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupSupport)).BeginInit();
            this.groupSupport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkClearCacheStartup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkClearCookiesStartup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFiltersEnabled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowEventName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // dxValidationProvider1
            // 
            this.dxValidationProvider1.ValidationMode = DevExpress.XtraEditors.DXErrorProvider.ValidationMode.Manual;
            // 
            // chkHideWhenMinimized
            // 
            this.chkHideWhenMinimized.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.chkHideWhenMinimized, "chkHideWhenMinimized");
            this.chkHideWhenMinimized.Name = "chkHideWhenMinimized";
            this.chkHideWhenMinimized.Properties.AutoWidth = true;
            this.chkHideWhenMinimized.Properties.Caption = resources.GetString("chkHideWhenMinimized.Properties.Caption");
            // 
            // chkClosingMinimizes
            // 
            this.chkClosingMinimizes.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.chkClosingMinimizes, "chkClosingMinimizes");
            this.chkClosingMinimizes.Name = "chkClosingMinimizes";
            this.chkClosingMinimizes.Properties.AutoWidth = true;
            this.chkClosingMinimizes.Properties.Caption = resources.GetString("chkClosingMinimizes.Properties.Caption");
            // 
            // chkConfirmExit
            // 
            this.chkConfirmExit.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.chkConfirmExit, "chkConfirmExit");
            this.chkConfirmExit.Name = "chkConfirmExit";
            this.chkConfirmExit.Properties.AutoWidth = true;
            this.chkConfirmExit.Properties.Caption = resources.GetString("chkConfirmExit.Properties.Caption");
            // 
            // groupControl2
            // 
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.AppearanceCaption.Font = ((System.Drawing.Font)(resources.GetObject("groupControl2.AppearanceCaption.Font")));
            this.groupControl2.AppearanceCaption.Options.UseFont = true;
            this.groupControl2.Controls.Add(this.comboSkin);
            this.groupControl2.Controls.Add(this.btnProxy);
            this.groupControl2.Controls.Add(this.chkHideWhenMinimized);
            this.groupControl2.Controls.Add(this.chkTrayIcon);
            this.groupControl2.Controls.Add(this.chkConfirmExit);
            this.groupControl2.Controls.Add(this.chkClosingMinimizes);
            this.groupControl2.Name = "groupControl2";
            // 
            // comboSkin
            // 
            resources.ApplyResources(this.comboSkin, "comboSkin");
            this.comboSkin.Name = "comboSkin";
            this.comboSkin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboSkin.Properties.Buttons"))))});
            this.comboSkin.SelectedIndexChanged += new System.EventHandler(this.comboSkin_SelectedIndexChanged);
            // 
            // btnProxy
            // 
            resources.ApplyResources(this.btnProxy, "btnProxy");
            this.btnProxy.Name = "btnProxy";
            this.btnProxy.Click += new System.EventHandler(this.btnProxy_Click);
            // 
            // chkTrayIcon
            // 
            this.chkTrayIcon.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.chkTrayIcon, "chkTrayIcon");
            this.chkTrayIcon.Name = "chkTrayIcon";
            this.chkTrayIcon.Properties.AutoWidth = true;
            this.chkTrayIcon.Properties.Caption = resources.GetString("chkTrayIcon.Properties.Caption");
            // 
            // groupControl3
            // 
            resources.ApplyResources(this.groupControl3, "groupControl3");
            this.groupControl3.AppearanceCaption.Font = ((System.Drawing.Font)(resources.GetObject("groupControl3.AppearanceCaption.Font")));
            this.groupControl3.AppearanceCaption.Options.UseFont = true;
            this.groupControl3.Controls.Add(this.numHideArbMarkersAfter);
            this.groupControl3.Controls.Add(this.label4);
            this.groupControl3.Controls.Add(this.chkShowArbMarkers);
            this.groupControl3.Controls.Add(this.chkShowEventName);
            this.groupControl3.Controls.Add(this.chkShowLastBetDate);
            this.groupControl3.Controls.Add(this.chkShowArbAge);
            this.groupControl3.Name = "groupControl3";
            // 
            // numHideArbMarkersAfter
            // 
            resources.ApplyResources(this.numHideArbMarkersAfter, "numHideArbMarkersAfter");
            this.numHideArbMarkersAfter.Name = "numHideArbMarkersAfter";
            this.numHideArbMarkersAfter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.numHideArbMarkersAfter.Properties.EditFormat.FormatString = "#";
            this.numHideArbMarkersAfter.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.numHideArbMarkersAfter.Properties.Increment = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numHideArbMarkersAfter.Properties.IsFloatValue = false;
            this.numHideArbMarkersAfter.Properties.Mask.EditMask = resources.GetString("numHideArbMarkersAfter.Properties.Mask.EditMask");
            this.numHideArbMarkersAfter.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("numHideArbMarkersAfter.Properties.Mask.ShowPlaceHolders")));
            this.numHideArbMarkersAfter.Properties.MaxLength = 3;
            this.numHideArbMarkersAfter.Properties.MaxValue = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.numHideArbMarkersAfter.Properties.MinValue = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numHideArbMarkersAfter.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.numHideArbMarkersAfter.Properties.ValidateOnEnterKey = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // chkShowArbMarkers
            // 
            resources.ApplyResources(this.chkShowArbMarkers, "chkShowArbMarkers");
            this.chkShowArbMarkers.Name = "chkShowArbMarkers";
            this.chkShowArbMarkers.Properties.AutoWidth = true;
            this.chkShowArbMarkers.Properties.Caption = resources.GetString("chkShowArbMarkers.Properties.Caption");
            // 
            // chkShowLastBetDate
            // 
            resources.ApplyResources(this.chkShowLastBetDate, "chkShowLastBetDate");
            this.chkShowLastBetDate.Name = "chkShowLastBetDate";
            this.chkShowLastBetDate.Properties.AutoWidth = true;
            this.chkShowLastBetDate.Properties.Caption = resources.GetString("chkShowLastBetDate.Properties.Caption");
            // 
            // chkShowArbAge
            // 
            resources.ApplyResources(this.chkShowArbAge, "chkShowArbAge");
            this.chkShowArbAge.Name = "chkShowArbAge";
            this.chkShowArbAge.Properties.AutoWidth = true;
            this.chkShowArbAge.Properties.Caption = resources.GetString("chkShowArbAge.Properties.Caption");
            // 
            // groupControl1
            // 
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.AppearanceCaption.Font = ((System.Drawing.Font)(resources.GetObject("groupControl1.AppearanceCaption.Font")));
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.chkMaximizeWholeBrowserPanel);
            this.groupControl1.Name = "groupControl1";
            // 
            // chkMaximizeWholeBrowserPanel
            // 
            resources.ApplyResources(this.chkMaximizeWholeBrowserPanel, "chkMaximizeWholeBrowserPanel");
            this.chkMaximizeWholeBrowserPanel.Name = "chkMaximizeWholeBrowserPanel";
            this.chkMaximizeWholeBrowserPanel.Properties.AutoWidth = true;
            this.chkMaximizeWholeBrowserPanel.Properties.Caption = resources.GetString("chkMaximizeWholeBrowserPanel.Properties.Caption");
            // 
            // groupSupport
            // 
            resources.ApplyResources(this.groupSupport, "groupSupport");
            this.groupSupport.AppearanceCaption.Font = ((System.Drawing.Font)(resources.GetObject("groupSupport.AppearanceCaption.Font")));
            this.groupSupport.AppearanceCaption.Options.UseFont = true;
            this.groupSupport.Controls.Add(this.chkClearCacheStartup);
            this.groupSupport.Controls.Add(this.chkClearCookiesStartup);
            this.groupSupport.Controls.Add(this.btnClearCache);
            this.groupSupport.Controls.Add(this.btnClearCookies);
            this.groupSupport.Controls.Add(this.chkFiltersEnabled);
            this.groupSupport.Name = "groupSupport";
            // 
            // chkClearCacheStartup
            // 
            resources.ApplyResources(this.chkClearCacheStartup, "chkClearCacheStartup");
            this.chkClearCacheStartup.Name = "chkClearCacheStartup";
            this.chkClearCacheStartup.Properties.Caption = resources.GetString("chkClearCacheStartup.Properties.Caption");
            this.chkClearCacheStartup.ToolTipController = this.toolTipController1;
            // 
            // chkClearCookiesStartup
            // 
            resources.ApplyResources(this.chkClearCookiesStartup, "chkClearCookiesStartup");
            this.chkClearCookiesStartup.Name = "chkClearCookiesStartup";
            this.chkClearCookiesStartup.Properties.Caption = resources.GetString("chkClearCookiesStartup.Properties.Caption");
            this.chkClearCookiesStartup.ToolTipController = this.toolTipController1;
            // 
            // btnClearCache
            // 
            resources.ApplyResources(this.btnClearCache, "btnClearCache");
            this.btnClearCache.Name = "btnClearCache";
            this.btnClearCache.Click += new System.EventHandler(this.btnClearCache_Click);
            // 
            // btnClearCookies
            // 
            resources.ApplyResources(this.btnClearCookies, "btnClearCookies");
            this.btnClearCookies.Name = "btnClearCookies";
            this.btnClearCookies.Click += new System.EventHandler(this.btnClearCookies_Click);
            // 
            // chkFiltersEnabled
            // 
            resources.ApplyResources(this.chkFiltersEnabled, "chkFiltersEnabled");
            this.chkFiltersEnabled.Name = "chkFiltersEnabled";
            this.chkFiltersEnabled.Properties.Caption = resources.GetString("chkFiltersEnabled.Properties.Caption");
            this.chkFiltersEnabled.ToolTipController = this.toolTipController1;
            // 
            // chkShowEventName
            // 
            resources.ApplyResources(this.chkShowEventName, "chkShowEventName");
            this.chkShowEventName.Name = "chkShowEventName";
            this.chkShowEventName.Properties.AutoWidth = true;
            this.chkShowEventName.Properties.Caption = resources.GetString("checkEdit1.Properties.Caption");
            // 
            // OptionsApplication
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupSupport);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.groupControl3);
            this.Controls.Add(this.groupControl2);
            this.Name = "OptionsApplication";
            this.Load += new System.EventHandler(this.OptionsFilters_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideWhenMinimized.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkClosingMinimizes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkConfirmExit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboSkin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTrayIcon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            this.groupControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numHideArbMarkersAfter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowArbMarkers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowLastBetDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowArbAge.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkMaximizeWholeBrowserPanel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupSupport)).EndInit();
            this.groupSupport.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkClearCacheStartup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkClearCookiesStartup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFiltersEnabled.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowEventName.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxValidationProvider1;
        private DevExpress.XtraEditors.CheckEdit chkHideWhenMinimized;
        private DevExpress.XtraEditors.CheckEdit chkClosingMinimizes;
        private DevExpress.XtraEditors.CheckEdit chkConfirmExit;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.CheckEdit chkShowArbAge;
        private DevExpress.XtraEditors.CheckEdit chkShowArbMarkers;
        private DevExpress.XtraEditors.SpinEdit numHideArbMarkersAfter;
        private System.Windows.Forms.Label label4;
        private DevExpress.XtraEditors.CheckEdit chkTrayIcon;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private Properties.Settings current = ValnoLor.Client.Properties.Settings.Current;
        private DevExpress.XtraEditors.CheckEdit chkMaximizeWholeBrowserPanel;
        private DevExpress.XtraEditors.SimpleButton btnProxy;
        private DevExpress.XtraEditors.ComboBoxEdit comboSkin;
        private DevExpress.XtraEditors.CheckEdit chkShowLastBetDate;
        private DevExpress.XtraEditors.GroupControl groupSupport;
        private DevExpress.XtraEditors.CheckEdit chkFiltersEnabled;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.SimpleButton btnClearCache;
        private DevExpress.XtraEditors.SimpleButton btnClearCookies;
        private DevExpress.XtraEditors.CheckEdit chkClearCacheStartup;
        private DevExpress.XtraEditors.CheckEdit chkClearCookiesStartup;
        private DevExpress.XtraEditors.CheckEdit chkShowEventName;


    }
}
