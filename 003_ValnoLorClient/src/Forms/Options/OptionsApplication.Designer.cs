namespace ValnoLor.Client.Forms.Options
{
    partial class OptionsApplication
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
            this.chkShowSport = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowEventName = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowLastBetDate = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowArbAge = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.chkHideAllBetsForMatch = new DevExpress.XtraEditors.CheckEdit();
            this.chkDontHideAnything = new DevExpress.XtraEditors.CheckEdit();
            this.chkHideCurrentBet = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.chkMaximizeWholeBrowserPanel = new DevExpress.XtraEditors.CheckEdit();
            this.groupSupport = new DevExpress.XtraEditors.GroupControl();
            this.chkClearCacheStartup = new DevExpress.XtraEditors.CheckEdit();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.chkClearCookiesStartup = new DevExpress.XtraEditors.CheckEdit();
            this.btnClearCache = new DevExpress.XtraEditors.SimpleButton();
            this.btnClearCookies = new DevExpress.XtraEditors.SimpleButton();
            this.chkFiltersEnabled = new DevExpress.XtraEditors.CheckEdit();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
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
            ((System.ComponentModel.ISupportInitialize)(this.chkShowSport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowEventName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowLastBetDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowArbAge.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideAllBetsForMatch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontHideAnything.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideCurrentBet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMaximizeWholeBrowserPanel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupSupport)).BeginInit();
            this.groupSupport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkClearCacheStartup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkClearCookiesStartup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFiltersEnabled.Properties)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dxValidationProvider1
            // 
            this.dxValidationProvider1.ValidationMode = DevExpress.XtraEditors.DXErrorProvider.ValidationMode.Auto;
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
            this.groupControl3.AppearanceCaption.Font = ((System.Drawing.Font)(resources.GetObject("groupControl3.AppearanceCaption.Font")));
            this.groupControl3.AppearanceCaption.Options.UseFont = true;
            this.groupControl3.Controls.Add(this.numHideArbMarkersAfter);
            this.groupControl3.Controls.Add(this.label4);
            this.groupControl3.Controls.Add(this.chkShowArbMarkers);
            this.groupControl3.Controls.Add(this.chkShowSport);
            this.groupControl3.Controls.Add(this.chkShowEventName);
            this.groupControl3.Controls.Add(this.chkShowLastBetDate);
            this.groupControl3.Controls.Add(this.chkShowArbAge);
            resources.ApplyResources(this.groupControl3, "groupControl3");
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
            this.numHideArbMarkersAfter.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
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
            // chkShowSport
            // 
            resources.ApplyResources(this.chkShowSport, "chkShowSport");
            this.chkShowSport.Name = "chkShowSport";
            this.chkShowSport.Properties.AutoWidth = true;
            this.chkShowSport.Properties.Caption = resources.GetString("chkShowSport.Properties.Caption");
            // 
            // chkShowEventName
            // 
            resources.ApplyResources(this.chkShowEventName, "chkShowEventName");
            this.chkShowEventName.Name = "chkShowEventName";
            this.chkShowEventName.Properties.AutoWidth = true;
            this.chkShowEventName.Properties.Caption = resources.GetString("chkShowEventName.Properties.Caption");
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
            this.groupControl1.Controls.Add(this.chkHideAllBetsForMatch);
            this.groupControl1.Controls.Add(this.chkDontHideAnything);
            this.groupControl1.Controls.Add(this.chkHideCurrentBet);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.chkMaximizeWholeBrowserPanel);
            this.groupControl1.Name = "groupControl1";
            // 
            // chkHideAllBetsForMatch
            // 
            resources.ApplyResources(this.chkHideAllBetsForMatch, "chkHideAllBetsForMatch");
            this.chkHideAllBetsForMatch.Name = "chkHideAllBetsForMatch";
            this.chkHideAllBetsForMatch.Properties.Caption = resources.GetString("chkHideAllBetsForMatch.Properties.Caption");
            this.chkHideAllBetsForMatch.Properties.CheckStyle = unchecked((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this.chkHideAllBetsForMatch.Properties.RadioGroupIndex = 1;
            this.chkHideAllBetsForMatch.TabStop = false;
            // 
            // chkDontHideAnything
            // 
            resources.ApplyResources(this.chkDontHideAnything, "chkDontHideAnything");
            this.chkDontHideAnything.Name = "chkDontHideAnything";
            this.chkDontHideAnything.Properties.Caption = resources.GetString("chkDontHideAnything.Properties.Caption");
            this.chkDontHideAnything.Properties.CheckStyle = unchecked((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this.chkDontHideAnything.Properties.RadioGroupIndex = 1;
            this.chkDontHideAnything.TabStop = false;
            // 
            // chkHideCurrentBet
            // 
            resources.ApplyResources(this.chkHideCurrentBet, "chkHideCurrentBet");
            this.chkHideCurrentBet.Name = "chkHideCurrentBet";
            this.chkHideCurrentBet.Properties.Caption = resources.GetString("chkHideCurrentBet.Properties.Caption");
            this.chkHideCurrentBet.Properties.CheckStyle = unchecked((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this.chkHideCurrentBet.Properties.RadioGroupIndex = 1;
            this.chkHideCurrentBet.TabStop = false;
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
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
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.groupControl3);
            this.flowLayoutPanel1.Controls.Add(this.groupControl2);
            this.flowLayoutPanel1.Controls.Add(this.groupControl1);
            this.flowLayoutPanel1.Controls.Add(this.groupSupport);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Layout += new System.Windows.Forms.LayoutEventHandler(this.flowLayoutPanel1_Layout);
            // 
            // OptionsApplication
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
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
            ((System.ComponentModel.ISupportInitialize)(this.chkShowSport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowEventName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowLastBetDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowArbAge.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideAllBetsForMatch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontHideAnything.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideCurrentBet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMaximizeWholeBrowserPanel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupSupport)).EndInit();
            this.groupSupport.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkClearCacheStartup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkClearCookiesStartup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFiltersEnabled.Properties)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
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
        private DevExpress.XtraEditors.CheckEdit chkShowSport;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private DevExpress.XtraEditors.CheckEdit chkHideAllBetsForMatch;
        private DevExpress.XtraEditors.CheckEdit chkDontHideAnything;
        private DevExpress.XtraEditors.CheckEdit chkHideCurrentBet;
    }
}
