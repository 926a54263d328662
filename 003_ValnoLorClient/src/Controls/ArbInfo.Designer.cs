namespace ValnoLor.Client.Controls
{
	partial class ArbInfo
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArbInfo));
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.btnGoto = new DevExpress.XtraEditors.SimpleButton();
			this.label1 = new HelpButton();
			this.linkWarnings = new DevExpress.XtraEditors.HyperLinkEdit();
			this.btnClose = new DevExpress.XtraEditors.SimpleButton();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lblArbCaption = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblArb = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblAgeCaption = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblAge = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblLastBetCaption = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblLastBet = new DevExpress.XtraLayout.SimpleLabelItem();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.lblBookie1 = new DevExpress.XtraLayout.SimpleLabelItem();
			this.simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
			this.lblParticipant1 = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblBookie1Spacer = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblOddsType1 = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblBookie2 = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblParticipant2 = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblOdds1 = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblOutcome1 = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblOdds2 = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblBookie2Spacer = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblOddsType2 = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblOutcome2 = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblBookie3 = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblParticipant3 = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblOdds3 = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblBookie3Spacer = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblOddsType3 = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblOutcome3 = new DevExpress.XtraLayout.SimpleLabelItem();
			this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.simpleSeparator2 = new DevExpress.XtraLayout.SimpleSeparator();
			this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.lblEventCaption = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblEvent = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblSportCaption = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblSport = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblOddsTypeCaption = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblOddsType = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblArbReliabilityCaption = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblArbReliability = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblWarnings2 = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblImportant = new DevExpress.XtraLayout.SimpleLabelItem();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.lblRulesCaption = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblRules = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblWarningsLink = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.lblInfoCaption = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblInfo = new DevExpress.XtraLayout.SimpleLabelItem();
			this.emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.lblConfidenceCaption = new DevExpress.XtraLayout.SimpleLabelItem();
			this.lblConfidence = new DevExpress.XtraLayout.SimpleLabelItem();
			this.toolTipController = new DevExpress.Utils.DefaultToolTipController(this.components);
			this.calculatorControl = new CalculatorControl();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.linkWarnings.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblArbCaption)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblArb)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblAgeCaption)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblAge)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblLastBetCaption)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblLastBet)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblBookie1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblParticipant1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblBookie1Spacer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOddsType1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblBookie2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblParticipant2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOdds1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOutcome1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOdds2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblBookie2Spacer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOddsType2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOutcome2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblBookie3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblParticipant3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOdds3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblBookie3Spacer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOddsType3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOutcome3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblEventCaption)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblEvent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblSportCaption)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblSport)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOddsTypeCaption)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOddsType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblArbReliabilityCaption)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblArbReliability)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblWarnings2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblImportant)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblRulesCaption)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblRules)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblWarningsLink)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblInfoCaption)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblInfo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblConfidenceCaption)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblConfidence)).BeginInit();
			this.SuspendLayout();
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 418);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(444, 344);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControl1
			// 
			this.layoutControl1.AllowCustomizationMenu = false;
			this.layoutControl1.Controls.Add(this.btnGoto);
			this.layoutControl1.Controls.Add(this.label1);
			this.layoutControl1.Controls.Add(this.linkWarnings);
			this.layoutControl1.Controls.Add(this.btnClose);
			resources.ApplyResources(this.layoutControl1, "layoutControl1");
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-690, 247, 250, 350);
			this.layoutControl1.Root = this.layoutControlGroup1;
			// 
			// btnGoto
			// 
			resources.ApplyResources(this.btnGoto, "btnGoto");
			this.btnGoto.Name = "btnGoto";
			this.btnGoto.StyleController = this.layoutControl1;
			this.btnGoto.Click += new System.EventHandler(this.btnGoto_Click);
			// 
			// label1
			// 
			this.toolTipController.SetAllowHtmlText(this.label1, ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("label1.AllowHtmlText"))));
			this.label1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Cursor = System.Windows.Forms.Cursors.Help;
			this.label1.HoverEffect = true;
			this.label1.Name = "label1";
			// 
			// linkWarnings
			// 
			resources.ApplyResources(this.linkWarnings, "linkWarnings");
			this.linkWarnings.Name = "linkWarnings";
			this.linkWarnings.Properties.AllowFocused = false;
			this.linkWarnings.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("linkWarnings.Properties.Appearance.BackColor")));
			this.linkWarnings.Properties.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("linkWarnings.Properties.Appearance.ForeColor")));
			this.linkWarnings.Properties.Appearance.Options.UseBackColor = true;
			this.linkWarnings.Properties.Appearance.Options.UseForeColor = true;
			this.linkWarnings.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.linkWarnings.StyleController = this.layoutControl1;
			this.linkWarnings.Click += new System.EventHandler(this.readMore_Click);
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.Name = "btnClose";
			this.btnClose.StyleController = this.layoutControl1;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// layoutControlGroup1
			// 
			resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.lblArbCaption,
			this.lblArb,
			this.lblAgeCaption,
			this.lblAge,
			this.lblLastBetCaption,
			this.lblLastBet,
			this.emptySpaceItem2,
			this.emptySpaceItem3,
			this.lblBookie1,
			this.simpleSeparator1,
			this.lblParticipant1,
			this.lblBookie1Spacer,
			this.lblOddsType1,
			this.lblBookie2,
			this.lblParticipant2,
			this.lblOdds1,
			this.lblOutcome1,
			this.lblOdds2,
			this.lblBookie2Spacer,
			this.lblOddsType2,
			this.lblOutcome2,
			this.lblBookie3,
			this.lblParticipant3,
			this.lblOdds3,
			this.lblBookie3Spacer,
			this.lblOddsType3,
			this.lblOutcome3,
			this.emptySpaceItem5,
			this.simpleSeparator2,
			this.emptySpaceItem6,
			this.lblEventCaption,
			this.lblEvent,
			this.lblSportCaption,
			this.lblSport,
			this.lblOddsTypeCaption,
			this.lblOddsType,
			this.lblArbReliabilityCaption,
			this.lblArbReliability,
			this.lblWarnings2,
			this.lblImportant,
			this.layoutControlItem1,
			this.lblRulesCaption,
			this.lblRules,
			this.lblWarningsLink,
			this.layoutControlItem3,
			this.lblInfoCaption,
			this.lblInfo,
			this.emptySpaceItem8,
			this.layoutControlItem2,
			this.lblConfidenceCaption,
			this.lblConfidence});
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 1, 1);
			this.layoutControlGroup1.Size = new System.Drawing.Size(250, 662);
			// 
			// lblArbCaption
			// 
			this.lblArbCaption.AllowHotTrack = false;
			resources.ApplyResources(this.lblArbCaption, "lblArbCaption");
			this.lblArbCaption.Location = new System.Drawing.Point(0, 26);
			this.lblArbCaption.MaxSize = new System.Drawing.Size(90, 20);
			this.lblArbCaption.MinSize = new System.Drawing.Size(90, 20);
			this.lblArbCaption.Name = "lblArbCaption";
			this.lblArbCaption.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
			this.lblArbCaption.Size = new System.Drawing.Size(90, 20);
			this.lblArbCaption.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblArbCaption.TextSize = new System.Drawing.Size(288, 13);
			this.lblArbCaption.Click += new System.EventHandler(this.lblArbCaption_Click);
			// 
			// lblArb
			// 
			this.lblArb.AllowHotTrack = false;
			resources.ApplyResources(this.lblArb, "lblArb");
			this.lblArb.Location = new System.Drawing.Point(90, 26);
			this.lblArb.MaxSize = new System.Drawing.Size(0, 20);
			this.lblArb.MinSize = new System.Drawing.Size(50, 20);
			this.lblArb.Name = "lblArb";
			this.lblArb.Size = new System.Drawing.Size(150, 20);
			this.lblArb.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblArb.TextSize = new System.Drawing.Size(288, 13);
			this.lblArb.Click += new System.EventHandler(this.lblArb_Click);
			// 
			// lblAgeCaption
			// 
			this.lblAgeCaption.AllowHotTrack = false;
			resources.ApplyResources(this.lblAgeCaption, "lblAgeCaption");
			this.lblAgeCaption.Location = new System.Drawing.Point(0, 46);
			this.lblAgeCaption.MaxSize = new System.Drawing.Size(90, 20);
			this.lblAgeCaption.MinSize = new System.Drawing.Size(90, 20);
			this.lblAgeCaption.Name = "lblAgeCaption";
			this.lblAgeCaption.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip1");
			this.lblAgeCaption.Size = new System.Drawing.Size(90, 20);
			this.lblAgeCaption.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblAgeCaption.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblAge
			// 
			this.lblAge.AllowHotTrack = false;
			resources.ApplyResources(this.lblAge, "lblAge");
			this.lblAge.Location = new System.Drawing.Point(90, 46);
			this.lblAge.MaxSize = new System.Drawing.Size(0, 20);
			this.lblAge.MinSize = new System.Drawing.Size(50, 20);
			this.lblAge.Name = "lblAge";
			this.lblAge.Size = new System.Drawing.Size(150, 20);
			this.lblAge.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblAge.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblLastBetCaption
			// 
			this.lblLastBetCaption.AllowHotTrack = false;
			resources.ApplyResources(this.lblLastBetCaption, "lblLastBetCaption");
			this.lblLastBetCaption.Location = new System.Drawing.Point(0, 66);
			this.lblLastBetCaption.MaxSize = new System.Drawing.Size(90, 20);
			this.lblLastBetCaption.MinSize = new System.Drawing.Size(90, 20);
			this.lblLastBetCaption.Name = "lblLastBetCaption";
			this.lblLastBetCaption.Size = new System.Drawing.Size(90, 20);
			this.lblLastBetCaption.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblLastBetCaption.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblLastBet
			// 
			this.lblLastBet.AllowHotTrack = false;
			resources.ApplyResources(this.lblLastBet, "lblLastBet");
			this.lblLastBet.Location = new System.Drawing.Point(90, 66);
			this.lblLastBet.MaxSize = new System.Drawing.Size(0, 20);
			this.lblLastBet.MinSize = new System.Drawing.Size(50, 20);
			this.lblLastBet.Name = "lblLastBet";
			this.lblLastBet.Size = new System.Drawing.Size(150, 20);
			this.lblLastBet.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblLastBet.TextSize = new System.Drawing.Size(288, 13);
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			resources.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
			this.emptySpaceItem2.Location = new System.Drawing.Point(0, 86);
			this.emptySpaceItem2.MaxSize = new System.Drawing.Size(0, 5);
			this.emptySpaceItem2.MinSize = new System.Drawing.Size(104, 5);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(240, 5);
			this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem3
			// 
			this.emptySpaceItem3.AllowHotTrack = false;
			resources.ApplyResources(this.emptySpaceItem3, "emptySpaceItem3");
			this.emptySpaceItem3.Location = new System.Drawing.Point(0, 93);
			this.emptySpaceItem3.MaxSize = new System.Drawing.Size(0, 5);
			this.emptySpaceItem3.MinSize = new System.Drawing.Size(104, 5);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new System.Drawing.Size(240, 5);
			this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lblBookie1
			// 
			this.lblBookie1.AllowHotTrack = false;
			this.lblBookie1.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lblBookie1.AppearanceItemCaption.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
			resources.ApplyResources(this.lblBookie1, "lblBookie1");
			this.lblBookie1.Location = new System.Drawing.Point(0, 98);
			this.lblBookie1.MaxSize = new System.Drawing.Size(90, 20);
			this.lblBookie1.MinSize = new System.Drawing.Size(90, 20);
			this.lblBookie1.Name = "lblBookie1";
			this.lblBookie1.Size = new System.Drawing.Size(90, 20);
			this.lblBookie1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblBookie1.TextSize = new System.Drawing.Size(288, 13);
			// 
			// simpleSeparator1
			// 
			this.simpleSeparator1.AllowHotTrack = false;
			resources.ApplyResources(this.simpleSeparator1, "simpleSeparator1");
			this.simpleSeparator1.Location = new System.Drawing.Point(0, 91);
			this.simpleSeparator1.Name = "simpleSeparator1";
			this.simpleSeparator1.Size = new System.Drawing.Size(240, 2);
			// 
			// lblParticipant1
			// 
			this.lblParticipant1.AllowHotTrack = false;
			this.lblParticipant1.AppearanceItemCaption.Font = ((System.Drawing.Font)(resources.GetObject("lblParticipant1.AppearanceItemCaption.Font")));
			this.lblParticipant1.AppearanceItemCaption.Options.UseFont = true;
			this.lblParticipant1.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lblParticipant1.AppearanceItemCaption.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
			resources.ApplyResources(this.lblParticipant1, "lblParticipant1");
			this.lblParticipant1.Location = new System.Drawing.Point(90, 98);
			this.lblParticipant1.MaxSize = new System.Drawing.Size(0, 20);
			this.lblParticipant1.MinSize = new System.Drawing.Size(85, 20);
			this.lblParticipant1.Name = "lblParticipant1";
			this.lblParticipant1.Size = new System.Drawing.Size(85, 20);
			this.lblParticipant1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblParticipant1.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblBookie1Spacer
			// 
			this.lblBookie1Spacer.AllowHotTrack = false;
			resources.ApplyResources(this.lblBookie1Spacer, "lblBookie1Spacer");
			this.lblBookie1Spacer.Location = new System.Drawing.Point(0, 118);
			this.lblBookie1Spacer.MaxSize = new System.Drawing.Size(90, 20);
			this.lblBookie1Spacer.MinSize = new System.Drawing.Size(90, 20);
			this.lblBookie1Spacer.Name = "lblBookie1Spacer";
			this.lblBookie1Spacer.Size = new System.Drawing.Size(90, 20);
			this.lblBookie1Spacer.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblBookie1Spacer.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblOddsType1
			// 
			this.lblOddsType1.AllowHotTrack = false;
			this.lblOddsType1.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lblOddsType1.AppearanceItemCaption.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
			resources.ApplyResources(this.lblOddsType1, "lblOddsType1");
			this.lblOddsType1.Location = new System.Drawing.Point(90, 118);
			this.lblOddsType1.MaxSize = new System.Drawing.Size(0, 20);
			this.lblOddsType1.MinSize = new System.Drawing.Size(85, 20);
			this.lblOddsType1.Name = "lblOddsType1";
			this.lblOddsType1.Size = new System.Drawing.Size(85, 20);
			this.lblOddsType1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblOddsType1.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblBookie2
			// 
			this.lblBookie2.AllowHotTrack = false;
			this.lblBookie2.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lblBookie2.AppearanceItemCaption.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
			resources.ApplyResources(this.lblBookie2, "lblBookie2");
			this.lblBookie2.Location = new System.Drawing.Point(0, 138);
			this.lblBookie2.MaxSize = new System.Drawing.Size(90, 20);
			this.lblBookie2.MinSize = new System.Drawing.Size(90, 20);
			this.lblBookie2.Name = "lblBookie2";
			this.lblBookie2.Size = new System.Drawing.Size(90, 20);
			this.lblBookie2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblBookie2.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblParticipant2
			// 
			this.lblParticipant2.AllowHotTrack = false;
			this.lblParticipant2.AppearanceItemCaption.Font = ((System.Drawing.Font)(resources.GetObject("lblParticipant2.AppearanceItemCaption.Font")));
			this.lblParticipant2.AppearanceItemCaption.Options.UseFont = true;
			this.lblParticipant2.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lblParticipant2.AppearanceItemCaption.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
			resources.ApplyResources(this.lblParticipant2, "lblParticipant2");
			this.lblParticipant2.Location = new System.Drawing.Point(90, 138);
			this.lblParticipant2.MaxSize = new System.Drawing.Size(0, 20);
			this.lblParticipant2.MinSize = new System.Drawing.Size(85, 20);
			this.lblParticipant2.Name = "lblParticipant2";
			this.lblParticipant2.Size = new System.Drawing.Size(85, 20);
			this.lblParticipant2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblParticipant2.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblOdds1
			// 
			this.lblOdds1.AllowHotTrack = false;
			this.lblOdds1.AppearanceItemCaption.Font = ((System.Drawing.Font)(resources.GetObject("lblOdds1.AppearanceItemCaption.Font")));
			this.lblOdds1.AppearanceItemCaption.Options.UseFont = true;
			this.lblOdds1.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lblOdds1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.lblOdds1, "lblOdds1");
			this.lblOdds1.Location = new System.Drawing.Point(175, 98);
			this.lblOdds1.MaxSize = new System.Drawing.Size(65, 20);
			this.lblOdds1.MinSize = new System.Drawing.Size(65, 20);
			this.lblOdds1.Name = "lblOdds1";
			this.lblOdds1.Size = new System.Drawing.Size(65, 20);
			this.lblOdds1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblOdds1.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblOutcome1
			// 
			this.lblOutcome1.AllowHotTrack = false;
			this.lblOutcome1.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lblOutcome1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.lblOutcome1, "lblOutcome1");
			this.lblOutcome1.Location = new System.Drawing.Point(175, 118);
			this.lblOutcome1.MaxSize = new System.Drawing.Size(65, 20);
			this.lblOutcome1.MinSize = new System.Drawing.Size(65, 20);
			this.lblOutcome1.Name = "lblOutcome1";
			this.lblOutcome1.Size = new System.Drawing.Size(65, 20);
			this.lblOutcome1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblOutcome1.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblOdds2
			// 
			this.lblOdds2.AllowHotTrack = false;
			this.lblOdds2.AppearanceItemCaption.Font = ((System.Drawing.Font)(resources.GetObject("lblOdds2.AppearanceItemCaption.Font")));
			this.lblOdds2.AppearanceItemCaption.Options.UseFont = true;
			this.lblOdds2.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lblOdds2.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.lblOdds2, "lblOdds2");
			this.lblOdds2.Location = new System.Drawing.Point(175, 138);
			this.lblOdds2.MaxSize = new System.Drawing.Size(65, 20);
			this.lblOdds2.MinSize = new System.Drawing.Size(65, 20);
			this.lblOdds2.Name = "lblOdds2";
			this.lblOdds2.Size = new System.Drawing.Size(65, 20);
			this.lblOdds2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblOdds2.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblBookie2Spacer
			// 
			this.lblBookie2Spacer.AllowHotTrack = false;
			resources.ApplyResources(this.lblBookie2Spacer, "lblBookie2Spacer");
			this.lblBookie2Spacer.Location = new System.Drawing.Point(0, 158);
			this.lblBookie2Spacer.MaxSize = new System.Drawing.Size(90, 20);
			this.lblBookie2Spacer.MinSize = new System.Drawing.Size(90, 20);
			this.lblBookie2Spacer.Name = "lblBookie2Spacer";
			this.lblBookie2Spacer.Size = new System.Drawing.Size(90, 20);
			this.lblBookie2Spacer.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblBookie2Spacer.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblOddsType2
			// 
			this.lblOddsType2.AllowHotTrack = false;
			this.lblOddsType2.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lblOddsType2.AppearanceItemCaption.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
			resources.ApplyResources(this.lblOddsType2, "lblOddsType2");
			this.lblOddsType2.Location = new System.Drawing.Point(90, 158);
			this.lblOddsType2.MaxSize = new System.Drawing.Size(0, 20);
			this.lblOddsType2.MinSize = new System.Drawing.Size(85, 20);
			this.lblOddsType2.Name = "lblOddsType2";
			this.lblOddsType2.Size = new System.Drawing.Size(85, 20);
			this.lblOddsType2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblOddsType2.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblOutcome2
			// 
			this.lblOutcome2.AllowHotTrack = false;
			this.lblOutcome2.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lblOutcome2.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.lblOutcome2, "lblOutcome2");
			this.lblOutcome2.Location = new System.Drawing.Point(175, 158);
			this.lblOutcome2.MaxSize = new System.Drawing.Size(65, 20);
			this.lblOutcome2.MinSize = new System.Drawing.Size(65, 20);
			this.lblOutcome2.Name = "lblOutcome2";
			this.lblOutcome2.Size = new System.Drawing.Size(65, 20);
			this.lblOutcome2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblOutcome2.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblBookie3
			// 
			this.lblBookie3.AllowHotTrack = false;
			this.lblBookie3.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lblBookie3.AppearanceItemCaption.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
			resources.ApplyResources(this.lblBookie3, "lblBookie3");
			this.lblBookie3.Location = new System.Drawing.Point(0, 178);
			this.lblBookie3.MaxSize = new System.Drawing.Size(90, 20);
			this.lblBookie3.MinSize = new System.Drawing.Size(90, 20);
			this.lblBookie3.Name = "lblBookie3";
			this.lblBookie3.Size = new System.Drawing.Size(90, 20);
			this.lblBookie3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblBookie3.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblParticipant3
			// 
			this.lblParticipant3.AllowHotTrack = false;
			this.lblParticipant3.AppearanceItemCaption.Font = ((System.Drawing.Font)(resources.GetObject("lblParticipant3.AppearanceItemCaption.Font")));
			this.lblParticipant3.AppearanceItemCaption.Options.UseFont = true;
			this.lblParticipant3.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lblParticipant3.AppearanceItemCaption.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
			resources.ApplyResources(this.lblParticipant3, "lblParticipant3");
			this.lblParticipant3.Location = new System.Drawing.Point(90, 178);
			this.lblParticipant3.MaxSize = new System.Drawing.Size(0, 20);
			this.lblParticipant3.MinSize = new System.Drawing.Size(85, 20);
			this.lblParticipant3.Name = "lblParticipant3";
			this.lblParticipant3.Size = new System.Drawing.Size(85, 20);
			this.lblParticipant3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblParticipant3.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblOdds3
			// 
			this.lblOdds3.AllowHotTrack = false;
			this.lblOdds3.AppearanceItemCaption.Font = ((System.Drawing.Font)(resources.GetObject("lblOdds3.AppearanceItemCaption.Font")));
			this.lblOdds3.AppearanceItemCaption.Options.UseFont = true;
			this.lblOdds3.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lblOdds3.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.lblOdds3, "lblOdds3");
			this.lblOdds3.Location = new System.Drawing.Point(175, 178);
			this.lblOdds3.MaxSize = new System.Drawing.Size(65, 20);
			this.lblOdds3.MinSize = new System.Drawing.Size(65, 20);
			this.lblOdds3.Name = "lblOdds3";
			this.lblOdds3.Size = new System.Drawing.Size(65, 20);
			this.lblOdds3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblOdds3.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblBookie3Spacer
			// 
			this.lblBookie3Spacer.AllowHotTrack = false;
			resources.ApplyResources(this.lblBookie3Spacer, "lblBookie3Spacer");
			this.lblBookie3Spacer.Location = new System.Drawing.Point(0, 198);
			this.lblBookie3Spacer.MaxSize = new System.Drawing.Size(90, 20);
			this.lblBookie3Spacer.MinSize = new System.Drawing.Size(90, 20);
			this.lblBookie3Spacer.Name = "lblBookie3Spacer";
			this.lblBookie3Spacer.Size = new System.Drawing.Size(90, 20);
			this.lblBookie3Spacer.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblBookie3Spacer.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblOddsType3
			// 
			this.lblOddsType3.AllowHotTrack = false;
			this.lblOddsType3.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lblOddsType3.AppearanceItemCaption.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
			resources.ApplyResources(this.lblOddsType3, "lblOddsType3");
			this.lblOddsType3.Location = new System.Drawing.Point(90, 198);
			this.lblOddsType3.MaxSize = new System.Drawing.Size(0, 20);
			this.lblOddsType3.MinSize = new System.Drawing.Size(85, 20);
			this.lblOddsType3.Name = "lblOddsType3";
			this.lblOddsType3.Size = new System.Drawing.Size(85, 20);
			this.lblOddsType3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblOddsType3.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblOutcome3
			// 
			this.lblOutcome3.AllowHotTrack = false;
			this.lblOutcome3.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lblOutcome3.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.lblOutcome3, "lblOutcome3");
			this.lblOutcome3.Location = new System.Drawing.Point(175, 198);
			this.lblOutcome3.MaxSize = new System.Drawing.Size(65, 20);
			this.lblOutcome3.MinSize = new System.Drawing.Size(65, 20);
			this.lblOutcome3.Name = "lblOutcome3";
			this.lblOutcome3.Size = new System.Drawing.Size(65, 20);
			this.lblOutcome3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblOutcome3.TextSize = new System.Drawing.Size(288, 13);
			// 
			// emptySpaceItem5
			// 
			this.emptySpaceItem5.AllowHotTrack = false;
			resources.ApplyResources(this.emptySpaceItem5, "emptySpaceItem5");
			this.emptySpaceItem5.Location = new System.Drawing.Point(0, 218);
			this.emptySpaceItem5.MaxSize = new System.Drawing.Size(0, 5);
			this.emptySpaceItem5.MinSize = new System.Drawing.Size(104, 5);
			this.emptySpaceItem5.Name = "emptySpaceItem5";
			this.emptySpaceItem5.Size = new System.Drawing.Size(240, 5);
			this.emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
			// 
			// simpleSeparator2
			// 
			this.simpleSeparator2.AllowHotTrack = false;
			resources.ApplyResources(this.simpleSeparator2, "simpleSeparator2");
			this.simpleSeparator2.Location = new System.Drawing.Point(0, 223);
			this.simpleSeparator2.Name = "simpleSeparator2";
			this.simpleSeparator2.Size = new System.Drawing.Size(240, 2);
			// 
			// emptySpaceItem6
			// 
			this.emptySpaceItem6.AllowHotTrack = false;
			resources.ApplyResources(this.emptySpaceItem6, "emptySpaceItem6");
			this.emptySpaceItem6.Location = new System.Drawing.Point(0, 225);
			this.emptySpaceItem6.MaxSize = new System.Drawing.Size(0, 5);
			this.emptySpaceItem6.MinSize = new System.Drawing.Size(104, 5);
			this.emptySpaceItem6.Name = "emptySpaceItem6";
			this.emptySpaceItem6.Size = new System.Drawing.Size(240, 5);
			this.emptySpaceItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lblEventCaption
			// 
			this.lblEventCaption.AllowHotTrack = false;
			resources.ApplyResources(this.lblEventCaption, "lblEventCaption");
			this.lblEventCaption.Location = new System.Drawing.Point(0, 230);
			this.lblEventCaption.MaxSize = new System.Drawing.Size(90, 20);
			this.lblEventCaption.MinSize = new System.Drawing.Size(90, 20);
			this.lblEventCaption.Name = "lblEventCaption";
			this.lblEventCaption.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip2");
			this.lblEventCaption.Size = new System.Drawing.Size(90, 20);
			this.lblEventCaption.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblEventCaption.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblEvent
			// 
			this.lblEvent.AllowHotTrack = false;
			this.lblEvent.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lblEvent.AppearanceItemCaption.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
			resources.ApplyResources(this.lblEvent, "lblEvent");
			this.lblEvent.Location = new System.Drawing.Point(90, 230);
			this.lblEvent.MaxSize = new System.Drawing.Size(0, 20);
			this.lblEvent.MinSize = new System.Drawing.Size(1, 20);
			this.lblEvent.Name = "lblEvent";
			this.lblEvent.Size = new System.Drawing.Size(150, 20);
			this.lblEvent.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblEvent.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblSportCaption
			// 
			this.lblSportCaption.AllowHotTrack = false;
			resources.ApplyResources(this.lblSportCaption, "lblSportCaption");
			this.lblSportCaption.Location = new System.Drawing.Point(0, 250);
			this.lblSportCaption.MaxSize = new System.Drawing.Size(90, 20);
			this.lblSportCaption.MinSize = new System.Drawing.Size(90, 20);
			this.lblSportCaption.Name = "lblSportCaption";
			this.lblSportCaption.Size = new System.Drawing.Size(90, 20);
			this.lblSportCaption.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblSportCaption.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblSport
			// 
			this.lblSport.AllowHotTrack = false;
			resources.ApplyResources(this.lblSport, "lblSport");
			this.lblSport.Location = new System.Drawing.Point(90, 250);
			this.lblSport.MaxSize = new System.Drawing.Size(0, 20);
			this.lblSport.MinSize = new System.Drawing.Size(1, 20);
			this.lblSport.Name = "lblSport";
			this.lblSport.Size = new System.Drawing.Size(150, 20);
			this.lblSport.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblSport.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblOddsTypeCaption
			// 
			this.lblOddsTypeCaption.AllowHotTrack = false;
			resources.ApplyResources(this.lblOddsTypeCaption, "lblOddsTypeCaption");
			this.lblOddsTypeCaption.Location = new System.Drawing.Point(0, 270);
			this.lblOddsTypeCaption.MaxSize = new System.Drawing.Size(90, 20);
			this.lblOddsTypeCaption.MinSize = new System.Drawing.Size(90, 20);
			this.lblOddsTypeCaption.Name = "lblOddsTypeCaption";
			this.lblOddsTypeCaption.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip3");
			this.lblOddsTypeCaption.Size = new System.Drawing.Size(90, 20);
			this.lblOddsTypeCaption.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblOddsTypeCaption.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblOddsType
			// 
			this.lblOddsType.AllowHotTrack = false;
			resources.ApplyResources(this.lblOddsType, "lblOddsType");
			this.lblOddsType.Location = new System.Drawing.Point(90, 270);
			this.lblOddsType.MaxSize = new System.Drawing.Size(0, 20);
			this.lblOddsType.MinSize = new System.Drawing.Size(1, 20);
			this.lblOddsType.Name = "lblOddsType";
			this.lblOddsType.Size = new System.Drawing.Size(150, 20);
			this.lblOddsType.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblOddsType.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblArbReliabilityCaption
			// 
			this.lblArbReliabilityCaption.AllowHotTrack = false;
			resources.ApplyResources(this.lblArbReliabilityCaption, "lblArbReliabilityCaption");
			this.lblArbReliabilityCaption.Location = new System.Drawing.Point(0, 290);
			this.lblArbReliabilityCaption.MaxSize = new System.Drawing.Size(90, 20);
			this.lblArbReliabilityCaption.MinSize = new System.Drawing.Size(90, 20);
			this.lblArbReliabilityCaption.Name = "lblArbReliabilityCaption";
			this.lblArbReliabilityCaption.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip4");
			this.lblArbReliabilityCaption.Size = new System.Drawing.Size(90, 20);
			this.lblArbReliabilityCaption.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblArbReliabilityCaption.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblArbReliability
			// 
			this.lblArbReliability.AllowHotTrack = false;
			resources.ApplyResources(this.lblArbReliability, "lblArbReliability");
			this.lblArbReliability.Location = new System.Drawing.Point(90, 290);
			this.lblArbReliability.MaxSize = new System.Drawing.Size(0, 20);
			this.lblArbReliability.MinSize = new System.Drawing.Size(1, 20);
			this.lblArbReliability.Name = "lblArbReliability";
			this.lblArbReliability.Size = new System.Drawing.Size(150, 20);
			this.lblArbReliability.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblArbReliability.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblWarnings2
			// 
			this.lblWarnings2.AllowHotTrack = false;
			this.lblWarnings2.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lblWarnings2.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lblWarnings2.AppearanceItemCaption.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			resources.ApplyResources(this.lblWarnings2, "lblWarnings2");
			this.lblWarnings2.Location = new System.Drawing.Point(90, 350);
			this.lblWarnings2.MinSize = new System.Drawing.Size(20, 20);
			this.lblWarnings2.Name = "lblWarnings2";
			this.lblWarnings2.OptionsToolTip.IconToolTipIconType = DevExpress.Utils.ToolTipIconType.Error;
			this.lblWarnings2.OptionsToolTip.IconToolTipTitle = "Warnings";
			this.lblWarnings2.OptionsToolTip.ToolTipIconType = ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("resource.ToolTipIconType")));
			this.lblWarnings2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 4, 2);
			this.lblWarnings2.Size = new System.Drawing.Size(150, 39);
			this.lblWarnings2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblWarnings2.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblImportant
			// 
			this.lblImportant.AllowHotTrack = false;
			this.lblImportant.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lblImportant.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.lblImportant.AppearanceItemCaption.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			resources.ApplyResources(this.lblImportant, "lblImportant");
			this.lblImportant.Location = new System.Drawing.Point(0, 409);
			this.lblImportant.MinSize = new System.Drawing.Size(50, 21);
			this.lblImportant.Name = "lblImportant";
			this.lblImportant.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 6, 2);
			this.lblImportant.Size = new System.Drawing.Size(240, 118);
			this.lblImportant.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblImportant.TextSize = new System.Drawing.Size(288, 13);
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.btnClose;
			resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
			this.layoutControlItem1.Location = new System.Drawing.Point(53, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(53, 26);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextToControlDistance = 0;
			this.layoutControlItem1.TextVisible = false;
			// 
			// lblRulesCaption
			// 
			this.lblRulesCaption.AllowHotTrack = false;
			resources.ApplyResources(this.lblRulesCaption, "lblRulesCaption");
			this.lblRulesCaption.Location = new System.Drawing.Point(0, 310);
			this.lblRulesCaption.MaxSize = new System.Drawing.Size(90, 20);
			this.lblRulesCaption.MinSize = new System.Drawing.Size(90, 20);
			this.lblRulesCaption.Name = "lblRulesCaption";
			this.lblRulesCaption.Size = new System.Drawing.Size(90, 20);
			this.lblRulesCaption.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblRulesCaption.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblRules
			// 
			this.lblRules.AllowHotTrack = false;
			resources.ApplyResources(this.lblRules, "lblRules");
			this.lblRules.Location = new System.Drawing.Point(90, 310);
			this.lblRules.MaxSize = new System.Drawing.Size(0, 20);
			this.lblRules.MinSize = new System.Drawing.Size(1, 20);
			this.lblRules.Name = "lblRules";
			this.lblRules.Size = new System.Drawing.Size(150, 20);
			this.lblRules.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblRules.TextSize = new System.Drawing.Size(288, 13);
			// 
			// lblWarningsLink
			// 
			this.lblWarningsLink.Control = this.linkWarnings;
			resources.ApplyResources(this.lblWarningsLink, "lblWarningsLink");
			this.lblWarningsLink.Location = new System.Drawing.Point(0, 350);
			this.lblWarningsLink.MaxSize = new System.Drawing.Size(90, 0);
			this.lblWarningsLink.MinSize = new System.Drawing.Size(90, 20);
			this.lblWarningsLink.Name = "lblWarningsLink";
			this.lblWarningsLink.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.lblWarningsLink.Size = new System.Drawing.Size(90, 39);
			this.lblWarningsLink.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblWarningsLink.TextSize = new System.Drawing.Size(0, 0);
			this.lblWarningsLink.TextToControlDistance = 0;
			this.lblWarningsLink.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.label1;
			this.layoutControlItem3.ControlAlignment = System.Drawing.ContentAlignment.TopRight;
			resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
			this.layoutControlItem3.ImageAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.layoutControlItem3.Location = new System.Drawing.Point(106, 0);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Size = new System.Drawing.Size(134, 26);
			this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Default;
			this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem3.TextToControlDistance = 0;
			this.layoutControlItem3.TextVisible = false;
			// 
			// lblInfoCaption
			// 
			this.lblInfoCaption.AllowHotTrack = false;
			resources.ApplyResources(this.lblInfoCaption, "lblInfoCaption");
			this.lblInfoCaption.Location = new System.Drawing.Point(0, 389);
			this.lblInfoCaption.MaxSize = new System.Drawing.Size(90, 17);
			this.lblInfoCaption.MinSize = new System.Drawing.Size(90, 17);
			this.lblInfoCaption.Name = "lblInfoCaption";
			this.lblInfoCaption.Size = new System.Drawing.Size(90, 20);
			this.lblInfoCaption.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblInfoCaption.TextSize = new System.Drawing.Size(288, 13);
			this.lblInfoCaption.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// lblInfo
			// 
			this.lblInfo.AllowHotTrack = false;
			resources.ApplyResources(this.lblInfo, "lblInfo");
			this.lblInfo.Location = new System.Drawing.Point(90, 389);
			this.lblInfo.MinSize = new System.Drawing.Size(20, 20);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(150, 20);
			this.lblInfo.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblInfo.TextSize = new System.Drawing.Size(288, 13);
			this.lblInfo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// emptySpaceItem8
			// 
			this.emptySpaceItem8.AllowHotTrack = false;
			resources.ApplyResources(this.emptySpaceItem8, "emptySpaceItem8");
			this.emptySpaceItem8.Location = new System.Drawing.Point(0, 527);
			this.emptySpaceItem8.Name = "emptySpaceItem8";
			this.emptySpaceItem8.Size = new System.Drawing.Size(240, 112);
			this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.btnGoto;
			resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Size = new System.Drawing.Size(53, 26);
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextToControlDistance = 0;
			this.layoutControlItem2.TextVisible = false;
			// 
			// lblConfidenceCaption
			// 
			this.lblConfidenceCaption.AllowHotTrack = false;
			this.lblConfidenceCaption.AppearanceItemCaption.Options.UseTextOptions = true;
			this.lblConfidenceCaption.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			resources.ApplyResources(this.lblConfidenceCaption, "lblConfidenceCaption");
			this.lblConfidenceCaption.Location = new System.Drawing.Point(0, 330);
			this.lblConfidenceCaption.MaxSize = new System.Drawing.Size(90, 20);
			this.lblConfidenceCaption.MinSize = new System.Drawing.Size(90, 20);
			this.lblConfidenceCaption.Name = "lblConfidenceCaption";
			this.lblConfidenceCaption.Size = new System.Drawing.Size(90, 20);
			this.lblConfidenceCaption.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblConfidenceCaption.TextSize = new System.Drawing.Size(288, 13);
			this.lblConfidenceCaption.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// lblConfidence
			// 
			this.lblConfidence.AllowHotTrack = false;
			resources.ApplyResources(this.lblConfidence, "lblConfidence");
			this.lblConfidence.Location = new System.Drawing.Point(90, 330);
			this.lblConfidence.MaxSize = new System.Drawing.Size(0, 20);
			this.lblConfidence.MinSize = new System.Drawing.Size(1, 20);
			this.lblConfidence.Name = "lblConfidence";
			this.lblConfidence.Size = new System.Drawing.Size(150, 20);
			this.lblConfidence.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblConfidence.TextSize = new System.Drawing.Size(288, 13);
			this.lblConfidence.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// toolTipController
			// 
			this.toolTipController.DefaultController.AllowHtmlText = true;
			this.toolTipController.DefaultController.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("toolTipController.DefaultController.Appearance.ForeColor")));
			this.toolTipController.DefaultController.Appearance.Options.UseForeColor = true;
			this.toolTipController.DefaultController.AutoPopDelay = 20000;
			this.toolTipController.DefaultController.InitialDelay = 200;
			this.toolTipController.DefaultController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
			// 
			// calculatorControl
			// 
			this.toolTipController.SetAllowHtmlText(this.calculatorControl, ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("calculatorControl.AllowHtmlText"))));
			resources.ApplyResources(this.calculatorControl, "calculatorControl");
			this.calculatorControl.Name = "calculatorControl";
			// 
			// ArbInfo
			// 
			this.toolTipController.SetAllowHtmlText(this, ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("$this.AllowHtmlText"))));
			this.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("ArbInfo.Appearance.BackColor")));
			this.Appearance.Options.UseBackColor = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.layoutControl1);
			this.Controls.Add(this.calculatorControl);
			this.Name = "ArbInfo";
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.linkWarnings.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblArbCaption)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblArb)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblAgeCaption)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblAge)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblLastBetCaption)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblLastBet)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblBookie1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblParticipant1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblBookie1Spacer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOddsType1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblBookie2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblParticipant2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOdds1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOutcome1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOdds2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblBookie2Spacer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOddsType2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOutcome2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblBookie3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblParticipant3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOdds3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblBookie3Spacer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOddsType3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOutcome3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleSeparator2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblEventCaption)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblEvent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblSportCaption)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblSport)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOddsTypeCaption)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblOddsType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblArbReliabilityCaption)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblArbReliability)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblWarnings2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblImportant)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblRulesCaption)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblRules)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblWarningsLink)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblInfoCaption)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblInfo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblConfidenceCaption)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblConfidence)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.SimpleLabelItem lblArbCaption;
		private DevExpress.XtraLayout.SimpleLabelItem lblArb;
		private DevExpress.XtraLayout.SimpleLabelItem lblAgeCaption;
		private DevExpress.XtraLayout.SimpleLabelItem lblAge;
		private DevExpress.XtraLayout.SimpleLabelItem lblLastBetCaption;
		private DevExpress.XtraLayout.SimpleLabelItem lblLastBet;
		private DevExpress.XtraLayout.SimpleLabelItem lblBookie1;
		private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
		private DevExpress.XtraLayout.SimpleLabelItem lblParticipant1;
		private DevExpress.XtraLayout.SimpleLabelItem lblBookie1Spacer;
		private DevExpress.XtraLayout.SimpleLabelItem lblOddsType1;
		private DevExpress.XtraLayout.SimpleLabelItem lblBookie2;
		private DevExpress.XtraLayout.SimpleLabelItem lblParticipant2;
		private DevExpress.XtraLayout.SimpleLabelItem lblOdds1;
		private DevExpress.XtraLayout.SimpleLabelItem lblOutcome1;
		private DevExpress.XtraLayout.SimpleLabelItem lblOdds2;
		private DevExpress.XtraLayout.SimpleLabelItem lblBookie2Spacer;
		private DevExpress.XtraLayout.SimpleLabelItem lblOddsType2;
		private DevExpress.XtraLayout.SimpleLabelItem lblOutcome2;
		private DevExpress.XtraLayout.SimpleLabelItem lblBookie3;
		private DevExpress.XtraLayout.SimpleLabelItem lblParticipant3;
		private DevExpress.XtraLayout.SimpleLabelItem lblOdds3;
		private DevExpress.XtraLayout.SimpleLabelItem lblBookie3Spacer;
		private DevExpress.XtraLayout.SimpleLabelItem lblOddsType3;
		private DevExpress.XtraLayout.SimpleLabelItem lblOutcome3;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
		private DevExpress.XtraLayout.SimpleSeparator simpleSeparator2;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
		private DevExpress.XtraLayout.SimpleLabelItem lblEventCaption;
		private DevExpress.XtraLayout.SimpleLabelItem lblEvent;
		private DevExpress.XtraLayout.SimpleLabelItem lblSportCaption;
		private DevExpress.XtraLayout.SimpleLabelItem lblSport;
		private DevExpress.XtraLayout.SimpleLabelItem lblOddsTypeCaption;
		private DevExpress.XtraLayout.SimpleLabelItem lblOddsType;
		private DevExpress.XtraLayout.SimpleLabelItem lblArbReliabilityCaption;
		private DevExpress.XtraLayout.SimpleLabelItem lblArbReliability;
		private DevExpress.XtraLayout.SimpleLabelItem lblWarnings2;
		private DevExpress.XtraLayout.SimpleLabelItem lblImportant;
		private DevExpress.XtraEditors.SimpleButton btnClose;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
		private DevExpress.XtraLayout.SimpleLabelItem lblRulesCaption;
		private DevExpress.XtraLayout.SimpleLabelItem lblRules;
		private CalculatorControl calculatorControl;
		private DevExpress.XtraEditors.HyperLinkEdit linkWarnings;
		private DevExpress.XtraLayout.LayoutControlItem lblWarningsLink;
		private HelpButton label1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.SimpleLabelItem lblInfoCaption;
		private DevExpress.XtraLayout.SimpleLabelItem lblInfo;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
		private DevExpress.XtraEditors.SimpleButton btnGoto;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.Utils.DefaultToolTipController toolTipController;
		private DevExpress.XtraLayout.SimpleLabelItem lblConfidenceCaption;
		private DevExpress.XtraLayout.SimpleLabelItem lblConfidence;
	}
}
