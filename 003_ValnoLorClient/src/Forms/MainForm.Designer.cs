#pragma warning disable 1591

namespace ValnoLor.Client.Forms
{
    public sealed partial class MainForm
    {    
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barMain = new DevExpress.XtraBars.Bar();
            this.btnBet = new DevExpress.XtraBars.BarButtonItem();
            this.btnOptions = new DevExpress.XtraBars.BarButtonItem();
            this.btnCalculator = new DevExpress.XtraBars.BarButtonItem();
            this.menuDebug = new DevExpress.XtraBars.BarSubItem();
            this.barSubItemLoadData = new DevExpress.XtraBars.BarSubItem();
            this.btnLoad = new DevExpress.XtraBars.BarButtonItem();
            this.btnLoadLastBetDate = new DevExpress.XtraBars.BarButtonItem();
            this.btnSave = new DevExpress.XtraBars.BarButtonItem();
            this.btnStart = new DevExpress.XtraBars.BarButtonItem();
            this.btnPause = new DevExpress.XtraBars.BarButtonItem();
            this.btnGetAtuosurfTestData = new DevExpress.XtraBars.BarButtonItem();
            this.btnBetTestData = new DevExpress.XtraBars.BarSubItem();
            this.btnBet1 = new DevExpress.XtraBars.BarButtonItem();
            this.btnBet2 = new DevExpress.XtraBars.BarButtonItem();
            this.btnBet3 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.btnBet1NoLogin = new DevExpress.XtraBars.BarButtonItem();
            this.btnBet2NoLogin = new DevExpress.XtraBars.BarButtonItem();
            this.btnBet3NoLogin = new DevExpress.XtraBars.BarButtonItem();
            this.btnTest = new DevExpress.XtraBars.BarButtonItem();
            this.btnWindows = new DevExpress.XtraBars.BarMdiChildrenListItem();
            this.btnUpdateDebug = new DevExpress.XtraBars.BarButtonItem();
            this.btnMiscTest = new DevExpress.XtraBars.BarButtonItem();
            this.btnExternalCalculator = new DevExpress.XtraBars.BarButtonItem();
            this.btnArbLog = new DevExpress.XtraBars.BarButtonItem();
            this.btnExitDebugMode = new DevExpress.XtraBars.BarButtonItem();
            this.menuDebugLogin = new DevExpress.XtraBars.BarButtonItem();
            this.menuDebugGetArbs = new DevExpress.XtraBars.BarButtonItem();
            this.menuAccountInfoForm = new DevExpress.XtraBars.BarButtonItem();
            this.btnDebugLog = new DevExpress.XtraBars.BarCheckItem();
            this.txtMinArb = new DevExpress.XtraBars.BarEditItem();
            this.txtMinArbEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.dropRequired = new DevExpress.XtraBars.BarEditItem();
            this.dropRequiredEdit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.txtMinOdds = new DevExpress.XtraBars.BarEditItem();
            this.txtMinOddsEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.txtBankroll = new DevExpress.XtraBars.BarEditItem();
            this.txtBankrollEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.dropActiveSettingsProfile = new DevExpress.XtraBars.BarEditItem();
            this.dropActiveSettingsProfileEdit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.btnBonusInformation = new DevExpress.XtraBars.BarButtonItem();
            this.btnBetTracker = new DevExpress.XtraBars.BarButtonItem();
            this.btnBetfair = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuBetfair = new DevExpress.XtraBars.PopupMenu(this.components);
            this.menuBetfairViewBets = new DevExpress.XtraBars.BarButtonItem();
            this.menuBetfairLogout = new DevExpress.XtraBars.BarButtonItem();
            this.btnUpdate = new DevExpress.XtraBars.BarButtonItem();
            this.btnBuyFullVersion = new DevExpress.XtraBars.BarButtonItem();
            this.btnExit = new DevExpress.XtraBars.BarButtonItem();
            this.btnHelp = new DevExpress.XtraBars.BarButtonItem();
            this.btnManual = new DevExpress.XtraBars.BarButtonItem();
            this.barStatus = new DevExpress.XtraBars.Bar();
            this.lblStatus = new ValnoLor.Client.Controls.BarStaticItemTimed();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.menuBookieTest = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem2 = new DevExpress.XtraBars.BarSubItem();
            this.editArb = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.editReliability = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.chkFiltersEnabledEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.contextMenuNotifyIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.panelMain = new DevExpress.XtraEditors.PanelControl();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.alertControl1 = new DevExpress.XtraBars.Alerter.AlertControl(this.components);
            this.btnManualHelp = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinArbEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropRequiredEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinOddsEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBankrollEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropActiveSettingsProfileEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuBetfair)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editArb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editReliability)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFiltersEnabledEdit)).BeginInit();
            this.contextMenuNotifyIcon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelMain)).BeginInit();
            this.SuspendLayout();
            // 
            // imageCollection1
            // 
            resources.ApplyResources(this.imageCollection1, "imageCollection1");
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(60, "valnolor");
            this.imageCollection1.Images.SetKeyName(62, "spirebetting");
            this.imageCollection1.Images.SetKeyName(63, "kate.png");
            this.imageCollection1.Images.SetKeyName(64, "address_book.png");
            this.imageCollection1.Images.SetKeyName(65, "betMB");
            this.imageCollection1.Images.SetKeyName(66, "pauseMB");
            this.imageCollection1.Images.SetKeyName(67, "Gift.png");
            this.imageCollection1.Images.SetKeyName(68, "Gift2.png");
            this.imageCollection1.Images.SetKeyName(69, "Gift3.png");
            this.imageCollection1.Images.SetKeyName(70, "Gift4.png");
            this.imageCollection1.Images.SetKeyName(71, "autobet32.png");
            this.imageCollection1.Images.SetKeyName(72, "betfair32trans.png");
            this.imageCollection1.Images.SetKeyName(73, "Tesseract32.png");
            this.imageCollection1.Images.SetKeyName(74, "BettingGods.ico");
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowMoveBarOnToolbar = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barMain,
            this.barStatus});
            this.barManager1.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories1")))});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageCollection1;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnStart,
            this.btnOptions,
            this.btnCalculator,
            this.btnHelp,
            this.lblStatus,
            this.btnLoad,
            this.btnSave,
            this.btnPause,
            this.menuBookieTest,
            this.btnWindows,
            this.btnBet,
            this.btnBetTestData,
            this.btnBet1,
            this.btnBet2,
            this.btnBet3,
            this.btnGetAtuosurfTestData,
            this.btnUpdate,
            this.menuDebug,
            this.barSubItem2,
            this.btnTest,
            this.btnUpdateDebug,
            this.btnMiscTest,
            this.btnBuyFullVersion,
            this.btnExit,
            this.btnExternalCalculator,
            this.btnExitDebugMode,
            this.txtMinArb,
            this.dropRequired,
            this.txtMinOdds,
            this.txtBankroll,
            this.btnArbLog,
            this.menuDebugLogin,
            this.menuDebugGetArbs,
            this.menuAccountInfoForm,
            this.btnBonusInformation,
            this.btnBetfair,
            this.menuBetfairViewBets,
            this.menuBetfairLogout,
            this.barSubItemLoadData,
            this.btnLoadLastBetDate,
            this.btnManual,
            this.btnBet1NoLogin,
            this.btnBet2NoLogin,
            this.btnBet3NoLogin,
            this.barSubItem1,
            this.btnDebugLog,
            this.dropActiveSettingsProfile,
            this.btnBetTracker});
            this.barManager1.MaxItemId = 94;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.editArb,
            this.editReliability,
            this.txtMinArbEdit,
            this.dropRequiredEdit,
            this.txtMinOddsEdit,
            this.chkFiltersEnabledEdit,
            this.dropActiveSettingsProfileEdit});
            this.barManager1.ShowFullMenus = true;
            this.barManager1.StatusBar = this.barStatus;
            this.barManager1.TransparentEditors = true;
            // 
            // barMain
            // 
            this.barMain.BarName = "Main";
            this.barMain.DockCol = 0;
            this.barMain.DockRow = 0;
            this.barMain.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barMain.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnBet),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnOptions),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCalculator),
            new DevExpress.XtraBars.LinkPersistInfo(this.menuDebug, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnStart),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Width, this.txtMinArb, "", true, true, true, 41),
            new DevExpress.XtraBars.LinkPersistInfo(this.dropRequired, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.txtMinOdds),
            new DevExpress.XtraBars.LinkPersistInfo(this.txtBankroll, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.dropActiveSettingsProfile),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnBonusInformation, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnBetTracker),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnBetfair),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnUpdate),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnBuyFullVersion),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExit),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnHelp, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnManual)});
            this.barMain.OptionsBar.AllowQuickCustomization = false;
            this.barMain.OptionsBar.DrawDragBorder = false;
            this.barMain.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barMain, "barMain");
            // 
            // btnBet
            // 
            resources.ApplyResources(this.btnBet, "btnBet");
            this.btnBet.Id = 9;
            this.btnBet.ImageIndex = 14;
            this.btnBet.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Alt));
            this.btnBet.Name = "btnBet";
            this.btnBet.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnBet.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBet_ItemClick);
            // 
            // btnOptions
            // 
            resources.ApplyResources(this.btnOptions, "btnOptions");
            this.btnOptions.Id = 6;
            this.btnOptions.ImageIndex = 12;
            this.btnOptions.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Alt));
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnOptions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOptions_ItemClick);
            // 
            // btnCalculator
            // 
            resources.ApplyResources(this.btnCalculator, "btnCalculator");
            this.btnCalculator.Id = 31;
            this.btnCalculator.ImageIndex = 15;
            this.btnCalculator.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Alt));
            this.btnCalculator.Name = "btnCalculator";
            this.btnCalculator.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnCalculator.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCalculator_ItemClick);
            // 
            // menuDebug
            // 
            resources.ApplyResources(this.menuDebug, "menuDebug");
            this.menuDebug.Id = 42;
            this.menuDebug.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemLoadData),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnStart),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPause),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnGetAtuosurfTestData),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnBetTestData),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnTest),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnWindows),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnUpdateDebug),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnMiscTest),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExternalCalculator),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnArbLog),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExitDebugMode),
            new DevExpress.XtraBars.LinkPersistInfo(this.menuDebugLogin),
            new DevExpress.XtraBars.LinkPersistInfo(this.menuDebugGetArbs),
            new DevExpress.XtraBars.LinkPersistInfo(this.menuAccountInfoForm),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDebugLog)});
            this.menuDebug.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesText;
            this.menuDebug.Name = "menuDebug";
            this.menuDebug.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.menuDebug.ShowMenuCaption = true;
            this.menuDebug.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barSubItemLoadData
            // 
            resources.ApplyResources(this.barSubItemLoadData, "barSubItemLoadData");
            this.barSubItemLoadData.Id = 84;
            this.barSubItemLoadData.ImageIndex = 8;
            this.barSubItemLoadData.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnLoad),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnLoadLastBetDate)});
            this.barSubItemLoadData.Name = "barSubItemLoadData";
            // 
            // btnLoad
            // 
            this.btnLoad.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            resources.ApplyResources(this.btnLoad, "btnLoad");
            this.btnLoad.Id = 22;
            this.btnLoad.ImageIndex = 8;
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnLoad_ItemClick);
            // 
            // btnLoadLastBetDate
            // 
            resources.ApplyResources(this.btnLoadLastBetDate, "btnLoadLastBetDate");
            this.btnLoadLastBetDate.Id = 85;
            this.btnLoadLastBetDate.ImageIndex = 8;
            this.btnLoadLastBetDate.Name = "btnLoadLastBetDate";
            this.btnLoadLastBetDate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnLoadLastBetDate_ItemClick);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Id = 23;
            this.btnSave.ImageIndex = 2;
            this.btnSave.Name = "btnSave";
            this.btnSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSave_ItemClick);
            // 
            // btnStart
            // 
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.Id = 1;
            this.btnStart.ImageIndex = 13;
            this.btnStart.ImageIndexDisabled = 55;
            this.btnStart.Name = "btnStart";
            this.btnStart.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnStart.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnStart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnStart_ItemClick);
            // 
            // btnPause
            // 
            resources.ApplyResources(this.btnPause, "btnPause");
            this.btnPause.Id = 24;
            this.btnPause.ImageIndex = 13;
            this.btnPause.ImageIndexDisabled = 54;
            this.btnPause.Name = "btnPause";
            this.btnPause.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPause_ItemClick);
            // 
            // btnGetAtuosurfTestData
            // 
            resources.ApplyResources(this.btnGetAtuosurfTestData, "btnGetAtuosurfTestData");
            this.btnGetAtuosurfTestData.Id = 40;
            this.btnGetAtuosurfTestData.ImageIndex = 8;
            this.btnGetAtuosurfTestData.Name = "btnGetAtuosurfTestData";
            this.btnGetAtuosurfTestData.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnGetAtuosurfTestData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnGetAtuosurfTestData_ItemClick);
            // 
            // btnBetTestData
            // 
            resources.ApplyResources(this.btnBetTestData, "btnBetTestData");
            this.btnBetTestData.Id = 36;
            this.btnBetTestData.ImageIndex = 14;
            this.btnBetTestData.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnBet1),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnBet2),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnBet3),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem1)});
            this.btnBetTestData.Name = "btnBetTestData";
            this.btnBetTestData.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // btnBet1
            // 
            resources.ApplyResources(this.btnBet1, "btnBet1");
            this.btnBet1.Id = 37;
            this.btnBet1.Name = "btnBet1";
            this.btnBet1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBet1_ItemClick);
            // 
            // btnBet2
            // 
            resources.ApplyResources(this.btnBet2, "btnBet2");
            this.btnBet2.Id = 38;
            this.btnBet2.Name = "btnBet2";
            this.btnBet2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBet2_ItemClick);
            // 
            // btnBet3
            // 
            resources.ApplyResources(this.btnBet3, "btnBet3");
            this.btnBet3.Id = 39;
            this.btnBet3.Name = "btnBet3";
            this.btnBet3.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBet3_ItemClick);
            // 
            // barSubItem1
            // 
            resources.ApplyResources(this.barSubItem1, "barSubItem1");
            this.barSubItem1.Id = 90;
            this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnBet1NoLogin),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnBet2NoLogin),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnBet3NoLogin)});
            this.barSubItem1.Name = "barSubItem1";
            // 
            // btnBet1NoLogin
            // 
            resources.ApplyResources(this.btnBet1NoLogin, "btnBet1NoLogin");
            this.btnBet1NoLogin.Id = 87;
            this.btnBet1NoLogin.Name = "btnBet1NoLogin";
            this.btnBet1NoLogin.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBet1NoLogin_ItemClick);
            // 
            // btnBet2NoLogin
            // 
            resources.ApplyResources(this.btnBet2NoLogin, "btnBet2NoLogin");
            this.btnBet2NoLogin.Id = 88;
            this.btnBet2NoLogin.Name = "btnBet2NoLogin";
            this.btnBet2NoLogin.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBet2NoLogin_ItemClick);
            // 
            // btnBet3NoLogin
            // 
            resources.ApplyResources(this.btnBet3NoLogin, "btnBet3NoLogin");
            this.btnBet3NoLogin.Id = 89;
            this.btnBet3NoLogin.Name = "btnBet3NoLogin";
            this.btnBet3NoLogin.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBet3NoLogin_ItemClick);
            // 
            // btnTest
            // 
            resources.ApplyResources(this.btnTest, "btnTest");
            this.btnTest.Id = 49;
            this.btnTest.ImageIndex = 21;
            this.btnTest.Name = "btnTest";
            this.btnTest.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnTest.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnTest_ItemClick);
            // 
            // btnWindows
            // 
            resources.ApplyResources(this.btnWindows, "btnWindows");
            this.btnWindows.Id = 28;
            this.btnWindows.ImageIndex = 37;
            this.btnWindows.Name = "btnWindows";
            this.btnWindows.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // btnUpdateDebug
            // 
            resources.ApplyResources(this.btnUpdateDebug, "btnUpdateDebug");
            this.btnUpdateDebug.Id = 50;
            this.btnUpdateDebug.ImageIndex = 59;
            this.btnUpdateDebug.Name = "btnUpdateDebug";
            this.btnUpdateDebug.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnUpdateDebug.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnUpdateDebug_ItemClick);
            // 
            // btnMiscTest
            // 
            resources.ApplyResources(this.btnMiscTest, "btnMiscTest");
            this.btnMiscTest.Id = 55;
            this.btnMiscTest.ImageIndex = 52;
            this.btnMiscTest.Name = "btnMiscTest";
            this.btnMiscTest.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnMiscTest_Click);
            // 
            // btnExternalCalculator
            // 
            resources.ApplyResources(this.btnExternalCalculator, "btnExternalCalculator");
            this.btnExternalCalculator.Id = 59;
            this.btnExternalCalculator.ImageIndex = 15;
            this.btnExternalCalculator.Name = "btnExternalCalculator";
            this.btnExternalCalculator.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExternalCalculator_ItemClick);
            // 
            // btnArbLog
            // 
            resources.ApplyResources(this.btnArbLog, "btnArbLog");
            this.btnArbLog.Id = 65;
            this.btnArbLog.ImageIndex = 64;
            this.btnArbLog.Name = "btnArbLog";
            this.btnArbLog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnArbLog_ItemClick);
            // 
            // btnExitDebugMode
            // 
            resources.ApplyResources(this.btnExitDebugMode, "btnExitDebugMode");
            this.btnExitDebugMode.Id = 60;
            this.btnExitDebugMode.Name = "btnExitDebugMode";
            this.btnExitDebugMode.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExitDebugMode_ItemClick);
            // 
            // menuDebugLogin
            // 
            resources.ApplyResources(this.menuDebugLogin, "menuDebugLogin");
            this.menuDebugLogin.Id = 72;
            this.menuDebugLogin.Name = "menuDebugLogin";
            this.menuDebugLogin.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnLoginDebug_ItemClick);
            // 
            // menuDebugGetArbs
            // 
            resources.ApplyResources(this.menuDebugGetArbs, "menuDebugGetArbs");
            this.menuDebugGetArbs.Id = 73;
            this.menuDebugGetArbs.Name = "menuDebugGetArbs";
            this.menuDebugGetArbs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.menuDebugGetArbs_ItemClick);
            // 
            // menuAccountInfoForm
            // 
            resources.ApplyResources(this.menuAccountInfoForm, "menuAccountInfoForm");
            this.menuAccountInfoForm.Id = 74;
            this.menuAccountInfoForm.Name = "menuAccountInfoForm";
            this.menuAccountInfoForm.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.menuAccountInfoForm_ItemClick);
            // 
            // btnDebugLog
            // 
            resources.ApplyResources(this.btnDebugLog, "btnDebugLog");
            this.btnDebugLog.CloseSubMenuOnClick = false;
            this.btnDebugLog.Id = 91;
            this.btnDebugLog.ImageIndex = 4;
            this.btnDebugLog.Name = "btnDebugLog";
            this.btnDebugLog.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDebugLog_CheckedChanged);
            // 
            // txtMinArb
            // 
            resources.ApplyResources(this.txtMinArb, "txtMinArb");
            this.txtMinArb.Edit = this.txtMinArbEdit;
            this.txtMinArb.EditValue = new decimal(new int[] {
            123,
            0,
            0,
            131072});
            this.txtMinArb.Id = 61;
            this.txtMinArb.ItemAppearance.Normal.Options.UseTextOptions = true;
            this.txtMinArb.Name = "txtMinArb";
            this.txtMinArb.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            // 
            // txtMinArbEdit
            // 
            resources.ApplyResources(this.txtMinArbEdit, "txtMinArbEdit");
            this.txtMinArbEdit.DisplayFormat.FormatString = "0.0#\'%\'";
            this.txtMinArbEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtMinArbEdit.EditFormat.FormatString = "0.0#";
            this.txtMinArbEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtMinArbEdit.Mask.EditMask = resources.GetString("txtMinArbEdit.Mask.EditMask");
            this.txtMinArbEdit.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtMinArbEdit.Mask.MaskType")));
            this.txtMinArbEdit.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtMinArbEdit.Mask.ShowPlaceHolders")));
            this.txtMinArbEdit.MaxLength = 6;
            this.txtMinArbEdit.Name = "txtMinArbEdit";
            this.txtMinArbEdit.UseParentBackground = true;
            this.txtMinArbEdit.Validating += new System.ComponentModel.CancelEventHandler(this.txtMinArbEdit_Validating);
            // 
            // dropRequired
            // 
            resources.ApplyResources(this.dropRequired, "dropRequired");
            this.dropRequired.Edit = this.dropRequiredEdit;
            this.dropRequired.Id = 63;
            this.dropRequired.Name = "dropRequired";
            this.dropRequired.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            // 
            // dropRequiredEdit
            // 
            this.dropRequiredEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.dropRequiredEdit.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("dropRequiredEdit.Appearance.BorderColor")));
            this.dropRequiredEdit.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("dropRequiredEdit.Appearance.GradientMode")));
            this.dropRequiredEdit.Appearance.Options.UseBorderColor = true;
            this.dropRequiredEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dropRequiredEdit.Buttons"))))});
            this.dropRequiredEdit.CycleOnDblClick = false;
            this.dropRequiredEdit.DropDownRows = 20;
            this.dropRequiredEdit.MaxLength = 50;
            this.dropRequiredEdit.Name = "dropRequiredEdit";
            this.dropRequiredEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.dropRequiredEdit.UseParentBackground = true;
            this.dropRequiredEdit.ValidateOnEnterKey = true;
            this.dropRequiredEdit.SelectedValueChanged += new System.EventHandler(this.dropRequiredEdit_SelectedValueChanged);
            // 
            // txtMinOdds
            // 
            resources.ApplyResources(this.txtMinOdds, "txtMinOdds");
            this.txtMinOdds.Edit = this.txtMinOddsEdit;
            this.txtMinOdds.EditValue = new decimal(new int[] {
            20,
            0,
            0,
            65536});
            this.txtMinOdds.Id = 64;
            this.txtMinOdds.Name = "txtMinOdds";
            this.txtMinOdds.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            // 
            // txtMinOddsEdit
            // 
            this.txtMinOddsEdit.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("txtMinOddsEdit.Appearance.BorderColor")));
            this.txtMinOddsEdit.Appearance.Options.UseBorderColor = true;
            resources.ApplyResources(this.txtMinOddsEdit, "txtMinOddsEdit");
            this.txtMinOddsEdit.DisplayFormat.FormatString = "0.0#";
            this.txtMinOddsEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtMinOddsEdit.EditFormat.FormatString = "0.0#";
            this.txtMinOddsEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtMinOddsEdit.Mask.EditMask = resources.GetString("txtMinOddsEdit.Mask.EditMask");
            this.txtMinOddsEdit.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtMinOddsEdit.Mask.MaskType")));
            this.txtMinOddsEdit.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtMinOddsEdit.Mask.ShowPlaceHolders")));
            this.txtMinOddsEdit.MaxLength = 5;
            this.txtMinOddsEdit.Name = "txtMinOddsEdit";
            this.txtMinOddsEdit.UseParentBackground = true;
            this.txtMinOddsEdit.Validating += new System.ComponentModel.CancelEventHandler(this.txtMinOddsEdit_Validating);
            // 
            // txtBankroll
            // 
            resources.ApplyResources(this.txtBankroll, "txtBankroll");
            this.txtBankroll.CausesValidation = true;
            this.txtBankroll.Edit = this.txtBankrollEdit;
            this.txtBankroll.EditValue = global::ValnoLor.Client.Properties.Settings.Default.Bankroll;
            this.txtBankroll.Id = 61;
            this.txtBankroll.ItemAppearance.Normal.Options.UseTextOptions = true;
            this.txtBankroll.Name = "txtBankroll";
            this.txtBankroll.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            this.txtBankroll.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // txtBankrollEdit
            // 
            this.txtBankrollEdit.AllowMouseWheel = false;
            this.txtBankrollEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.txtBankrollEdit.DisplayFormat.FormatString = "#,0";
            this.txtBankrollEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtBankrollEdit.EditFormat.FormatString = "#,0";
            this.txtBankrollEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtBankrollEdit.Mask.EditMask = resources.GetString("txtBankrollEdit.Mask.EditMask");
            this.txtBankrollEdit.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtBankrollEdit.Mask.MaskType")));
            this.txtBankrollEdit.Mask.SaveLiteral = ((bool)(resources.GetObject("txtBankrollEdit.Mask.SaveLiteral")));
            this.txtBankrollEdit.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtBankrollEdit.Mask.ShowPlaceHolders")));
            this.txtBankrollEdit.MaxLength = 11;
            this.txtBankrollEdit.Name = "txtBankrollEdit";
            this.txtBankrollEdit.UseParentBackground = true;
            this.txtBankrollEdit.ValidateOnEnterKey = true;
            this.txtBankrollEdit.Validating += new System.ComponentModel.CancelEventHandler(this.txtBankrollEdit_Validating);
            // 
            // dropActiveSettingsProfile
            // 
            resources.ApplyResources(this.dropActiveSettingsProfile, "dropActiveSettingsProfile");
            this.dropActiveSettingsProfile.Edit = this.dropActiveSettingsProfileEdit;
            this.dropActiveSettingsProfile.Id = 92;
            this.dropActiveSettingsProfile.Name = "dropActiveSettingsProfile";
            this.dropActiveSettingsProfile.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            this.dropActiveSettingsProfile.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // dropActiveSettingsProfileEdit
            // 
            this.dropActiveSettingsProfileEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this.dropActiveSettingsProfileEdit, "dropActiveSettingsProfileEdit");
            this.dropActiveSettingsProfileEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dropActiveSettingsProfileEdit.Buttons"))))});
            this.dropActiveSettingsProfileEdit.CycleOnDblClick = false;
            this.dropActiveSettingsProfileEdit.Name = "dropActiveSettingsProfileEdit";
            this.dropActiveSettingsProfileEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.dropActiveSettingsProfileEdit.UseParentBackground = true;
            this.dropActiveSettingsProfileEdit.SelectedIndexChanged += new System.EventHandler(this.dropActiveSettingsProfileEdit_SelectedIndexChanged);
            // 
            // btnBonusInformation
            // 
            this.btnBonusInformation.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            resources.ApplyResources(this.btnBonusInformation, "btnBonusInformation");
            this.btnBonusInformation.Id = 75;
            this.btnBonusInformation.ImageIndex = 70;
            this.btnBonusInformation.Name = "btnBonusInformation";
            this.btnBonusInformation.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnBonusInformation.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnBonusInformation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBonusInformation_ItemClick);
            // 
            // btnBetTracker
            // 
            this.btnBetTracker.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.btnBetTracker, "btnBetTracker");
            this.btnBetTracker.Id = 93;
            this.btnBetTracker.ImageIndex = 29;
            this.btnBetTracker.Name = "btnBetTracker";
            this.btnBetTracker.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnBetTracker.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // btnBetfair
            // 
            this.btnBetfair.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnBetfair.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.btnBetfair, "btnBetfair");
            this.btnBetfair.DropDownControl = this.popupMenuBetfair;
            this.btnBetfair.Id = 77;
            this.btnBetfair.ImageIndex = 72;
            this.btnBetfair.Name = "btnBetfair";
            this.btnBetfair.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnBetfair.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBetfair_ItemClick);
            // 
            // popupMenuBetfair
            // 
            this.popupMenuBetfair.AllowRibbonQATMenu = false;
            this.popupMenuBetfair.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.menuBetfairViewBets),
            new DevExpress.XtraBars.LinkPersistInfo(this.menuBetfairLogout)});
            this.popupMenuBetfair.Manager = this.barManager1;
            this.popupMenuBetfair.Name = "popupMenuBetfair";
            // 
            // menuBetfairViewBets
            // 
            resources.ApplyResources(this.menuBetfairViewBets, "menuBetfairViewBets");
            this.menuBetfairViewBets.Id = 82;
            this.menuBetfairViewBets.Name = "menuBetfairViewBets";
            this.menuBetfairViewBets.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.menuBetfairViewBets_ItemClick);
            // 
            // menuBetfairLogout
            // 
            resources.ApplyResources(this.menuBetfairLogout, "menuBetfairLogout");
            this.menuBetfairLogout.Id = 83;
            this.menuBetfairLogout.Name = "menuBetfairLogout";
            this.menuBetfairLogout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.menuBetfairLogout_ItemClick);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.btnUpdate, "btnUpdate");
            this.btnUpdate.Id = 41;
            this.btnUpdate.ImageIndex = 59;
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnUpdate.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnUpdate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnUpdate_ItemClick);
            // 
            // btnBuyFullVersion
            // 
            this.btnBuyFullVersion.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.btnBuyFullVersion, "btnBuyFullVersion");
            this.btnBuyFullVersion.Id = 56;
            this.btnBuyFullVersion.ImageIndex = 61;
            this.btnBuyFullVersion.Name = "btnBuyFullVersion";
            this.btnBuyFullVersion.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnBuyFullVersion.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnBuyFullVersion.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBuyFullVersion_ItemClick);
            // 
            // btnExit
            // 
            this.btnExit.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Id = 58;
            this.btnExit.Name = "btnExit";
            this.btnExit.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnExit.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExit_ItemClick);
            // 
            // btnHelp
            // 
            this.btnHelp.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Id = 18;
            this.btnHelp.ImageIndex = 60;
            this.btnHelp.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F1);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnHelp.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHelp_ItemClick);
            // 
            // btnManual
            // 
            this.btnManual.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.btnManual, "btnManual");
            this.btnManual.Id = 86;
            this.btnManual.ImageIndex = 60;
            this.btnManual.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F1);
            this.btnManual.Name = "btnManual";
            this.btnManual.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnManual.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnManual_ItemClick);
            // 
            // barStatus
            // 
            this.barStatus.BarName = "Status bar";
            this.barStatus.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.barStatus.DockCol = 0;
            this.barStatus.DockRow = 0;
            this.barStatus.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.barStatus.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.lblStatus)});
            this.barStatus.OptionsBar.AllowQuickCustomization = false;
            this.barStatus.OptionsBar.DrawDragBorder = false;
            this.barStatus.OptionsBar.DrawSizeGrip = true;
            this.barStatus.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barStatus, "barStatus");
            // 
            // lblStatus
            // 
            this.lblStatus.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.lblStatus.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            this.lblStatus.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.FlashTime = 500;
            this.lblStatus.Id = 21;
            this.lblStatus.MaxLines = 9;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.TextAlignment = System.Drawing.StringAlignment.Near;
            this.lblStatus.Time = 1500;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            // 
            // menuBookieTest
            // 
            resources.ApplyResources(this.menuBookieTest, "menuBookieTest");
            this.menuBookieTest.CategoryGuid = new System.Guid("2319e233-a525-4b03-9bb8-d86923c00180");
            this.menuBookieTest.Id = 27;
            this.menuBookieTest.Name = "menuBookieTest";
            this.menuBookieTest.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.menuBookieTest.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.menuBookmaker_ItemClick);
            // 
            // barSubItem2
            // 
            resources.ApplyResources(this.barSubItem2, "barSubItem2");
            this.barSubItem2.Id = 43;
            this.barSubItem2.Name = "barSubItem2";
            // 
            // editArb
            // 
            this.editArb.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this.editArb, "editArb");
            this.editArb.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editArb.DisplayFormat.FormatString = "0.0";
            this.editArb.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.editArb.EditFormat.FormatString = "0.0";
            this.editArb.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.editArb.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.editArb.Mask.EditMask = resources.GetString("editArb.Mask.EditMask");
            this.editArb.MaxLength = 4;
            this.editArb.MaxValue = new decimal(new int[] {
            99,
            0,
            0,
            65536});
            this.editArb.Name = "editArb";
            // 
            // editReliability
            // 
            resources.ApplyResources(this.editReliability, "editReliability");
            this.editReliability.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.editReliability.DisplayFormat.FormatString = "0\'%\'";
            this.editReliability.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.editReliability.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.editReliability.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.editReliability.IsFloatValue = false;
            this.editReliability.Mask.EditMask = resources.GetString("editReliability.Mask.EditMask");
            this.editReliability.MaxLength = 3;
            this.editReliability.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.editReliability.Name = "editReliability";
            // 
            // chkFiltersEnabledEdit
            // 
            this.chkFiltersEnabledEdit.Name = "chkFiltersEnabledEdit";
            // 
            // contextMenuNotifyIcon
            // 
            this.contextMenuNotifyIcon.ImageScalingSize = new System.Drawing.Size(28, 28);
            this.contextMenuNotifyIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuOpen,
            this.menuExit});
            this.contextMenuNotifyIcon.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuNotifyIcon, "contextMenuNotifyIcon");
            // 
            // menuOpen
            // 
            resources.ApplyResources(this.menuOpen, "menuOpen");
            this.menuOpen.Name = "menuOpen";
            this.menuOpen.Click += new System.EventHandler(this.menuOpen_Click);
            // 
            // menuExit
            // 
            this.menuExit.Name = "menuExit";
            resources.ApplyResources(this.menuExit, "menuExit");
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // panelMain
            // 
            resources.ApplyResources(this.panelMain, "panelMain");
            this.panelMain.Name = "panelMain";
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuNotifyIcon;
            resources.ApplyResources(this.notifyIcon1, "notifyIcon1");
            this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
            // 
            // alertControl1
            // 
            this.alertControl1.AutoFormDelay = 9000;
            this.alertControl1.AlertClick += new DevExpress.XtraBars.Alerter.AlertClickEventHandler(this.alertControl1_AlertClick);
            this.alertControl1.BeforeFormShow += new DevExpress.XtraBars.Alerter.AlertFormEventHandler(this.alertControl1_BeforeFormShow);
            // 
            // btnManualHelp
            // 
            this.btnManualHelp.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.btnManualHelp, "btnManualHelp");
            this.btnManualHelp.Id = 18;
            this.btnManualHelp.ImageIndex = 60;
            this.btnManualHelp.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F1);
            this.btnManualHelp.Name = "btnManualHelp";
            this.btnManualHelp.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinArbEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropRequiredEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinOddsEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBankrollEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropActiveSettingsProfileEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuBetfair)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editArb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editReliability)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFiltersEnabledEdit)).EndInit();
            this.contextMenuNotifyIcon.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelMain)).EndInit();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar barMain, barStatus;
        private DevExpress.XtraBars.BarButtonItem btnBet, btnOptions, btnCalculator, btnLoad, btnLoadLastBetDate, btnSave, btnStart, btnPause, btnGetAtuosurfTestData, btnBet1, btnBet2, btnBet3, btnBet1NoLogin, btnBet2NoLogin, btnBet3NoLogin, btnTest, btnUpdateDebug, btnMiscTest, btnExternalCalculator, btnArbLog, btnExitDebugMode, menuDebugLogin, menuDebugGetArbs, menuAccountInfoForm, btnBonusInformation, btnBetTracker, btnBetfair, menuBetfairViewBets, menuBetfairLogout, btnUpdate, btnBuyFullVersion, btnExit, btnHelp, btnManual, menuBookieTest, btnManualHelp;
        private DevExpress.XtraBars.BarSubItem menuDebug, barSubItemLoadData, btnBetTestData, barSubItem1, barSubItem2;
        private DevExpress.XtraBars.BarMdiChildrenListItem btnWindows;
        private DevExpress.XtraBars.BarCheckItem btnDebugLog;
        private DevExpress.XtraBars.BarEditItem txtMinArb, dropRequired, txtMinOdds, txtBankroll, dropActiveSettingsProfile;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit txtMinArbEdit, txtMinOddsEdit, txtBankrollEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox dropRequiredEdit, dropActiveSettingsProfileEdit;
        private DevExpress.XtraBars.PopupMenu popupMenuBetfair;
        private ValnoLor.Client.Controls.BarStaticItemTimed lblStatus;
        private DevExpress.XtraBars.BarDockControl barDockControlTop, barDockControlBottom, barDockControlLeft, barDockControlRight;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit editArb, editReliability;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkFiltersEnabledEdit;
        private System.Windows.Forms.ContextMenuStrip contextMenuNotifyIcon;
        private System.Windows.Forms.ToolStripMenuItem menuOpen, menuExit;
        private DevExpress.XtraEditors.PanelControl panelMain;
        private System.Windows.Forms.Timer timer1;
        internal System.Windows.Forms.NotifyIcon notifyIcon1;
        private DevExpress.XtraBars.Alerter.AlertControl alertControl1;
    }
}

#pragma warning restore 1591
