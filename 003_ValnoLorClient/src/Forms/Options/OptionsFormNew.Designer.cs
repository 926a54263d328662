namespace ValnoLor.Client.Forms.Options
{
    partial class OptionsFormNew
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsFormNew));
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navArbitragesFilters = new DevExpress.XtraNavBar.NavBarItem();
            this.navBookmakerFilters = new DevExpress.XtraNavBar.NavBarItem();
            this.navSportsMarketsFilters = new DevExpress.XtraNavBar.NavBarItem();
            this.navSecurity = new DevExpress.XtraNavBar.NavBarItem();
            this.panel1 = new DevExpress.XtraEditors.PanelControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.defaultToolTipController1 = new DevExpress.Utils.DefaultToolTipController(this.components);
            this.navBarControl2 = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarGroup2 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navAlertsOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navApplicationOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navBookmakerOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navUserOptions = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarItem7 = new DevExpress.XtraNavBar.NavBarItem();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl2)).BeginInit();
            this.SuspendLayout();
            // 
            // imageCollection1
            // 
            resources.ApplyResources(this.imageCollection1, "imageCollection1");
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(8, "address_book.png");
            this.imageCollection1.Images.SetKeyName(9, "address_book_options.png");
            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = this.navBarGroup1;
            this.navBarControl1.AllowSelectedLink = true;
            this.navBarControl1.Appearance.GroupHeader.Font = ((System.Drawing.Font)(resources.GetObject("navBarControl1.Appearance.GroupHeader.Font")));
            this.navBarControl1.Appearance.GroupHeader.Options.UseFont = true;
            this.navBarControl1.Appearance.GroupHeaderActive.Font = ((System.Drawing.Font)(resources.GetObject("navBarControl1.Appearance.GroupHeaderActive.Font")));
            this.navBarControl1.Appearance.GroupHeaderActive.Options.UseFont = true;
            this.navBarControl1.Appearance.GroupHeaderHotTracked.Font = ((System.Drawing.Font)(resources.GetObject("navBarControl1.Appearance.GroupHeaderHotTracked.Font")));
            this.navBarControl1.Appearance.GroupHeaderHotTracked.Options.UseFont = true;
            this.navBarControl1.Appearance.GroupHeaderPressed.Font = ((System.Drawing.Font)(resources.GetObject("navBarControl1.Appearance.GroupHeaderPressed.Font")));
            this.navBarControl1.Appearance.GroupHeaderPressed.Options.UseFont = true;
            this.navBarControl1.Appearance.Item.Options.UseTextOptions = true;
            this.navBarControl1.Appearance.Item.TextOptions.Trimming = DevExpress.Utils.Trimming.None;
            this.navBarControl1.Appearance.Item.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.navBarControl1.Appearance.ItemHotTracked.ForeColor = ((System.Drawing.Color)(resources.GetObject("navBarControl1.Appearance.ItemHotTracked.ForeColor")));
            this.navBarControl1.Appearance.ItemHotTracked.Options.UseFont = true;
            this.navBarControl1.Appearance.ItemHotTracked.Options.UseForeColor = true;
            this.navBarControl1.Appearance.ItemPressed.ForeColor = ((System.Drawing.Color)(resources.GetObject("navBarControl1.Appearance.ItemPressed.ForeColor")));
            this.navBarControl1.Appearance.ItemPressed.Options.UseFont = true;
            this.navBarControl1.Appearance.ItemPressed.Options.UseForeColor = true;
            this.navBarControl1.ContentButtonHint = null;
            this.navBarControl1.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.AllowDrop;
            resources.ApplyResources(this.navBarControl1, "navBarControl1");
            this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroup1});
            this.navBarControl1.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.navArbitragesFilters,
            this.navSportsMarketsFilters,
            this.navBookmakerFilters,
            this.navSecurity});
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
            this.navBarControl1.OptionsNavPane.ShowExpandButton = false;
            this.navBarControl1.OptionsNavPane.ShowOverflowPanel = false;
            this.navBarControl1.OptionsNavPane.ShowSplitter = false;
            this.navBarControl1.PaintStyleKind = DevExpress.XtraNavBar.NavBarViewKind.NavigationPane;
            this.navBarControl1.SelectLinkOnPress = false;
            this.navBarControl1.SmallImages = this.imageCollection1;
            this.navBarControl1.StoreDefaultPaintStyleName = true;
            this.navBarControl1.LinkPressed += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarControl_LinkPressed);
            // 
            // navBarGroup1
            // 
            resources.ApplyResources(this.navBarGroup1, "navBarGroup1");
            this.navBarGroup1.Expanded = true;
            this.navBarGroup1.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navArbitragesFilters),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBookmakerFilters),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navSportsMarketsFilters)});
            this.navBarGroup1.Name = "navBarGroup1";
            this.navBarGroup1.NavigationPaneVisible = false;
            this.navBarGroup1.SelectedLinkIndex = 2;
            // 
            // navArbitragesFilters
            // 
            resources.ApplyResources(this.navArbitragesFilters, "navArbitragesFilters");
            this.navArbitragesFilters.Name = "navArbitragesFilters";
            // 
            // navBookmakerFilters
            // 
            resources.ApplyResources(this.navBookmakerFilters, "navBookmakerFilters");
            this.navBookmakerFilters.Name = "navBookmakerFilters";
            // 
            // navSportsMarketsFilters
            // 
            resources.ApplyResources(this.navSportsMarketsFilters, "navSportsMarketsFilters");
            this.navSportsMarketsFilters.Name = "navSportsMarketsFilters";
            // 
            // navSecurity
            // 
            resources.ApplyResources(this.navSecurity, "navSecurity");
            this.navSecurity.Name = "navSecurity";
            // 
            // panel1
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this.panel1, ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("panel1.AllowHtmlText"))));
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panel1.Name = "panel1";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // defaultToolTipController1
            // 
            this.defaultToolTipController1.DefaultController.AllowHtmlText = true;
            this.defaultToolTipController1.DefaultController.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("defaultToolTipController1.DefaultController.Appearance.ForeColor")));
            this.defaultToolTipController1.DefaultController.Appearance.Options.UseForeColor = true;
            this.defaultToolTipController1.DefaultController.AutoPopDelay = 20000;
            this.defaultToolTipController1.DefaultController.InitialDelay = 300;
            this.defaultToolTipController1.DefaultController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            // 
            // navBarControl2
            // 
            this.navBarControl2.ActiveGroup = this.navBarGroup2;
            this.navBarControl2.AllowSelectedLink = true;
            this.navBarControl2.Appearance.GroupHeader.Font = ((System.Drawing.Font)(resources.GetObject("navBarControl2.Appearance.GroupHeader.Font")));
            this.navBarControl2.Appearance.GroupHeader.Options.UseFont = true;
            this.navBarControl2.Appearance.GroupHeaderActive.Font = ((System.Drawing.Font)(resources.GetObject("navBarControl2.Appearance.GroupHeaderActive.Font")));
            this.navBarControl2.Appearance.GroupHeaderActive.Options.UseFont = true;
            this.navBarControl2.Appearance.GroupHeaderHotTracked.Font = ((System.Drawing.Font)(resources.GetObject("navBarControl2.Appearance.GroupHeaderHotTracked.Font")));
            this.navBarControl2.Appearance.GroupHeaderHotTracked.Options.UseFont = true;
            this.navBarControl2.Appearance.GroupHeaderPressed.Font = ((System.Drawing.Font)(resources.GetObject("navBarControl2.Appearance.GroupHeaderPressed.Font")));
            this.navBarControl2.Appearance.GroupHeaderPressed.Options.UseFont = true;
            this.navBarControl2.Appearance.Item.Options.UseTextOptions = true;
            this.navBarControl2.Appearance.Item.TextOptions.Trimming = DevExpress.Utils.Trimming.None;
            this.navBarControl2.Appearance.Item.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.navBarControl2.Appearance.ItemHotTracked.ForeColor = ((System.Drawing.Color)(resources.GetObject("navBarControl2.Appearance.ItemHotTracked.ForeColor")));
            this.navBarControl2.Appearance.ItemHotTracked.Options.UseFont = true;
            this.navBarControl2.Appearance.ItemHotTracked.Options.UseForeColor = true;
            this.navBarControl2.Appearance.ItemPressed.ForeColor = ((System.Drawing.Color)(resources.GetObject("navBarControl2.Appearance.ItemPressed.ForeColor")));
            this.navBarControl2.Appearance.ItemPressed.Options.UseFont = true;
            this.navBarControl2.Appearance.ItemPressed.Options.UseForeColor = true;
            this.navBarControl2.ContentButtonHint = null;
            this.navBarControl2.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroup2});
            this.navBarControl2.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.navAlertsOptions,
            this.navApplicationOptions,
            this.navUserOptions,
            this.navBarItem7,
            this.navBookmakerOptions});
            resources.ApplyResources(this.navBarControl2, "navBarControl2");
            this.navBarControl2.Name = "navBarControl2";
            this.navBarControl2.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth1")));
            this.navBarControl2.OptionsNavPane.ShowExpandButton = false;
            this.navBarControl2.OptionsNavPane.ShowOverflowPanel = false;
            this.navBarControl2.OptionsNavPane.ShowSplitter = false;
            this.navBarControl2.PaintStyleKind = DevExpress.XtraNavBar.NavBarViewKind.NavigationPane;
            this.navBarControl2.SelectLinkOnPress = false;
            this.navBarControl2.SmallImages = this.imageCollection1;
            this.navBarControl2.StoreDefaultPaintStyleName = true;
            this.navBarControl2.LinkPressed += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarControl_LinkPressed);
            // 
            // navBarGroup2
            // 
            resources.ApplyResources(this.navBarGroup2, "navBarGroup2");
            this.navBarGroup2.Expanded = true;
            this.navBarGroup2.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navAlertsOptions),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navApplicationOptions),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBookmakerOptions),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navUserOptions)});
            this.navBarGroup2.Name = "navBarGroup2";
            this.navBarGroup2.NavigationPaneVisible = false;
            this.navBarGroup2.SelectedLinkIndex = 2;
            // 
            // navAlertsOptions
            // 
            resources.ApplyResources(this.navAlertsOptions, "navAlertsOptions");
            this.navAlertsOptions.Name = "navAlertsOptions";
            // 
            // navApplicationOptions
            // 
            resources.ApplyResources(this.navApplicationOptions, "navApplicationOptions");
            this.navApplicationOptions.Name = "navApplicationOptions";
            // 
            // navBookmakerOptions
            // 
            resources.ApplyResources(this.navBookmakerOptions, "navBookmakerOptions");
            this.navBookmakerOptions.Name = "navBookmakerOptions";
            // 
            // navUserOptions
            // 
            resources.ApplyResources(this.navUserOptions, "navUserOptions");
            this.navUserOptions.Name = "navUserOptions";
            // 
            // navBarItem7
            // 
            resources.ApplyResources(this.navBarItem7, "navBarItem7");
            this.navBarItem7.Name = "navBarItem7";
            // 
            // OptionsFormNew
            // 
            this.defaultToolTipController1.SetAllowHtmlText(this, ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("$this.AllowHtmlText"))));
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.navBarControl2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.navBarControl1);
            this.Name = "OptionsFormNew";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Load += new System.EventHandler(this.OptionsFormNew_Load);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl2)).EndInit();
            this.ResumeLayout(false);

        }

        public DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup1;
        private DevExpress.XtraNavBar.NavBarItem navArbitragesFilters;
        private DevExpress.XtraNavBar.NavBarItem navSportsMarketsFilters;
        private DevExpress.XtraNavBar.NavBarItem navSecurity;
        private DevExpress.XtraEditors.PanelControl panel1;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.Utils.DefaultToolTipController defaultToolTipController1;
        private DevExpress.XtraNavBar.NavBarControl navBarControl2;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup2;
        private DevExpress.XtraNavBar.NavBarItem navAlertsOptions;
        private DevExpress.XtraNavBar.NavBarItem navApplicationOptions;
        private DevExpress.XtraNavBar.NavBarItem navUserOptions;
        private DevExpress.XtraNavBar.NavBarItem navBarItem7;
        private DevExpress.XtraNavBar.NavBarItem navBookmakerFilters;
        private DevExpress.XtraNavBar.NavBarItem navBookmakerOptions;
    }
}
