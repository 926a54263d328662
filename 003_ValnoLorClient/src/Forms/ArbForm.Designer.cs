namespace ValnoLor.Client.Forms
{
    partial class ArbForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArbForm));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition1 = new DevExpress.XtraGrid.StyleFormatCondition();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.arbInfo1 = new ValnoLor.Client.Controls.ArbInfo();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.arbBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewDetails = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colEmptyLeft = new DevExpress.XtraGrid.Columns.GridColumn();
            this.col1Grouped = new DevExpress.XtraGrid.Columns.GridColumn();
            this.col1Change = new DevExpress.XtraGrid.Columns.GridColumn();
            this.col2Grouped = new DevExpress.XtraGrid.Columns.GridColumn();
            this.col2Change = new DevExpress.XtraGrid.Columns.GridColumn();
            this.col3Grouped = new DevExpress.XtraGrid.Columns.GridColumn();
            this.col3Change = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEmptyRight = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridViewMain = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colArb = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStakePercent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStakeInCurrency = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRetentionRate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastBetDateFormated = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colArbAgeFormated = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colArbAge = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colConfidence = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSport = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colEvent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colParticipant1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colParticipant2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colParticipants = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOddsType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBet1Grouped = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBet2Grouped = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBet3Grouped = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOutcome = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBetType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colArbReliability = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatchId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnBetGrid = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.bannerControl = new ValnoLor.Client.Controls.BannerControl();
            this.popupMenu2 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barBtnBet = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonUserHideArb = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonUserHideMatch = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonUserHideOdds = new DevExpress.XtraBars.BarButtonItem();
            this.barAdminSubMenu = new DevExpress.XtraBars.BarSubItem();
            this.barAdminHideMenu = new DevExpress.XtraBars.BarSubItem();
            this.barButtonAdminHideArb = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonAdminHideMatch = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonAdminHideOdds = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonAdminHideCMRuleInstance = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonAdminHideCMRuleGroup = new DevExpress.XtraBars.BarButtonItem();
            this.barAdminSaveMenu = new DevExpress.XtraBars.BarSubItem();
            this.barButtonAdminSaveArb = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonAdminSaveMatch = new DevExpress.XtraBars.BarButtonItem();
            this.barAdminCopyMenu = new DevExpress.XtraBars.BarSubItem();
            this.barButtonAdminCopyArbId = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonAdminCopyMatchId = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonAdminCopyOddsId = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnConfirmPlacedBet = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barBtnHideArb = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnMarkArbAsBad = new DevExpress.XtraBars.BarButtonItem();
            this.colArbID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAliasP1Info = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAliasP2Info = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLayOdds1Bookie1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLayOdds2Bookie1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLayOdds3Bookie1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLayOdds1Bookie2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLayOdds2Bookie2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLayOdds3Bookie2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLayOdds1Bookie3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLayOdds2Bookie3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLayOdds3Bookie3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLay = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOdds1Bookie1Info = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOdds2Bookie1Info = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOdds3Bookie1Info = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOdds1Bookie2Info = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOdds2Bookie2Info = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOdds3Bookie2Info = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOdds1Bookie3Info = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOdds2Bookie3Info = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOdds3Bookie3Info = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLayOdds1Bookie1Info = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLayOdds2Bookie1Info = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLayOdds3Bookie1Info = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLayOdds1Bookie2Info = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLayOdds2Bookie2Info = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLayOdds3Bookie2Info = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLayOdds1Bookie3Info = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLayOdds2Bookie3Info = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLayOdds3Bookie3Info = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colParticipant1Hcp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colParticipant2Hcp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colParticipant1HcpDec = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colParticipant2HcpDec = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colParticipant1HandicapBookie1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colParticipant2HandicapBookie1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colParticipant1HandicapBookie2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colParticipant2HandicapBookie2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGameLengthRuleBookie1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGameLengthRuleBookie2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGameLengthRuleBookie3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOverUnderLimit1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOverUnderLimit2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOverLimitBookie1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnderLimitBookie1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOverLimitBookie2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnderLimitBookie2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colArbReliabilityDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWarningDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSlaveId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colServerId = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arbBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBetGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            resources.ApplyResources(this.splitContainerControl1, "splitContainerControl1");
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.arbInfo1);
            this.splitContainerControl1.Panel1.MinSize = 280;
            resources.ApplyResources(this.splitContainerControl1.Panel1, "splitContainerControl1.Panel1");
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.Controls.Add(this.gridControl1);
            this.splitContainerControl1.Panel2.Controls.Add(this.bannerControl);
            resources.ApplyResources(this.splitContainerControl1.Panel2, "splitContainerControl1.Panel2");
            this.splitContainerControl1.SplitterPosition = 273;
            // 
            // arbInfo1
            // 
            this.arbInfo1.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("arbInfo1.Appearance.BackColor")));
            this.arbInfo1.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.arbInfo1, "arbInfo1");
            this.arbInfo1.CalculatorActive = false;
            this.arbInfo1.CalculatorVisible = true;
            this.arbInfo1.Name = "arbInfo1";
            this.arbInfo1.Bet += new System.EventHandler(this.arbInfo1_Bet);
            // 
            // gridControl1
            // 
            this.gridControl1.DataSource = this.arbBindingSource;
            resources.ApplyResources(this.gridControl1, "gridControl1");
            gridLevelNode1.LevelTemplate = this.gridViewDetails;
            gridLevelNode1.RelationName = "MainDetailsRelation";
            this.gridControl1.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gridControl1.MainView = this.gridViewMain;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.btnBetGrid});
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDetails,
            this.gridViewMain});
            this.gridControl1.ViewRegistered += new DevExpress.XtraGrid.ViewOperationEventHandler(this.gridControl1_ViewRegistered);
            // 
            // arbBindingSource
            // 
            this.arbBindingSource.DataSource = typeof(ValnoLor.Schema.EventTable);
            // 
            // gridViewDetails
            // 
            this.gridViewDetails.Appearance.ColumnFilterButton.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.ColumnFilterButton.BackColor2")));
            this.gridViewDetails.Appearance.ColumnFilterButton.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.ColumnFilterButton.BorderColor")));
            this.gridViewDetails.Appearance.ColumnFilterButton.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.ColumnFilterButton.ForeColor")));
            this.gridViewDetails.Appearance.ColumnFilterButton.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridViewDetails.Appearance.ColumnFilterButton.GradientMode")));
            this.gridViewDetails.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
            this.gridViewDetails.Appearance.ColumnFilterButton.Options.UseForeColor = true;
            this.gridViewDetails.Appearance.ColumnFilterButtonActive.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.ColumnFilterButtonActive.BackColor")));
            this.gridViewDetails.Appearance.ColumnFilterButtonActive.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.ColumnFilterButtonActive.BackColor2")));
            this.gridViewDetails.Appearance.ColumnFilterButtonActive.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.ColumnFilterButtonActive.BorderColor")));
            this.gridViewDetails.Appearance.ColumnFilterButtonActive.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.ColumnFilterButtonActive.ForeColor")));
            this.gridViewDetails.Appearance.ColumnFilterButtonActive.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridViewDetails.Appearance.ColumnFilterButtonActive.GradientMode")));
            this.gridViewDetails.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
            this.gridViewDetails.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
            this.gridViewDetails.Appearance.ColumnFilterButtonActive.Options.UseForeColor = true;
            this.gridViewDetails.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.Empty.BackColor")));
            this.gridViewDetails.Appearance.Empty.Options.UseBackColor = true;
            this.gridViewDetails.Appearance.EvenRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.EvenRow.BackColor")));
            this.gridViewDetails.Appearance.EvenRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.EvenRow.ForeColor")));
            this.gridViewDetails.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewDetails.Appearance.EvenRow.Options.UseForeColor = true;
            this.gridViewDetails.Appearance.FilterCloseButton.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.FilterCloseButton.BackColor")));
            this.gridViewDetails.Appearance.FilterCloseButton.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.FilterCloseButton.BackColor2")));
            this.gridViewDetails.Appearance.FilterCloseButton.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.FilterCloseButton.BorderColor")));
            this.gridViewDetails.Appearance.FilterCloseButton.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.FilterCloseButton.ForeColor")));
            this.gridViewDetails.Appearance.FilterCloseButton.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridViewDetails.Appearance.FilterCloseButton.GradientMode")));
            this.gridViewDetails.Appearance.FilterCloseButton.Options.UseBackColor = true;
            this.gridViewDetails.Appearance.FilterCloseButton.Options.UseBorderColor = true;
            this.gridViewDetails.Appearance.FilterCloseButton.Options.UseForeColor = true;
            this.gridViewDetails.Appearance.FilterPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.FilterPanel.BackColor")));
            this.gridViewDetails.Appearance.FilterPanel.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.FilterPanel.ForeColor")));
            this.gridViewDetails.Appearance.FilterPanel.Options.UseBackColor = true;
            this.gridViewDetails.Appearance.FilterPanel.Options.UseForeColor = true;
            this.gridViewDetails.Appearance.FixedLine.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.FixedLine.BackColor")));
            this.gridViewDetails.Appearance.FixedLine.Options.UseBackColor = true;
            this.gridViewDetails.Appearance.FocusedCell.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.FocusedCell.BackColor")));
            this.gridViewDetails.Appearance.FocusedCell.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.FocusedCell.ForeColor")));
            this.gridViewDetails.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridViewDetails.Appearance.FocusedCell.Options.UseForeColor = true;
            this.gridViewDetails.Appearance.FocusedRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.FocusedRow.ForeColor")));
            this.gridViewDetails.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridViewDetails.Appearance.FooterPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.FooterPanel.BackColor")));
            this.gridViewDetails.Appearance.FooterPanel.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.FooterPanel.BackColor2")));
            this.gridViewDetails.Appearance.FooterPanel.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.FooterPanel.BorderColor")));
            this.gridViewDetails.Appearance.FooterPanel.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.FooterPanel.ForeColor")));
            this.gridViewDetails.Appearance.FooterPanel.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridViewDetails.Appearance.FooterPanel.GradientMode")));
            this.gridViewDetails.Appearance.FooterPanel.Options.UseBackColor = true;
            this.gridViewDetails.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.gridViewDetails.Appearance.FooterPanel.Options.UseForeColor = true;
            this.gridViewDetails.Appearance.GroupButton.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.GroupButton.BackColor")));
            this.gridViewDetails.Appearance.GroupButton.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.GroupButton.BorderColor")));
            this.gridViewDetails.Appearance.GroupButton.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.GroupButton.ForeColor")));
            this.gridViewDetails.Appearance.GroupButton.Options.UseBackColor = true;
            this.gridViewDetails.Appearance.GroupButton.Options.UseBorderColor = true;
            this.gridViewDetails.Appearance.GroupButton.Options.UseForeColor = true;
            this.gridViewDetails.Appearance.GroupFooter.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.GroupFooter.BackColor")));
            this.gridViewDetails.Appearance.GroupFooter.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.GroupFooter.BorderColor")));
            this.gridViewDetails.Appearance.GroupFooter.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.GroupFooter.ForeColor")));
            this.gridViewDetails.Appearance.GroupFooter.Options.UseBackColor = true;
            this.gridViewDetails.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.gridViewDetails.Appearance.GroupFooter.Options.UseForeColor = true;
            this.gridViewDetails.Appearance.GroupPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.GroupPanel.BackColor")));
            this.gridViewDetails.Appearance.GroupPanel.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.GroupPanel.ForeColor")));
            this.gridViewDetails.Appearance.GroupPanel.Options.UseBackColor = true;
            this.gridViewDetails.Appearance.GroupPanel.Options.UseForeColor = true;
            this.gridViewDetails.Appearance.GroupRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.GroupRow.BackColor")));
            this.gridViewDetails.Appearance.GroupRow.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.GroupRow.BorderColor")));
            this.gridViewDetails.Appearance.GroupRow.Font = ((System.Drawing.Font)(resources.GetObject("gridViewDetails.Appearance.GroupRow.Font")));
            this.gridViewDetails.Appearance.GroupRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.GroupRow.ForeColor")));
            this.gridViewDetails.Appearance.GroupRow.Options.UseBackColor = true;
            this.gridViewDetails.Appearance.GroupRow.Options.UseBorderColor = true;
            this.gridViewDetails.Appearance.GroupRow.Options.UseFont = true;
            this.gridViewDetails.Appearance.GroupRow.Options.UseForeColor = true;
            this.gridViewDetails.Appearance.HeaderPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.HeaderPanel.BackColor")));
            this.gridViewDetails.Appearance.HeaderPanel.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.HeaderPanel.BackColor2")));
            this.gridViewDetails.Appearance.HeaderPanel.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.HeaderPanel.BorderColor")));
            this.gridViewDetails.Appearance.HeaderPanel.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.HeaderPanel.ForeColor")));
            this.gridViewDetails.Appearance.HeaderPanel.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridViewDetails.Appearance.HeaderPanel.GradientMode")));
            this.gridViewDetails.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.gridViewDetails.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.gridViewDetails.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gridViewDetails.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.HideSelectionRow.BackColor")));
            this.gridViewDetails.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.HideSelectionRow.ForeColor")));
            this.gridViewDetails.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridViewDetails.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridViewDetails.Appearance.HorzLine.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.HorzLine.BackColor")));
            this.gridViewDetails.Appearance.HorzLine.Options.UseBackColor = true;
            this.gridViewDetails.Appearance.OddRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.OddRow.BackColor")));
            this.gridViewDetails.Appearance.OddRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.OddRow.ForeColor")));
            this.gridViewDetails.Appearance.OddRow.Options.UseBackColor = true;
            this.gridViewDetails.Appearance.OddRow.Options.UseForeColor = true;
            this.gridViewDetails.Appearance.Preview.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.Preview.BackColor")));
            this.gridViewDetails.Appearance.Preview.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.Preview.ForeColor")));
            this.gridViewDetails.Appearance.Preview.Options.UseBackColor = true;
            this.gridViewDetails.Appearance.Preview.Options.UseForeColor = true;
            this.gridViewDetails.Appearance.Row.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.Row.BackColor")));
            this.gridViewDetails.Appearance.Row.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.Row.ForeColor")));
            this.gridViewDetails.Appearance.Row.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridViewDetails.Appearance.Row.GradientMode")));
            this.gridViewDetails.Appearance.Row.Options.UseBackColor = true;
            this.gridViewDetails.Appearance.Row.Options.UseForeColor = true;
            this.gridViewDetails.Appearance.RowSeparator.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.RowSeparator.BackColor")));
            this.gridViewDetails.Appearance.RowSeparator.Options.UseBackColor = true;
            this.gridViewDetails.Appearance.SelectedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.SelectedRow.BackColor")));
            this.gridViewDetails.Appearance.SelectedRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.SelectedRow.ForeColor")));
            this.gridViewDetails.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridViewDetails.Appearance.SelectedRow.Options.UseForeColor = true;
            this.gridViewDetails.Appearance.VertLine.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewDetails.Appearance.VertLine.BackColor")));
            this.gridViewDetails.Appearance.VertLine.Options.UseBackColor = true;
            this.gridViewDetails.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.gridViewDetails.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEmptyLeft,
            this.col1Grouped,
            this.col1Change,
            this.col2Grouped,
            this.col2Change,
            this.col3Grouped,
            this.col3Change,
            this.colEmptyRight});
            this.gridViewDetails.DetailHeight = 1000;
            this.gridViewDetails.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gridViewDetails.GridControl = this.gridControl1;
            this.gridViewDetails.GroupRowHeight = 20;
            this.gridViewDetails.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridViewDetails.LevelIndent = 0;
            this.gridViewDetails.Name = "gridViewDetails";
            this.gridViewDetails.OptionsBehavior.Editable = false;
            this.gridViewDetails.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewDetails.OptionsCustomization.AllowColumnResizing = false;
            this.gridViewDetails.OptionsCustomization.AllowFilter = false;
            this.gridViewDetails.OptionsCustomization.AllowGroup = false;
            this.gridViewDetails.OptionsCustomization.AllowSort = false;
            this.gridViewDetails.OptionsDetail.AllowOnlyOneMasterRowExpanded = true;
            this.gridViewDetails.OptionsDetail.ShowDetailTabs = false;
            this.gridViewDetails.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridViewDetails.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gridViewDetails.OptionsSelection.MultiSelect = true;
            this.gridViewDetails.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            this.gridViewDetails.OptionsView.ShowColumnHeaders = false;
            this.gridViewDetails.OptionsView.ShowGroupPanel = false;
            this.gridViewDetails.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewDetails.OptionsView.ShowIndicator = false;
            this.gridViewDetails.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gridViewDetails.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridViewDetails_RowCellClick);
            this.gridViewDetails.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridViewDetails_CustomDrawCell);
            this.gridViewDetails.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridViewDetails_SelectionChanged);
            this.gridViewDetails.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridViewDetails_CustomUnboundColumnData);
            this.gridViewDetails.GotFocus += new System.EventHandler(this.gridViewDetails_GotFocus);
            // 
            // colEmptyLeft
            // 
            this.colEmptyLeft.AppearanceCell.BackColor = ((System.Drawing.Color)(resources.GetObject("colEmptyLeft.AppearanceCell.BackColor")));
            resources.ApplyResources(this.colEmptyLeft, "colEmptyLeft");
            this.colEmptyLeft.FieldName = "Empty";
            this.colEmptyLeft.MinWidth = 10;
            this.colEmptyLeft.Name = "colEmptyLeft";
            this.colEmptyLeft.OptionsColumn.AllowEdit = false;
            this.colEmptyLeft.OptionsColumn.AllowFocus = false;
            this.colEmptyLeft.OptionsColumn.ShowCaption = false;
            // 
            // col1Grouped
            // 
            resources.ApplyResources(this.col1Grouped, "col1Grouped");
            this.col1Grouped.FieldName = "Odds1Grouped";
            this.col1Grouped.Name = "col1Grouped";
            this.col1Grouped.OptionsColumn.AllowEdit = false;
            this.col1Grouped.OptionsColumn.FixedWidth = true;
            this.col1Grouped.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // col1Change
            // 
            this.col1Change.AppearanceCell.Options.UseTextOptions = true;
            this.col1Change.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.col1Change.AppearanceHeader.Options.UseTextOptions = true;
            this.col1Change.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.col1Change, "col1Change");
            this.col1Change.FieldName = "col1Change";
            this.col1Change.Name = "col1Change";
            this.col1Change.OptionsColumn.AllowEdit = false;
            this.col1Change.OptionsColumn.AllowFocus = false;
            this.col1Change.OptionsColumn.FixedWidth = true;
            this.col1Change.OptionsColumn.ShowCaption = false;
            this.col1Change.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // col2Grouped
            // 
            resources.ApplyResources(this.col2Grouped, "col2Grouped");
            this.col2Grouped.FieldName = "Odds2Grouped";
            this.col2Grouped.Name = "col2Grouped";
            this.col2Grouped.OptionsColumn.AllowEdit = false;
            this.col2Grouped.OptionsColumn.FixedWidth = true;
            this.col2Grouped.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // col2Change
            // 
            this.col2Change.AppearanceCell.Options.UseTextOptions = true;
            this.col2Change.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.col2Change.AppearanceHeader.Options.UseTextOptions = true;
            this.col2Change.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.col2Change, "col2Change");
            this.col2Change.FieldName = "col2Change";
            this.col2Change.Name = "col2Change";
            this.col2Change.OptionsColumn.AllowEdit = false;
            this.col2Change.OptionsColumn.AllowFocus = false;
            this.col2Change.OptionsColumn.FixedWidth = true;
            this.col2Change.OptionsColumn.ShowCaption = false;
            this.col2Change.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // col3Grouped
            // 
            resources.ApplyResources(this.col3Grouped, "col3Grouped");
            this.col3Grouped.FieldName = "Odds3Grouped";
            this.col3Grouped.Name = "col3Grouped";
            this.col3Grouped.OptionsColumn.AllowEdit = false;
            this.col3Grouped.OptionsColumn.FixedWidth = true;
            this.col3Grouped.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // col3Change
            // 
            this.col3Change.AppearanceCell.Options.UseTextOptions = true;
            this.col3Change.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.col3Change.AppearanceHeader.Options.UseTextOptions = true;
            this.col3Change.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.col3Change, "col3Change");
            this.col3Change.FieldName = "col3Change";
            this.col3Change.Name = "col3Change";
            this.col3Change.OptionsColumn.AllowEdit = false;
            this.col3Change.OptionsColumn.AllowFocus = false;
            this.col3Change.OptionsColumn.FixedWidth = true;
            this.col3Change.OptionsColumn.ShowCaption = false;
            this.col3Change.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // colEmptyRight
            // 
            resources.ApplyResources(this.colEmptyRight, "colEmptyRight");
            this.colEmptyRight.FieldName = "emptyRight";
            this.colEmptyRight.Name = "colEmptyRight";
            this.colEmptyRight.OptionsColumn.AllowEdit = false;
            this.colEmptyRight.OptionsColumn.AllowFocus = false;
            // 
            // gridViewMain
            // 
            this.gridViewMain.Appearance.ColumnFilterButton.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.ColumnFilterButton.BackColor")));
            this.gridViewMain.Appearance.ColumnFilterButton.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.ColumnFilterButton.BackColor2")));
            this.gridViewMain.Appearance.ColumnFilterButton.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.ColumnFilterButton.BorderColor")));
            this.gridViewMain.Appearance.ColumnFilterButton.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.ColumnFilterButton.ForeColor")));
            this.gridViewMain.Appearance.ColumnFilterButton.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridViewMain.Appearance.ColumnFilterButton.GradientMode")));
            this.gridViewMain.Appearance.ColumnFilterButton.Options.UseBackColor = true;
            this.gridViewMain.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
            this.gridViewMain.Appearance.ColumnFilterButton.Options.UseForeColor = true;
            this.gridViewMain.Appearance.ColumnFilterButtonActive.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.ColumnFilterButtonActive.BackColor")));
            this.gridViewMain.Appearance.ColumnFilterButtonActive.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.ColumnFilterButtonActive.BackColor2")));
            this.gridViewMain.Appearance.ColumnFilterButtonActive.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.ColumnFilterButtonActive.BorderColor")));
            this.gridViewMain.Appearance.ColumnFilterButtonActive.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.ColumnFilterButtonActive.ForeColor")));
            this.gridViewMain.Appearance.ColumnFilterButtonActive.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridViewMain.Appearance.ColumnFilterButtonActive.GradientMode")));
            this.gridViewMain.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
            this.gridViewMain.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
            this.gridViewMain.Appearance.ColumnFilterButtonActive.Options.UseForeColor = true;
            this.gridViewMain.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.Empty.BackColor")));
            this.gridViewMain.Appearance.Empty.Options.UseBackColor = true;
            this.gridViewMain.Appearance.EvenRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.EvenRow.BackColor")));
            this.gridViewMain.Appearance.EvenRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.EvenRow.ForeColor")));
            this.gridViewMain.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewMain.Appearance.EvenRow.Options.UseForeColor = true;
            this.gridViewMain.Appearance.FilterCloseButton.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.FilterCloseButton.BackColor")));
            this.gridViewMain.Appearance.FilterCloseButton.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.FilterCloseButton.BackColor2")));
            this.gridViewMain.Appearance.FilterCloseButton.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.FilterCloseButton.BorderColor")));
            this.gridViewMain.Appearance.FilterCloseButton.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.FilterCloseButton.ForeColor")));
            this.gridViewMain.Appearance.FilterCloseButton.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridViewMain.Appearance.FilterCloseButton.GradientMode")));
            this.gridViewMain.Appearance.FilterCloseButton.Options.UseBackColor = true;
            this.gridViewMain.Appearance.FilterCloseButton.Options.UseBorderColor = true;
            this.gridViewMain.Appearance.FilterCloseButton.Options.UseForeColor = true;
            this.gridViewMain.Appearance.FilterPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.FilterPanel.BackColor")));
            this.gridViewMain.Appearance.FilterPanel.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.FilterPanel.ForeColor")));
            this.gridViewMain.Appearance.FilterPanel.Options.UseBackColor = true;
            this.gridViewMain.Appearance.FilterPanel.Options.UseForeColor = true;
            this.gridViewMain.Appearance.FixedLine.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.FixedLine.BackColor")));
            this.gridViewMain.Appearance.FixedLine.Options.UseBackColor = true;
            this.gridViewMain.Appearance.FocusedCell.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.FocusedCell.BackColor")));
            this.gridViewMain.Appearance.FocusedCell.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.FocusedCell.ForeColor")));
            this.gridViewMain.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridViewMain.Appearance.FocusedCell.Options.UseForeColor = true;
            this.gridViewMain.Appearance.FocusedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.FocusedRow.BackColor")));
            this.gridViewMain.Appearance.FocusedRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.FocusedRow.ForeColor")));
            this.gridViewMain.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewMain.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridViewMain.Appearance.FooterPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.FooterPanel.BackColor")));
            this.gridViewMain.Appearance.FooterPanel.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.FooterPanel.BackColor2")));
            this.gridViewMain.Appearance.FooterPanel.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.FooterPanel.BorderColor")));
            this.gridViewMain.Appearance.FooterPanel.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.FooterPanel.ForeColor")));
            this.gridViewMain.Appearance.FooterPanel.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridViewMain.Appearance.FooterPanel.GradientMode")));
            this.gridViewMain.Appearance.FooterPanel.Options.UseBackColor = true;
            this.gridViewMain.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.gridViewMain.Appearance.FooterPanel.Options.UseForeColor = true;
            this.gridViewMain.Appearance.GroupButton.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.GroupButton.BackColor")));
            this.gridViewMain.Appearance.GroupButton.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.GroupButton.BorderColor")));
            this.gridViewMain.Appearance.GroupButton.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.GroupButton.ForeColor")));
            this.gridViewMain.Appearance.GroupButton.Options.UseBackColor = true;
            this.gridViewMain.Appearance.GroupButton.Options.UseBorderColor = true;
            this.gridViewMain.Appearance.GroupButton.Options.UseForeColor = true;
            this.gridViewMain.Appearance.GroupFooter.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.GroupFooter.BackColor")));
            this.gridViewMain.Appearance.GroupFooter.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.GroupFooter.BorderColor")));
            this.gridViewMain.Appearance.GroupFooter.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.GroupFooter.ForeColor")));
            this.gridViewMain.Appearance.GroupFooter.Options.UseBackColor = true;
            this.gridViewMain.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.gridViewMain.Appearance.GroupFooter.Options.UseForeColor = true;
            this.gridViewMain.Appearance.GroupPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.GroupPanel.BackColor")));
            this.gridViewMain.Appearance.GroupPanel.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.GroupPanel.ForeColor")));
            this.gridViewMain.Appearance.GroupPanel.Options.UseBackColor = true;
            this.gridViewMain.Appearance.GroupPanel.Options.UseForeColor = true;
            this.gridViewMain.Appearance.GroupRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.GroupRow.BackColor")));
            this.gridViewMain.Appearance.GroupRow.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.GroupRow.BorderColor")));
            this.gridViewMain.Appearance.GroupRow.Font = ((System.Drawing.Font)(resources.GetObject("gridViewMain.Appearance.GroupRow.Font")));
            this.gridViewMain.Appearance.GroupRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.GroupRow.ForeColor")));
            this.gridViewMain.Appearance.GroupRow.Options.UseBackColor = true;
            this.gridViewMain.Appearance.GroupRow.Options.UseBorderColor = true;
            this.gridViewMain.Appearance.GroupRow.Options.UseFont = true;
            this.gridViewMain.Appearance.GroupRow.Options.UseForeColor = true;
            this.gridViewMain.Appearance.HeaderPanel.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.HeaderPanel.BackColor")));
            this.gridViewMain.Appearance.HeaderPanel.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.HeaderPanel.BackColor2")));
            this.gridViewMain.Appearance.HeaderPanel.BorderColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.HeaderPanel.BorderColor")));
            this.gridViewMain.Appearance.HeaderPanel.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.HeaderPanel.ForeColor")));
            this.gridViewMain.Appearance.HeaderPanel.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("gridViewMain.Appearance.HeaderPanel.GradientMode")));
            this.gridViewMain.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.gridViewMain.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.gridViewMain.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gridViewMain.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.HideSelectionRow.BackColor")));
            this.gridViewMain.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.HideSelectionRow.ForeColor")));
            this.gridViewMain.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridViewMain.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridViewMain.Appearance.HorzLine.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.HorzLine.BackColor")));
            this.gridViewMain.Appearance.HorzLine.Options.UseBackColor = true;
            this.gridViewMain.Appearance.OddRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.OddRow.BackColor")));
            this.gridViewMain.Appearance.OddRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.OddRow.ForeColor")));
            this.gridViewMain.Appearance.OddRow.Options.UseBackColor = true;
            this.gridViewMain.Appearance.OddRow.Options.UseForeColor = true;
            this.gridViewMain.Appearance.Preview.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.Preview.BackColor")));
            this.gridViewMain.Appearance.Preview.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.Preview.ForeColor")));
            this.gridViewMain.Appearance.Preview.Options.UseBackColor = true;
            this.gridViewMain.Appearance.Preview.Options.UseForeColor = true;
            this.gridViewMain.Appearance.Row.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.Row.BackColor")));
            this.gridViewMain.Appearance.Row.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.Row.ForeColor")));
            this.gridViewMain.Appearance.Row.Options.UseBackColor = true;
            this.gridViewMain.Appearance.Row.Options.UseForeColor = true;
            this.gridViewMain.Appearance.RowSeparator.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.RowSeparator.BackColor")));
            this.gridViewMain.Appearance.RowSeparator.Options.UseBackColor = true;
            this.gridViewMain.Appearance.SelectedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.SelectedRow.BackColor")));
            this.gridViewMain.Appearance.SelectedRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.SelectedRow.ForeColor")));
            this.gridViewMain.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridViewMain.Appearance.SelectedRow.Options.UseForeColor = true;
            this.gridViewMain.Appearance.VertLine.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewMain.Appearance.VertLine.BackColor")));
            this.gridViewMain.Appearance.VertLine.Options.UseBackColor = true;
            this.gridViewMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridViewMain.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colArb,
            this.colValue,
            this.colStakePercent,
            this.colStakeInCurrency,
            this.colRetentionRate,
            this.colLastBetDateFormated,
            this.colArbAgeFormated,
            this.colArbAge,
            this.colConfidence,
            this.colSport,
            this.colEvent,
            this.colParticipant1,
            this.colParticipant2,
            this.colParticipants,
            this.colOddsType,
            this.colBet1Grouped,
            this.colBet2Grouped,
            this.colBet3Grouped,
            this.colOutcome,
            this.colBetType,
            this.colArbReliability,
            this.colMatchId});
            this.gridViewMain.CustomizationFormBounds = new System.Drawing.Rectangle(1072, 403, 208, 191);
            this.gridViewMain.DetailHeight = 1000;
            this.gridViewMain.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            styleFormatCondition1.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("resource.BackColor")));
            styleFormatCondition1.Appearance.Options.UseBackColor = true;
            styleFormatCondition1.ApplyToRow = true;
            styleFormatCondition1.Column = this.colArbReliability;
            styleFormatCondition1.Condition = DevExpress.XtraGrid.FormatConditionEnum.Less;
            styleFormatCondition1.Value1 = "20";
            this.gridViewMain.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            styleFormatCondition1});
            this.gridViewMain.GridControl = this.gridControl1;
            resources.ApplyResources(this.gridViewMain, "gridViewMain");
            this.gridViewMain.GroupRowHeight = 20;
            this.gridViewMain.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridViewMain.GroupSummary"))), resources.GetString("gridViewMain.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gridViewMain.GroupSummary2"))), resources.GetString("gridViewMain.GroupSummary3"))});
            this.gridViewMain.LevelIndent = 0;
            this.gridViewMain.Name = "gridViewMain";
            this.gridViewMain.OptionsBehavior.AllowIncrementalSearch = true;
            this.gridViewMain.OptionsBehavior.Editable = false;
            this.gridViewMain.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewMain.OptionsCustomization.AllowColumnResizing = false;
            this.gridViewMain.OptionsCustomization.AllowFilter = false;
            this.gridViewMain.OptionsCustomization.AllowGroup = false;
            this.gridViewMain.OptionsDetail.AllowOnlyOneMasterRowExpanded = true;
            this.gridViewMain.OptionsDetail.ShowDetailTabs = false;
            this.gridViewMain.OptionsFilter.UseNewCustomFilterDialog = true;
            this.gridViewMain.OptionsMenu.EnableFooterMenu = false;
            this.gridViewMain.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewMain.OptionsNavigation.AutoMoveRowFocus = false;
            this.gridViewMain.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewMain.OptionsSelection.EnableAppearanceHideSelection = false;
            this.gridViewMain.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewMain.OptionsView.EnableAppearanceOddRow = true;
            this.gridViewMain.OptionsView.ShowGroupPanel = false;
            this.gridViewMain.OptionsView.ShowIndicator = false;
            this.gridViewMain.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewMain.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colArb, DevExpress.Data.ColumnSortOrder.Descending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colBetType, DevExpress.Data.ColumnSortOrder.Descending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colRetentionRate, DevExpress.Data.ColumnSortOrder.Descending)});
            this.gridViewMain.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridViewMain_RowCellClick);
            this.gridViewMain.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridViewMain_CustomDrawCell);
            this.gridViewMain.MasterRowExpanding += new DevExpress.XtraGrid.Views.Grid.MasterRowCanExpandEventHandler(this.gridViewMain_MasterRowExpanding);
            this.gridViewMain.MasterRowExpanded += new DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventHandler(this.gridViewMain_MasterRowExpanded);
            this.gridViewMain.MasterRowCollapsed += new DevExpress.XtraGrid.Views.Grid.CustomMasterRowEventHandler(this.gridViewMain_MasterRowCollapsed);
            this.gridViewMain.TopRowChanged += new System.EventHandler(this.gridViewMain_TopRowChanged);
            this.gridViewMain.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewMain_FocusedRowChanged);
            this.gridViewMain.CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.gridViewMain_CustomColumnSort_1);
            this.gridViewMain.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridViewMain_CustomUnboundColumnData);
            this.gridViewMain.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.gridViewMain_CustomRowFilter);
            this.gridViewMain.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridViewMain_MouseUp);
            this.gridViewMain.DoubleClick += new System.EventHandler(this.gridViewMain_DoubleClick);
            this.gridViewMain.GotFocus += new System.EventHandler(this.gridViewMain_GotFocus);
            // 
            // colArb
            // 
            resources.ApplyResources(this.colArb, "colArb");
            this.colArb.DisplayFormat.FormatString = "0.0\\%";
            this.colArb.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colArb.FieldName = "Arb";
            this.colArb.MinWidth = 60;
            this.colArb.Name = "colArb";
            this.colArb.OptionsColumn.AllowSize = false;
            this.colArb.OptionsColumn.FixedWidth = true;
            // 
            // colValue
            // 
            resources.ApplyResources(this.colValue, "colValue");
            this.colValue.DisplayFormat.FormatString = "0.0\\%";
            this.colValue.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colValue.FieldName = "Arb";
            this.colValue.Name = "colValue";
            this.colValue.OptionsColumn.FixedWidth = true;
            // 
            // colStakePercent
            // 
            resources.ApplyResources(this.colStakePercent, "colStakePercent");
            this.colStakePercent.DisplayFormat.FormatString = "0.0\\%";
            this.colStakePercent.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colStakePercent.FieldName = "BetPercentBookie1";
            this.colStakePercent.Name = "colStakePercent";
            this.colStakePercent.OptionsColumn.FixedWidth = true;
            // 
            // colStakeInCurrency
            // 
            this.colStakeInCurrency.AppearanceCell.Options.UseTextOptions = true;
            this.colStakeInCurrency.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.colStakeInCurrency, "colStakeInCurrency");
            this.colStakeInCurrency.FieldName = "StakeInCurrency";
            this.colStakeInCurrency.Name = "colStakeInCurrency";
            this.colStakeInCurrency.OptionsColumn.FixedWidth = true;
            this.colStakeInCurrency.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            this.colStakeInCurrency.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // colRetentionRate
            // 
            resources.ApplyResources(this.colRetentionRate, "colRetentionRate");
            this.colRetentionRate.DisplayFormat.FormatString = "0.0\\%";
            this.colRetentionRate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colRetentionRate.FieldName = "RetentionRate";
            this.colRetentionRate.Name = "colRetentionRate";
            this.colRetentionRate.OptionsColumn.AllowSize = false;
            this.colRetentionRate.OptionsColumn.FixedWidth = true;
            // 
            // colLastBetDateFormated
            // 
            resources.ApplyResources(this.colLastBetDateFormated, "colLastBetDateFormated");
            this.colLastBetDateFormated.FieldName = "LastBetDateFormated";
            this.colLastBetDateFormated.Name = "colLastBetDateFormated";
            this.colLastBetDateFormated.OptionsColumn.FixedWidth = true;
            this.colLastBetDateFormated.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            this.colLastBetDateFormated.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // colArbAgeFormated
            // 
            resources.ApplyResources(this.colArbAgeFormated, "colArbAgeFormated");
            this.colArbAgeFormated.FieldName = "ArbAgeFormated";
            this.colArbAgeFormated.Name = "colArbAgeFormated";
            this.colArbAgeFormated.OptionsColumn.FixedWidth = true;
            this.colArbAgeFormated.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            this.colArbAgeFormated.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // colArbAge
            // 
            resources.ApplyResources(this.colArbAge, "colArbAge");
            this.colArbAge.DisplayFormat.FormatString = "# s";
            this.colArbAge.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colArbAge.FieldName = "ArbAge";
            this.colArbAge.MinWidth = 40;
            this.colArbAge.Name = "colArbAge";
            this.colArbAge.OptionsColumn.AllowSize = false;
            // 
            // colConfidence
            // 
            resources.ApplyResources(this.colConfidence, "colConfidence");
            this.colConfidence.DisplayFormat.FormatString = "0.00";
            this.colConfidence.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colConfidence.FieldName = "Juice";
            this.colConfidence.Name = "colConfidence";
            this.colConfidence.OptionsColumn.FixedWidth = true;
            this.colConfidence.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            // 
            // colSport
            // 
            resources.ApplyResources(this.colSport, "colSport");
            this.colSport.FieldName = "Sport";
            this.colSport.MinWidth = 50;
            this.colSport.Name = "colSport";
            this.colSport.OptionsColumn.AllowSize = false;
            // 
            // colEvent
            // 
            resources.ApplyResources(this.colEvent, "colEvent");
            this.colEvent.FieldName = "EventName";
            this.colEvent.MinWidth = 80;
            this.colEvent.Name = "colEvent";
            // 
            // colParticipant1
            // 
            resources.ApplyResources(this.colParticipant1, "colParticipant1");
            this.colParticipant1.FieldName = "Participant1";
            this.colParticipant1.MinWidth = 80;
            this.colParticipant1.Name = "colParticipant1";
            // 
            // colParticipant2
            // 
            resources.ApplyResources(this.colParticipant2, "colParticipant2");
            this.colParticipant2.FieldName = "Participant2";
            this.colParticipant2.MinWidth = 80;
            this.colParticipant2.Name = "colParticipant2";
            // 
            // colParticipants
            // 
            resources.ApplyResources(this.colParticipants, "colParticipants");
            this.colParticipants.FieldName = "Participants";
            this.colParticipants.Name = "colParticipants";
            this.colParticipants.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // colOddsType
            // 
            resources.ApplyResources(this.colOddsType, "colOddsType");
            this.colOddsType.FieldName = "OddsTypeFormatted";
            this.colOddsType.Name = "colOddsType";
            this.colOddsType.OptionsColumn.AllowSize = false;
            this.colOddsType.OptionsColumn.FixedWidth = true;
            this.colOddsType.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // colBet1Grouped
            // 
            resources.ApplyResources(this.colBet1Grouped, "colBet1Grouped");
            this.colBet1Grouped.FieldName = "Bet1Grouped";
            this.colBet1Grouped.Name = "colBet1Grouped";
            this.colBet1Grouped.OptionsColumn.AllowSize = false;
            this.colBet1Grouped.OptionsColumn.FixedWidth = true;
            this.colBet1Grouped.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // colBet2Grouped
            // 
            resources.ApplyResources(this.colBet2Grouped, "colBet2Grouped");
            this.colBet2Grouped.FieldName = "Bet2Grouped";
            this.colBet2Grouped.Name = "colBet2Grouped";
            this.colBet2Grouped.OptionsColumn.AllowSize = false;
            this.colBet2Grouped.OptionsColumn.FixedWidth = true;
            this.colBet2Grouped.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // colBet3Grouped
            // 
            resources.ApplyResources(this.colBet3Grouped, "colBet3Grouped");
            this.colBet3Grouped.FieldName = "Bet3Grouped";
            this.colBet3Grouped.Name = "colBet3Grouped";
            this.colBet3Grouped.OptionsColumn.AllowSize = false;
            this.colBet3Grouped.OptionsColumn.FixedWidth = true;
            this.colBet3Grouped.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // colOutcome
            // 
            resources.ApplyResources(this.colOutcome, "colOutcome");
            this.colOutcome.FieldName = "Outcome";
            this.colOutcome.Name = "colOutcome";
            this.colOutcome.OptionsColumn.FixedWidth = true;
            this.colOutcome.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // colBetType
            // 
            resources.ApplyResources(this.colBetType, "colBetType");
            this.colBetType.FieldName = "BetType";
            this.colBetType.Name = "colBetType";
            // 
            // colArbReliability
            // 
            resources.ApplyResources(this.colArbReliability, "colArbReliability");
            this.colArbReliability.FieldName = "ArbReliability";
            this.colArbReliability.Name = "colArbReliability";
            // 
            // colMatchId
            // 
            resources.ApplyResources(this.colMatchId, "colMatchId");
            this.colMatchId.FieldName = "MatchId";
            this.colMatchId.Name = "colMatchId";
            // 
            // btnBetGrid
            // 
            this.btnBetGrid.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("btnBetGrid.Buttons"))), resources.GetString("btnBetGrid.Buttons1"), ((int)(resources.GetObject("btnBetGrid.Buttons2"))), ((bool)(resources.GetObject("btnBetGrid.Buttons3"))), ((bool)(resources.GetObject("btnBetGrid.Buttons4"))), ((bool)(resources.GetObject("btnBetGrid.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("btnBetGrid.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("btnBetGrid.Buttons7"))), new DevExpress.Utils.KeyShortcut((System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Control)), serializableAppearanceObject1, resources.GetString("btnBetGrid.Buttons8"), ((object)(resources.GetObject("btnBetGrid.Buttons9"))), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("btnBetGrid.Buttons10"))), ((bool)(resources.GetObject("btnBetGrid.Buttons11"))))});
            this.btnBetGrid.DisplayFormat.FormatString = "Bet";
            this.btnBetGrid.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.btnBetGrid.EditFormat.FormatString = "Bet";
            this.btnBetGrid.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.btnBetGrid.Name = "btnBetGrid";
            resources.ApplyResources(this.btnBetGrid, "btnBetGrid");
            this.btnBetGrid.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // bannerControl
            // 
            this.bannerControl.CompactImage = null;
            resources.ApplyResources(this.bannerControl, "bannerControl");
            this.bannerControl.FullImage = null;
            this.bannerControl.Name = "bannerControl";
            // 
            // popupMenu2
            // 
            this.popupMenu2.AllowRibbonQATMenu = false;
            this.popupMenu2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnBet),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barAdminSubMenu),
            new DevExpress.XtraBars.LinkPersistInfo(this.barBtnConfirmPlacedBet)});
            this.popupMenu2.Manager = this.barManager1;
            this.popupMenu2.Name = "popupMenu2";
            this.popupMenu2.BeforePopup += new System.ComponentModel.CancelEventHandler(this.popupMenu2_BeforePopup);
            // 
            // barBtnBet
            // 
            resources.ApplyResources(this.barBtnBet, "barBtnBet");
            this.barBtnBet.Id = 4;
            this.barBtnBet.Name = "barBtnBet";
            this.barBtnBet.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnBet_ItemClick);
            // 
            // barSubItem1
            // 
            resources.ApplyResources(this.barSubItem1, "barSubItem1");
            this.barSubItem1.Id = 4;
            this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonUserHideArb),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonUserHideMatch),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonUserHideOdds)});
            this.barSubItem1.Name = "barSubItem1";
            // 
            // barButtonUserHideArb
            // 
            resources.ApplyResources(this.barButtonUserHideArb, "barButtonUserHideArb");
            this.barButtonUserHideArb.Id = 5;
            this.barButtonUserHideArb.Name = "barButtonUserHideArb";
            this.barButtonUserHideArb.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnHideArb_ItemClick);
            // 
            // barButtonUserHideMatch
            // 
            resources.ApplyResources(this.barButtonUserHideMatch, "barButtonUserHideMatch");
            this.barButtonUserHideMatch.Id = 6;
            this.barButtonUserHideMatch.Name = "barButtonUserHideMatch";
            this.barButtonUserHideMatch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnHideMatch_ItemClick);
            // 
            // barButtonUserHideOdds
            // 
            resources.ApplyResources(this.barButtonUserHideOdds, "barButtonUserHideOdds");
            this.barButtonUserHideOdds.Id = 11;
            this.barButtonUserHideOdds.Name = "barButtonUserHideOdds";
            this.barButtonUserHideOdds.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnHideOdds_ItemClick);
            // 
            // barAdminSubMenu
            // 
            resources.ApplyResources(this.barAdminSubMenu, "barAdminSubMenu");
            this.barAdminSubMenu.Id = 1;
            this.barAdminSubMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barAdminHideMenu),
            new DevExpress.XtraBars.LinkPersistInfo(this.barAdminSaveMenu),
            new DevExpress.XtraBars.LinkPersistInfo(this.barAdminCopyMenu)});
            this.barAdminSubMenu.Name = "barAdminSubMenu";
            this.barAdminSubMenu.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barAdminHideMenu
            // 
            resources.ApplyResources(this.barAdminHideMenu, "barAdminHideMenu");
            this.barAdminHideMenu.Id = 7;
            this.barAdminHideMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonAdminHideArb),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonAdminHideMatch),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonAdminHideOdds)});
            this.barAdminHideMenu.Name = "barAdminHideMenu";
            // 
            // barButtonAdminHideArb
            // 
            resources.ApplyResources(this.barButtonAdminHideArb, "barButtonAdminHideArb");
            this.barButtonAdminHideArb.Id = 8;
            this.barButtonAdminHideArb.Name = "barButtonAdminHideArb";
            this.barButtonAdminHideArb.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnAdminHideArb_ItemClick);
            // 
            // barButtonAdminHideMatch
            // 
            resources.ApplyResources(this.barButtonAdminHideMatch, "barButtonAdminHideMatch");
            this.barButtonAdminHideMatch.Id = 9;
            this.barButtonAdminHideMatch.Name = "barButtonAdminHideMatch";
            this.barButtonAdminHideMatch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnAdminHideMatch_ItemClick);
            // 
            // barButtonAdminHideOdds
            // 
            resources.ApplyResources(this.barButtonAdminHideOdds, "barButtonAdminHideOdds");
            this.barButtonAdminHideOdds.Id = 10;
            this.barButtonAdminHideOdds.Name = "barButtonAdminHideOdds";
            this.barButtonAdminHideOdds.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnAdminHideOdds_ItemClick);
            // 
            // barAdminSaveMenu
            // 
            resources.ApplyResources(this.barAdminSaveMenu, "barAdminSaveMenu");
            this.barAdminSaveMenu.Id = 14;
            this.barAdminSaveMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonAdminSaveArb),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonAdminSaveMatch)});
            this.barAdminSaveMenu.Name = "barAdminSaveMenu";
            // 
            // barButtonAdminSaveArb
            // 
            resources.ApplyResources(this.barButtonAdminSaveArb, "barButtonAdminSaveArb");
            this.barButtonAdminSaveArb.Id = 15;
            this.barButtonAdminSaveArb.Name = "barButtonAdminSaveArb";
            this.barButtonAdminSaveArb.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnAdminSaveArb_ItemClick);
            // 
            // barButtonAdminSaveMatch
            // 
            resources.ApplyResources(this.barButtonAdminSaveMatch, "barButtonAdminSaveMatch");
            this.barButtonAdminSaveMatch.Id = 16;
            this.barButtonAdminSaveMatch.Name = "barButtonAdminSaveMatch";
            this.barButtonAdminSaveMatch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnAdminSaveMatch_ItemClick);
            // 
            // barAdminCopyMenu
            // 
            resources.ApplyResources(this.barAdminCopyMenu, "barAdminCopyMenu");
            this.barAdminCopyMenu.Id = 17;
            this.barAdminCopyMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonAdminCopyArbId),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonAdminCopyMatchId),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonAdminCopyOddsId)});
            this.barAdminCopyMenu.Name = "barAdminCopyMenu";
            // 
            // barButtonAdminCopyArbId
            // 
            resources.ApplyResources(this.barButtonAdminCopyArbId, "barButtonAdminCopyArbId");
            this.barButtonAdminCopyArbId.Id = 18;
            this.barButtonAdminCopyArbId.Name = "barButtonAdminCopyArbId";
            this.barButtonAdminCopyArbId.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnCopyArbId_ItemClick);
            // 
            // barButtonAdminCopyMatchId
            // 
            resources.ApplyResources(this.barButtonAdminCopyMatchId, "barButtonAdminCopyMatchId");
            this.barButtonAdminCopyMatchId.Id = 19;
            this.barButtonAdminCopyMatchId.Name = "barButtonAdminCopyMatchId";
            this.barButtonAdminCopyMatchId.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnCopyMatchId_ItemClick);
            // 
            // barButtonAdminCopyOddsId
            // 
            resources.ApplyResources(this.barButtonAdminCopyOddsId, "barButtonAdminCopyOddsId");
            this.barButtonAdminCopyOddsId.Id = 20;
            this.barButtonAdminCopyOddsId.Name = "barButtonAdminCopyOddsId";
            this.barButtonAdminCopyOddsId.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnCopyOddsId_ItemClick);
            // 
            // barBtnConfirmPlacedBet
            // 
            resources.ApplyResources(this.barBtnConfirmPlacedBet, "barBtnConfirmPlacedBet");
            this.barBtnConfirmPlacedBet.Id = 21;
            this.barBtnConfirmPlacedBet.Name = "barBtnConfirmPlacedBet";
            this.barBtnConfirmPlacedBet.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barBtnConfirmPlacedBet.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnConfirmPlacedBet_ItemClick);
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.Controller = this.barAndDockingController1;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barBtnHideArb,
            this.barAdminSubMenu,
            this.barBtnMarkArbAsBad,
            this.barBtnBet,
            this.barSubItem1,
            this.barButtonUserHideArb,
            this.barButtonUserHideMatch,
            this.barAdminHideMenu,
            this.barButtonAdminHideArb,
            this.barButtonAdminHideMatch,
            this.barButtonAdminHideOdds,
            this.barButtonUserHideOdds,
            this.barAdminSaveMenu,
            this.barButtonAdminSaveArb,
            this.barButtonAdminSaveMatch,
            this.barAdminCopyMenu,
            this.barButtonAdminCopyArbId,
            this.barButtonAdminCopyMatchId,
            this.barButtonAdminCopyOddsId,
            this.barBtnConfirmPlacedBet});
            this.barManager1.MaxItemId = 22;
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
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
            // barBtnHideArb
            // 
            resources.ApplyResources(this.barBtnHideArb, "barBtnHideArb");
            this.barBtnHideArb.Id = 0;
            this.barBtnHideArb.Name = "barBtnHideArb";
            this.barBtnHideArb.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnHideArb_ItemClick);
            // 
            // barBtnMarkArbAsBad
            // 
            resources.ApplyResources(this.barBtnMarkArbAsBad, "barBtnMarkArbAsBad");
            this.barBtnMarkArbAsBad.Id = 2;
            this.barBtnMarkArbAsBad.Name = "barBtnMarkArbAsBad";
            // 
            // colArbID
            // 
            resources.ApplyResources(this.colArbID, "colArbID");
            this.colArbID.FieldName = "ArbID";
            this.colArbID.Name = "colArbID";
            // 
            // colAliasP1Info
            // 
            resources.ApplyResources(this.colAliasP1Info, "colAliasP1Info");
            this.colAliasP1Info.FieldName = "AliasP1Info";
            this.colAliasP1Info.Name = "colAliasP1Info";
            // 
            // colAliasP2Info
            // 
            resources.ApplyResources(this.colAliasP2Info, "colAliasP2Info");
            this.colAliasP2Info.FieldName = "AliasP2Info";
            this.colAliasP2Info.Name = "colAliasP2Info";
            // 
            // colLayOdds1Bookie1
            // 
            resources.ApplyResources(this.colLayOdds1Bookie1, "colLayOdds1Bookie1");
            this.colLayOdds1Bookie1.FieldName = "LayOdds1Bookie1";
            this.colLayOdds1Bookie1.Name = "colLayOdds1Bookie1";
            // 
            // colLayOdds2Bookie1
            // 
            resources.ApplyResources(this.colLayOdds2Bookie1, "colLayOdds2Bookie1");
            this.colLayOdds2Bookie1.FieldName = "LayOdds2Bookie1";
            this.colLayOdds2Bookie1.Name = "colLayOdds2Bookie1";
            // 
            // colLayOdds3Bookie1
            // 
            resources.ApplyResources(this.colLayOdds3Bookie1, "colLayOdds3Bookie1");
            this.colLayOdds3Bookie1.FieldName = "LayOdds3Bookie1";
            this.colLayOdds3Bookie1.Name = "colLayOdds3Bookie1";
            // 
            // colLayOdds1Bookie2
            // 
            resources.ApplyResources(this.colLayOdds1Bookie2, "colLayOdds1Bookie2");
            this.colLayOdds1Bookie2.FieldName = "LayOdds1Bookie2";
            this.colLayOdds1Bookie2.Name = "colLayOdds1Bookie2";
            // 
            // colLayOdds2Bookie2
            // 
            resources.ApplyResources(this.colLayOdds2Bookie2, "colLayOdds2Bookie2");
            this.colLayOdds2Bookie2.FieldName = "LayOdds2Bookie2";
            this.colLayOdds2Bookie2.Name = "colLayOdds2Bookie2";
            // 
            // colLayOdds3Bookie2
            // 
            resources.ApplyResources(this.colLayOdds3Bookie2, "colLayOdds3Bookie2");
            this.colLayOdds3Bookie2.FieldName = "LayOdds3Bookie2";
            this.colLayOdds3Bookie2.Name = "colLayOdds3Bookie2";
            // 
            // colLayOdds1Bookie3
            // 
            resources.ApplyResources(this.colLayOdds1Bookie3, "colLayOdds1Bookie3");
            this.colLayOdds1Bookie3.FieldName = "LayOdds1Bookie3";
            this.colLayOdds1Bookie3.Name = "colLayOdds1Bookie3";
            // 
            // colLayOdds2Bookie3
            // 
            resources.ApplyResources(this.colLayOdds2Bookie3, "colLayOdds2Bookie3");
            this.colLayOdds2Bookie3.FieldName = "LayOdds2Bookie3";
            this.colLayOdds2Bookie3.Name = "colLayOdds2Bookie3";
            // 
            // colLayOdds3Bookie3
            // 
            resources.ApplyResources(this.colLayOdds3Bookie3, "colLayOdds3Bookie3");
            this.colLayOdds3Bookie3.FieldName = "LayOdds3Bookie3";
            this.colLayOdds3Bookie3.Name = "colLayOdds3Bookie3";
            // 
            // colLay
            // 
            resources.ApplyResources(this.colLay, "colLay");
            this.colLay.FieldName = "Lay";
            this.colLay.Name = "colLay";
            // 
            // colOdds1Bookie1Info
            // 
            resources.ApplyResources(this.colOdds1Bookie1Info, "colOdds1Bookie1Info");
            this.colOdds1Bookie1Info.FieldName = "Odds1Bookie1Info";
            this.colOdds1Bookie1Info.Name = "colOdds1Bookie1Info";
            // 
            // colOdds2Bookie1Info
            // 
            resources.ApplyResources(this.colOdds2Bookie1Info, "colOdds2Bookie1Info");
            this.colOdds2Bookie1Info.FieldName = "Odds2Bookie1Info";
            this.colOdds2Bookie1Info.Name = "colOdds2Bookie1Info";
            // 
            // colOdds3Bookie1Info
            // 
            resources.ApplyResources(this.colOdds3Bookie1Info, "colOdds3Bookie1Info");
            this.colOdds3Bookie1Info.FieldName = "Odds3Bookie1Info";
            this.colOdds3Bookie1Info.Name = "colOdds3Bookie1Info";
            // 
            // colOdds1Bookie2Info
            // 
            resources.ApplyResources(this.colOdds1Bookie2Info, "colOdds1Bookie2Info");
            this.colOdds1Bookie2Info.FieldName = "Odds1Bookie2Info";
            this.colOdds1Bookie2Info.Name = "colOdds1Bookie2Info";
            // 
            // colOdds2Bookie2Info
            // 
            resources.ApplyResources(this.colOdds2Bookie2Info, "colOdds2Bookie2Info");
            this.colOdds2Bookie2Info.FieldName = "Odds2Bookie2Info";
            this.colOdds2Bookie2Info.Name = "colOdds2Bookie2Info";
            // 
            // colOdds3Bookie2Info
            // 
            resources.ApplyResources(this.colOdds3Bookie2Info, "colOdds3Bookie2Info");
            this.colOdds3Bookie2Info.FieldName = "Odds3Bookie2Info";
            this.colOdds3Bookie2Info.Name = "colOdds3Bookie2Info";
            // 
            // colOdds1Bookie3Info
            // 
            resources.ApplyResources(this.colOdds1Bookie3Info, "colOdds1Bookie3Info");
            this.colOdds1Bookie3Info.FieldName = "Odds1Bookie3Info";
            this.colOdds1Bookie3Info.Name = "colOdds1Bookie3Info";
            // 
            // colOdds2Bookie3Info
            // 
            resources.ApplyResources(this.colOdds2Bookie3Info, "colOdds2Bookie3Info");
            this.colOdds2Bookie3Info.FieldName = "Odds2Bookie3Info";
            this.colOdds2Bookie3Info.Name = "colOdds2Bookie3Info";
            // 
            // colOdds3Bookie3Info
            // 
            resources.ApplyResources(this.colOdds3Bookie3Info, "colOdds3Bookie3Info");
            this.colOdds3Bookie3Info.FieldName = "Odds3Bookie3Info";
            this.colOdds3Bookie3Info.Name = "colOdds3Bookie3Info";
            // 
            // colLayOdds1Bookie1Info
            // 
            resources.ApplyResources(this.colLayOdds1Bookie1Info, "colLayOdds1Bookie1Info");
            this.colLayOdds1Bookie1Info.FieldName = "LayOdds1Bookie1Info";
            this.colLayOdds1Bookie1Info.Name = "colLayOdds1Bookie1Info";
            // 
            // colLayOdds2Bookie1Info
            // 
            resources.ApplyResources(this.colLayOdds2Bookie1Info, "colLayOdds2Bookie1Info");
            this.colLayOdds2Bookie1Info.FieldName = "LayOdds2Bookie1Info";
            this.colLayOdds2Bookie1Info.Name = "colLayOdds2Bookie1Info";
            // 
            // colLayOdds3Bookie1Info
            // 
            resources.ApplyResources(this.colLayOdds3Bookie1Info, "colLayOdds3Bookie1Info");
            this.colLayOdds3Bookie1Info.FieldName = "LayOdds3Bookie1Info";
            this.colLayOdds3Bookie1Info.Name = "colLayOdds3Bookie1Info";
            // 
            // colLayOdds1Bookie2Info
            // 
            resources.ApplyResources(this.colLayOdds1Bookie2Info, "colLayOdds1Bookie2Info");
            this.colLayOdds1Bookie2Info.FieldName = "LayOdds1Bookie2Info";
            this.colLayOdds1Bookie2Info.Name = "colLayOdds1Bookie2Info";
            // 
            // colLayOdds2Bookie2Info
            // 
            resources.ApplyResources(this.colLayOdds2Bookie2Info, "colLayOdds2Bookie2Info");
            this.colLayOdds2Bookie2Info.FieldName = "LayOdds2Bookie2Info";
            this.colLayOdds2Bookie2Info.Name = "colLayOdds2Bookie2Info";
            // 
            // colLayOdds3Bookie2Info
            // 
            resources.ApplyResources(this.colLayOdds3Bookie2Info, "colLayOdds3Bookie2Info");
            this.colLayOdds3Bookie2Info.FieldName = "LayOdds3Bookie2Info";
            this.colLayOdds3Bookie2Info.Name = "colLayOdds3Bookie2Info";
            // 
            // colLayOdds1Bookie3Info
            // 
            resources.ApplyResources(this.colLayOdds1Bookie3Info, "colLayOdds1Bookie3Info");
            this.colLayOdds1Bookie3Info.FieldName = "LayOdds1Bookie3Info";
            this.colLayOdds1Bookie3Info.Name = "colLayOdds1Bookie3Info";
            // 
            // colLayOdds2Bookie3Info
            // 
            resources.ApplyResources(this.colLayOdds2Bookie3Info, "colLayOdds2Bookie3Info");
            this.colLayOdds2Bookie3Info.FieldName = "LayOdds2Bookie3Info";
            this.colLayOdds2Bookie3Info.Name = "colLayOdds2Bookie3Info";
            // 
            // colLayOdds3Bookie3Info
            // 
            resources.ApplyResources(this.colLayOdds3Bookie3Info, "colLayOdds3Bookie3Info");
            this.colLayOdds3Bookie3Info.FieldName = "LayOdds3Bookie3Info";
            this.colLayOdds3Bookie3Info.Name = "colLayOdds3Bookie3Info";
            // 
            // colParticipant1Hcp
            // 
            resources.ApplyResources(this.colParticipant1Hcp, "colParticipant1Hcp");
            this.colParticipant1Hcp.FieldName = "Participant1Hcp";
            this.colParticipant1Hcp.Name = "colParticipant1Hcp";
            // 
            // colParticipant2Hcp
            // 
            resources.ApplyResources(this.colParticipant2Hcp, "colParticipant2Hcp");
            this.colParticipant2Hcp.FieldName = "Participant2Hcp";
            this.colParticipant2Hcp.Name = "colParticipant2Hcp";
            // 
            // colParticipant1HcpDec
            // 
            resources.ApplyResources(this.colParticipant1HcpDec, "colParticipant1HcpDec");
            this.colParticipant1HcpDec.FieldName = "Participant1HcpDec";
            this.colParticipant1HcpDec.Name = "colParticipant1HcpDec";
            // 
            // colParticipant2HcpDec
            // 
            resources.ApplyResources(this.colParticipant2HcpDec, "colParticipant2HcpDec");
            this.colParticipant2HcpDec.FieldName = "Participant2HcpDec";
            this.colParticipant2HcpDec.Name = "colParticipant2HcpDec";
            // 
            // colParticipant1HandicapBookie1
            // 
            resources.ApplyResources(this.colParticipant1HandicapBookie1, "colParticipant1HandicapBookie1");
            this.colParticipant1HandicapBookie1.FieldName = "Participant1HandicapBookie1";
            this.colParticipant1HandicapBookie1.Name = "colParticipant1HandicapBookie1";
            // 
            // colParticipant2HandicapBookie1
            // 
            resources.ApplyResources(this.colParticipant2HandicapBookie1, "colParticipant2HandicapBookie1");
            this.colParticipant2HandicapBookie1.FieldName = "Participant2HandicapBookie1";
            this.colParticipant2HandicapBookie1.Name = "colParticipant2HandicapBookie1";
            // 
            // colParticipant1HandicapBookie2
            // 
            resources.ApplyResources(this.colParticipant1HandicapBookie2, "colParticipant1HandicapBookie2");
            this.colParticipant1HandicapBookie2.FieldName = "Participant1HandicapBookie2";
            this.colParticipant1HandicapBookie2.Name = "colParticipant1HandicapBookie2";
            // 
            // colParticipant2HandicapBookie2
            // 
            resources.ApplyResources(this.colParticipant2HandicapBookie2, "colParticipant2HandicapBookie2");
            this.colParticipant2HandicapBookie2.FieldName = "Participant2HandicapBookie2";
            this.colParticipant2HandicapBookie2.Name = "colParticipant2HandicapBookie2";
            // 
            // colGameLengthRuleBookie1
            // 
            resources.ApplyResources(this.colGameLengthRuleBookie1, "colGameLengthRuleBookie1");
            this.colGameLengthRuleBookie1.FieldName = "GameLengthRuleBookie1";
            this.colGameLengthRuleBookie1.Name = "colGameLengthRuleBookie1";
            // 
            // colGameLengthRuleBookie2
            // 
            resources.ApplyResources(this.colGameLengthRuleBookie2, "colGameLengthRuleBookie2");
            this.colGameLengthRuleBookie2.FieldName = "GameLengthRuleBookie2";
            this.colGameLengthRuleBookie2.Name = "colGameLengthRuleBookie2";
            // 
            // colGameLengthRuleBookie3
            // 
            resources.ApplyResources(this.colGameLengthRuleBookie3, "colGameLengthRuleBookie3");
            this.colGameLengthRuleBookie3.FieldName = "GameLengthRuleBookie3";
            this.colGameLengthRuleBookie3.Name = "colGameLengthRuleBookie3";
            // 
            // colOverUnderLimit1
            // 
            resources.ApplyResources(this.colOverUnderLimit1, "colOverUnderLimit1");
            this.colOverUnderLimit1.FieldName = "OverUnderLimit1";
            this.colOverUnderLimit1.Name = "colOverUnderLimit1";
            // 
            // colOverUnderLimit2
            // 
            resources.ApplyResources(this.colOverUnderLimit2, "colOverUnderLimit2");
            this.colOverUnderLimit2.FieldName = "OverUnderLimit2";
            this.colOverUnderLimit2.Name = "colOverUnderLimit2";
            // 
            // colOverLimitBookie1
            // 
            resources.ApplyResources(this.colOverLimitBookie1, "colOverLimitBookie1");
            this.colOverLimitBookie1.FieldName = "OverLimitBookie1";
            this.colOverLimitBookie1.Name = "colOverLimitBookie1";
            // 
            // colUnderLimitBookie1
            // 
            resources.ApplyResources(this.colUnderLimitBookie1, "colUnderLimitBookie1");
            this.colUnderLimitBookie1.FieldName = "UnderLimitBookie1";
            this.colUnderLimitBookie1.Name = "colUnderLimitBookie1";
            // 
            // colOverLimitBookie2
            // 
            resources.ApplyResources(this.colOverLimitBookie2, "colOverLimitBookie2");
            this.colOverLimitBookie2.FieldName = "OverLimitBookie2";
            this.colOverLimitBookie2.Name = "colOverLimitBookie2";
            // 
            // colUnderLimitBookie2
            // 
            resources.ApplyResources(this.colUnderLimitBookie2, "colUnderLimitBookie2");
            this.colUnderLimitBookie2.FieldName = "UnderLimitBookie2";
            this.colUnderLimitBookie2.Name = "colUnderLimitBookie2";
            // 
            // colArbReliabilityDescription
            // 
            resources.ApplyResources(this.colArbReliabilityDescription, "colArbReliabilityDescription");
            this.colArbReliabilityDescription.FieldName = "ArbReliabilityDescription";
            this.colArbReliabilityDescription.Name = "colArbReliabilityDescription";
            // 
            // colWarningDescription
            // 
            resources.ApplyResources(this.colWarningDescription, "colWarningDescription");
            this.colWarningDescription.FieldName = "WarningDescription";
            this.colWarningDescription.Name = "colWarningDescription";
            // 
            // colSlaveId
            // 
            resources.ApplyResources(this.colSlaveId, "colSlaveId");
            this.colSlaveId.FieldName = "SlaveId";
            this.colSlaveId.Name = "colSlaveId";
            // 
            // colServerId
            // 
            resources.ApplyResources(this.colServerId, "colServerId");
            this.colServerId.FieldName = "ServerId";
            this.colServerId.Name = "colServerId";
            // 
            // ArbForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.DoubleBuffered = true;
            this.Name = "ArbForm";
            this.Load += new System.EventHandler(this.ArbForm_Load);
            this.Resize += new System.EventHandler(this.ArbForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arbBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBetGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraGrid.Columns.GridColumn colEmptyLeft, colStakeInCurrency, colConfidence, colValue, colStakePercent, colOutcome, colParticipants;
        private DevExpress.XtraBars.BarButtonItem barBtnConfirmPlacedBet;
    }
}
