namespace ValnoLor.Client.Forms.Options
{
    partial class OptionsAlerts
    {
        /// <summary>
        ///   Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsAlerts));
            this.dxValidationProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.panelHeading = new System.Windows.Forms.Panel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.panelBaloon = new System.Windows.Forms.Panel();
            this.chkBalloon = new DevExpress.XtraEditors.CheckEdit();
            this.btnTestBalloon = new DevExpress.XtraEditors.SimpleButton();
            this.txtBalloonLevel = new ValnoLor.Client.Controls.RBTextEdit();
            this.label4 = new DevExpress.XtraEditors.LabelControl();
            this.numBalloonSeconds = new DevExpress.XtraEditors.SpinEdit();
            this.alertBalloonLevelSlider = new DevExpress.XtraEditors.TrackBarControl();
            this.lbl1 = new DevExpress.XtraEditors.LabelControl();
            this.panelSound1 = new System.Windows.Forms.Panel();
            this.chkSound1 = new DevExpress.XtraEditors.CheckEdit();
            this.btnTestSound1 = new DevExpress.XtraEditors.SimpleButton();
            this.alertSoundChoice1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txtSoundLevel1 = new ValnoLor.Client.Controls.RBTextEdit();
            this.alertSoundLevelSlider1 = new DevExpress.XtraEditors.TrackBarControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.panelSound2 = new System.Windows.Forms.Panel();
            this.chkSound2 = new DevExpress.XtraEditors.CheckEdit();
            this.btnTestSound2 = new DevExpress.XtraEditors.SimpleButton();
            this.alertSoundChoice2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txtSoundLevel2 = new ValnoLor.Client.Controls.RBTextEdit();
            this.alertSoundLevelSlider2 = new DevExpress.XtraEditors.TrackBarControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.panelSoundMiddles = new System.Windows.Forms.Panel();
            this.chkSound3 = new DevExpress.XtraEditors.CheckEdit();
            this.btnTestSound3 = new DevExpress.XtraEditors.SimpleButton();
            this.alertSoundChoice3 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblSound3Percent = new DevExpress.XtraEditors.LabelControl();
            this.txtSoundLevel3 = new ValnoLor.Client.Controls.RBTextEdit();
            this.alertSoundLevelSlider3 = new DevExpress.XtraEditors.TrackBarControl();
            this.panelFlashWindow = new System.Windows.Forms.Panel();
            this.chkFlash = new DevExpress.XtraEditors.CheckEdit();
            this.txtFlashLevel = new ValnoLor.Client.Controls.RBTextEdit();
            this.alertFlashLevelSlider = new DevExpress.XtraEditors.TrackBarControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.panelBringToFron = new System.Windows.Forms.Panel();
            this.chkFocus = new DevExpress.XtraEditors.CheckEdit();
            this.txtFocusLevel = new ValnoLor.Client.Controls.RBTextEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.alertFocusLevelSlider = new DevExpress.XtraEditors.TrackBarControl();
            this.panelOther = new System.Windows.Forms.Panel();
            this.helpButton1 = new ValnoLor.Client.Controls.HelpButton();
            this.chkHideAlertWhenBetting = new DevExpress.XtraEditors.CheckEdit();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.panelHeading.SuspendLayout();
            this.panelBaloon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkBalloon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBalloonLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBalloonSeconds.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertBalloonLevelSlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertBalloonLevelSlider.Properties)).BeginInit();
            this.panelSound1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSound1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundChoice1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSoundLevel1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider1.Properties)).BeginInit();
            this.panelSound2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSound2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundChoice2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSoundLevel2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider2.Properties)).BeginInit();
            this.panelSoundMiddles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSound3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundChoice3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSoundLevel3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider3.Properties)).BeginInit();
            this.panelFlashWindow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkFlash.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFlashLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertFlashLevelSlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertFlashLevelSlider.Properties)).BeginInit();
            this.panelBringToFron.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkFocus.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFocusLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertFocusLevelSlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertFocusLevelSlider.Properties)).BeginInit();
            this.panelOther.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideAlertWhenBetting.Properties)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dxValidationProvider1
            // 
            this.dxValidationProvider1.ValidationMode = DevExpress.XtraEditors.DXErrorProvider.ValidationMode.Auto;
            // 
            // groupControl1
            // 
            this.groupControl1.AppearanceCaption.Font = ((System.Drawing.Font)(resources.GetObject("groupControl1.AppearanceCaption.Font")));
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.flowLayoutPanel2);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.TabStop = true;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.panelHeading);
            this.flowLayoutPanel2.Controls.Add(this.panelBaloon);
            this.flowLayoutPanel2.Controls.Add(this.panelSound1);
            this.flowLayoutPanel2.Controls.Add(this.panelSound2);
            this.flowLayoutPanel2.Controls.Add(this.panelSoundMiddles);
            this.flowLayoutPanel2.Controls.Add(this.panelFlashWindow);
            this.flowLayoutPanel2.Controls.Add(this.panelBringToFron);
            this.flowLayoutPanel2.Controls.Add(this.panelOther);
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // panelHeading
            // 
            this.panelHeading.Controls.Add(this.labelControl1);
            this.panelHeading.Controls.Add(this.labelControl3);
            resources.ApplyResources(this.panelHeading, "panelHeading");
            this.panelHeading.Name = "panelHeading";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl1.Appearance.Font")));
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControl3.Appearance.Font")));
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // panelBaloon
            // 
            this.panelBaloon.Controls.Add(this.chkBalloon);
            this.panelBaloon.Controls.Add(this.btnTestBalloon);
            this.panelBaloon.Controls.Add(this.txtBalloonLevel);
            this.panelBaloon.Controls.Add(this.label4);
            this.panelBaloon.Controls.Add(this.numBalloonSeconds);
            this.panelBaloon.Controls.Add(this.alertBalloonLevelSlider);
            this.panelBaloon.Controls.Add(this.lbl1);
            resources.ApplyResources(this.panelBaloon, "panelBaloon");
            this.panelBaloon.Name = "panelBaloon";
            // 
            // chkBalloon
            // 
            resources.ApplyResources(this.chkBalloon, "chkBalloon");
            this.chkBalloon.Name = "chkBalloon";
            this.chkBalloon.Properties.Caption = resources.GetString("chkBalloon.Properties.Caption");
            // 
            // btnTestBalloon
            // 
            resources.ApplyResources(this.btnTestBalloon, "btnTestBalloon");
            this.btnTestBalloon.Name = "btnTestBalloon";
            this.btnTestBalloon.Click += new System.EventHandler(this.btnTestBalloon_Click);
            // 
            // txtBalloonLevel
            // 
            resources.ApplyResources(this.txtBalloonLevel, "txtBalloonLevel");
            this.txtBalloonLevel.Name = "txtBalloonLevel";
            this.txtBalloonLevel.Properties.Appearance.Options.UseTextOptions = true;
            this.txtBalloonLevel.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtBalloonLevel.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtBalloonLevel.Properties.DisplayFormat.FormatString = "0#.0";
            this.txtBalloonLevel.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtBalloonLevel.Properties.EditFormat.FormatString = "0#.0";
            this.txtBalloonLevel.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtBalloonLevel.Properties.Mask.EditMask = resources.GetString("txtBalloonLevel.Properties.Mask.EditMask");
            this.txtBalloonLevel.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtBalloonLevel.Properties.Mask.MaskType")));
            this.txtBalloonLevel.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtBalloonLevel.Properties.Mask.ShowPlaceHolders")));
            this.txtBalloonLevel.Properties.MaxLength = 4;
            this.txtBalloonLevel.TextChanged += new System.EventHandler(this.txt_TextChanged);
            this.txtBalloonLevel.Enter += new System.EventHandler(this.txt_Enter);
            this.txtBalloonLevel.Leave += new System.EventHandler(this.txtBalloonLevel_Leave);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // numBalloonSeconds
            // 
            resources.ApplyResources(this.numBalloonSeconds, "numBalloonSeconds");
            this.numBalloonSeconds.Name = "numBalloonSeconds";
            this.numBalloonSeconds.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.numBalloonSeconds.Properties.EditFormat.FormatString = "#";
            this.numBalloonSeconds.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.numBalloonSeconds.Properties.IsFloatValue = false;
            this.numBalloonSeconds.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("numBalloonSeconds.Properties.Mask.ShowPlaceHolders")));
            this.numBalloonSeconds.Properties.MaxLength = 2;
            this.numBalloonSeconds.Properties.MaxValue = new decimal(new int[] {
            14,
            0,
            0,
            0});
            this.numBalloonSeconds.Properties.MinValue = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numBalloonSeconds.Properties.ValidateOnEnterKey = true;
            // 
            // alertBalloonLevelSlider
            // 
            resources.ApplyResources(this.alertBalloonLevelSlider, "alertBalloonLevelSlider");
            this.alertBalloonLevelSlider.Name = "alertBalloonLevelSlider";
            this.alertBalloonLevelSlider.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("alertBalloonLevelSlider.Properties.Appearance.BackColor")));
            this.alertBalloonLevelSlider.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("alertBalloonLevelSlider.Properties.Appearance.BorderColor")));
            this.alertBalloonLevelSlider.Properties.Appearance.Options.UseBackColor = true;
            this.alertBalloonLevelSlider.Properties.Appearance.Options.UseBorderColor = true;
            this.alertBalloonLevelSlider.Properties.AutoSize = false;
            this.alertBalloonLevelSlider.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.alertBalloonLevelSlider.Properties.Maximum = 100;
            this.alertBalloonLevelSlider.Properties.TickFrequency = 10;
            this.alertBalloonLevelSlider.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.alertBalloonLevelSlider.Properties.ValueChanged += new System.EventHandler(this.alertBalloonLevelSlider_Properties_ValueChanged);
            this.alertBalloonLevelSlider.TabStop = false;
            // 
            // lbl1
            // 
            this.lbl1.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("lbl1.Appearance.BackColor")));
            this.lbl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.lbl1, "lbl1");
            this.lbl1.Name = "lbl1";
            // 
            // panelSound1
            // 
            this.panelSound1.Controls.Add(this.chkSound1);
            this.panelSound1.Controls.Add(this.btnTestSound1);
            this.panelSound1.Controls.Add(this.alertSoundChoice1);
            this.panelSound1.Controls.Add(this.txtSoundLevel1);
            this.panelSound1.Controls.Add(this.alertSoundLevelSlider1);
            this.panelSound1.Controls.Add(this.labelControl2);
            resources.ApplyResources(this.panelSound1, "panelSound1");
            this.panelSound1.Name = "panelSound1";
            // 
            // chkSound1
            // 
            resources.ApplyResources(this.chkSound1, "chkSound1");
            this.chkSound1.Name = "chkSound1";
            this.chkSound1.Properties.Caption = resources.GetString("chkSound1.Properties.Caption");
            // 
            // btnTestSound1
            // 
            resources.ApplyResources(this.btnTestSound1, "btnTestSound1");
            this.btnTestSound1.Name = "btnTestSound1";
            this.btnTestSound1.Click += new System.EventHandler(this.btnTestSound_Click);
            // 
            // alertSoundChoice1
            // 
            resources.ApplyResources(this.alertSoundChoice1, "alertSoundChoice1");
            this.alertSoundChoice1.Name = "alertSoundChoice1";
            this.alertSoundChoice1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("alertSoundChoice1.Properties.Buttons"))))});
            this.alertSoundChoice1.Properties.Items.AddRange(new object[] {
            resources.GetString("alertSoundChoice1.Properties.Items")});
            this.alertSoundChoice1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // txtSoundLevel1
            // 
            resources.ApplyResources(this.txtSoundLevel1, "txtSoundLevel1");
            this.txtSoundLevel1.Name = "txtSoundLevel1";
            this.txtSoundLevel1.Properties.Appearance.Options.UseTextOptions = true;
            this.txtSoundLevel1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtSoundLevel1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtSoundLevel1.Properties.DisplayFormat.FormatString = "0#.0";
            this.txtSoundLevel1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtSoundLevel1.Properties.EditFormat.FormatString = "0#.0";
            this.txtSoundLevel1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtSoundLevel1.Properties.Mask.EditMask = resources.GetString("txtSoundLevel1.Properties.Mask.EditMask");
            this.txtSoundLevel1.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtSoundLevel1.Properties.Mask.MaskType")));
            this.txtSoundLevel1.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtSoundLevel1.Properties.Mask.ShowPlaceHolders")));
            this.txtSoundLevel1.Properties.MaxLength = 4;
            this.txtSoundLevel1.TextChanged += new System.EventHandler(this.txt_TextChanged);
            this.txtSoundLevel1.Enter += new System.EventHandler(this.txt_Enter);
            this.txtSoundLevel1.Leave += new System.EventHandler(this.txtSoundLevel_Leave);
            // 
            // alertSoundLevelSlider1
            // 
            resources.ApplyResources(this.alertSoundLevelSlider1, "alertSoundLevelSlider1");
            this.alertSoundLevelSlider1.Name = "alertSoundLevelSlider1";
            this.alertSoundLevelSlider1.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("alertSoundLevelSlider1.Properties.Appearance.BackColor")));
            this.alertSoundLevelSlider1.Properties.Appearance.Options.UseBackColor = true;
            this.alertSoundLevelSlider1.Properties.AutoSize = false;
            this.alertSoundLevelSlider1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.alertSoundLevelSlider1.Properties.Maximum = 100;
            this.alertSoundLevelSlider1.Properties.TickFrequency = 10;
            this.alertSoundLevelSlider1.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.alertSoundLevelSlider1.Properties.ValueChanged += new System.EventHandler(this.alertSoundSlider_Properties_ValueChanged);
            this.alertSoundLevelSlider1.TabStop = false;
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("labelControl2.Appearance.BackColor")));
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // panelSound2
            // 
            this.panelSound2.Controls.Add(this.chkSound2);
            this.panelSound2.Controls.Add(this.btnTestSound2);
            this.panelSound2.Controls.Add(this.alertSoundChoice2);
            this.panelSound2.Controls.Add(this.txtSoundLevel2);
            this.panelSound2.Controls.Add(this.alertSoundLevelSlider2);
            this.panelSound2.Controls.Add(this.labelControl4);
            resources.ApplyResources(this.panelSound2, "panelSound2");
            this.panelSound2.Name = "panelSound2";
            // 
            // chkSound2
            // 
            resources.ApplyResources(this.chkSound2, "chkSound2");
            this.chkSound2.Name = "chkSound2";
            this.chkSound2.Properties.Caption = resources.GetString("chkSound2.Properties.Caption");
            // 
            // btnTestSound2
            // 
            resources.ApplyResources(this.btnTestSound2, "btnTestSound2");
            this.btnTestSound2.Name = "btnTestSound2";
            this.btnTestSound2.Click += new System.EventHandler(this.btnTestSound_Click);
            // 
            // alertSoundChoice2
            // 
            resources.ApplyResources(this.alertSoundChoice2, "alertSoundChoice2");
            this.alertSoundChoice2.Name = "alertSoundChoice2";
            this.alertSoundChoice2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("alertSoundChoice2.Properties.Buttons"))))});
            this.alertSoundChoice2.Properties.Items.AddRange(new object[] {
            resources.GetString("alertSoundChoice2.Properties.Items")});
            this.alertSoundChoice2.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // txtSoundLevel2
            // 
            resources.ApplyResources(this.txtSoundLevel2, "txtSoundLevel2");
            this.txtSoundLevel2.Name = "txtSoundLevel2";
            this.txtSoundLevel2.Properties.Appearance.Options.UseTextOptions = true;
            this.txtSoundLevel2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtSoundLevel2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtSoundLevel2.Properties.DisplayFormat.FormatString = "0#.0";
            this.txtSoundLevel2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtSoundLevel2.Properties.EditFormat.FormatString = "0#.0";
            this.txtSoundLevel2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtSoundLevel2.Properties.Mask.EditMask = resources.GetString("txtSoundLevel2.Properties.Mask.EditMask");
            this.txtSoundLevel2.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtSoundLevel2.Properties.Mask.MaskType")));
            this.txtSoundLevel2.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtSoundLevel2.Properties.Mask.ShowPlaceHolders")));
            this.txtSoundLevel2.Properties.MaxLength = 4;
            this.txtSoundLevel2.TextChanged += new System.EventHandler(this.txt_TextChanged);
            this.txtSoundLevel2.Enter += new System.EventHandler(this.txt_Enter);
            this.txtSoundLevel2.Leave += new System.EventHandler(this.txtSoundLevel_Leave);
            // 
            // alertSoundLevelSlider2
            // 
            resources.ApplyResources(this.alertSoundLevelSlider2, "alertSoundLevelSlider2");
            this.alertSoundLevelSlider2.Name = "alertSoundLevelSlider2";
            this.alertSoundLevelSlider2.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("alertSoundLevelSlider2.Properties.Appearance.BackColor")));
            this.alertSoundLevelSlider2.Properties.Appearance.Options.UseBackColor = true;
            this.alertSoundLevelSlider2.Properties.AutoSize = false;
            this.alertSoundLevelSlider2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.alertSoundLevelSlider2.Properties.Maximum = 100;
            this.alertSoundLevelSlider2.Properties.TickFrequency = 5;
            this.alertSoundLevelSlider2.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.alertSoundLevelSlider2.Properties.ValueChanged += new System.EventHandler(this.alertSoundSlider_Properties_ValueChanged);
            this.alertSoundLevelSlider2.TabStop = false;
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("labelControl4.Appearance.BackColor")));
            this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // panelSoundMiddles
            // 
            this.panelSoundMiddles.Controls.Add(this.chkSound3);
            this.panelSoundMiddles.Controls.Add(this.btnTestSound3);
            this.panelSoundMiddles.Controls.Add(this.alertSoundChoice3);
            this.panelSoundMiddles.Controls.Add(this.lblSound3Percent);
            this.panelSoundMiddles.Controls.Add(this.txtSoundLevel3);
            this.panelSoundMiddles.Controls.Add(this.alertSoundLevelSlider3);
            resources.ApplyResources(this.panelSoundMiddles, "panelSoundMiddles");
            this.panelSoundMiddles.Name = "panelSoundMiddles";
            // 
            // chkSound3
            // 
            resources.ApplyResources(this.chkSound3, "chkSound3");
            this.chkSound3.Name = "chkSound3";
            this.chkSound3.Properties.Caption = resources.GetString("chkSound3.Properties.Caption");
            // 
            // btnTestSound3
            // 
            resources.ApplyResources(this.btnTestSound3, "btnTestSound3");
            this.btnTestSound3.Name = "btnTestSound3";
            this.btnTestSound3.Click += new System.EventHandler(this.btnTestSound_Click);
            // 
            // alertSoundChoice3
            // 
            resources.ApplyResources(this.alertSoundChoice3, "alertSoundChoice3");
            this.alertSoundChoice3.Name = "alertSoundChoice3";
            this.alertSoundChoice3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("alertSoundChoice3.Properties.Buttons"))))});
            this.alertSoundChoice3.Properties.Items.AddRange(new object[] {
            resources.GetString("alertSoundChoice3.Properties.Items")});
            this.alertSoundChoice3.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblSound3Percent
            // 
            this.lblSound3Percent.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("lblSound3Percent.Appearance.BackColor")));
            this.lblSound3Percent.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.lblSound3Percent, "lblSound3Percent");
            this.lblSound3Percent.Name = "lblSound3Percent";
            // 
            // txtSoundLevel3
            // 
            resources.ApplyResources(this.txtSoundLevel3, "txtSoundLevel3");
            this.txtSoundLevel3.Name = "txtSoundLevel3";
            this.txtSoundLevel3.Properties.Appearance.Options.UseTextOptions = true;
            this.txtSoundLevel3.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtSoundLevel3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtSoundLevel3.Properties.DisplayFormat.FormatString = "0#.0";
            this.txtSoundLevel3.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtSoundLevel3.Properties.EditFormat.FormatString = "0#.0";
            this.txtSoundLevel3.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtSoundLevel3.Properties.Mask.EditMask = resources.GetString("txtSoundLevel3.Properties.Mask.EditMask");
            this.txtSoundLevel3.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtSoundLevel3.Properties.Mask.MaskType")));
            this.txtSoundLevel3.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtSoundLevel3.Properties.Mask.ShowPlaceHolders")));
            this.txtSoundLevel3.Properties.MaxLength = 4;
            this.txtSoundLevel3.TextChanged += new System.EventHandler(this.txt_TextChanged);
            this.txtSoundLevel3.Enter += new System.EventHandler(this.txt_Enter);
            this.txtSoundLevel3.Leave += new System.EventHandler(this.txtSoundLevel_Leave);
            // 
            // alertSoundLevelSlider3
            // 
            resources.ApplyResources(this.alertSoundLevelSlider3, "alertSoundLevelSlider3");
            this.alertSoundLevelSlider3.Name = "alertSoundLevelSlider3";
            this.alertSoundLevelSlider3.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("alertSoundLevelSlider3.Properties.Appearance.BackColor")));
            this.alertSoundLevelSlider3.Properties.Appearance.BorderColor = ((System.Drawing.Color)(resources.GetObject("alertSoundLevelSlider3.Properties.Appearance.BorderColor")));
            this.alertSoundLevelSlider3.Properties.Appearance.Options.UseBackColor = true;
            this.alertSoundLevelSlider3.Properties.Appearance.Options.UseBorderColor = true;
            this.alertSoundLevelSlider3.Properties.AutoSize = false;
            this.alertSoundLevelSlider3.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.alertSoundLevelSlider3.Properties.Maximum = 100;
            this.alertSoundLevelSlider3.Properties.Minimum = -50;
            this.alertSoundLevelSlider3.Properties.TickFrequency = 5;
            this.alertSoundLevelSlider3.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.alertSoundLevelSlider3.Properties.ValueChanged += new System.EventHandler(this.alertSoundSlider_Properties_ValueChanged);
            this.alertSoundLevelSlider3.TabStop = false;
            this.alertSoundLevelSlider3.Value = 1;
            // 
            // panelFlashWindow
            // 
            this.panelFlashWindow.Controls.Add(this.chkFlash);
            this.panelFlashWindow.Controls.Add(this.txtFlashLevel);
            this.panelFlashWindow.Controls.Add(this.alertFlashLevelSlider);
            this.panelFlashWindow.Controls.Add(this.labelControl6);
            resources.ApplyResources(this.panelFlashWindow, "panelFlashWindow");
            this.panelFlashWindow.Name = "panelFlashWindow";
            // 
            // chkFlash
            // 
            resources.ApplyResources(this.chkFlash, "chkFlash");
            this.chkFlash.Name = "chkFlash";
            this.chkFlash.Properties.Caption = resources.GetString("chkFlash.Properties.Caption");
            // 
            // txtFlashLevel
            // 
            resources.ApplyResources(this.txtFlashLevel, "txtFlashLevel");
            this.txtFlashLevel.Name = "txtFlashLevel";
            this.txtFlashLevel.Properties.Appearance.Options.UseTextOptions = true;
            this.txtFlashLevel.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtFlashLevel.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtFlashLevel.Properties.DisplayFormat.FormatString = "0#.0";
            this.txtFlashLevel.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtFlashLevel.Properties.EditFormat.FormatString = "0#.0";
            this.txtFlashLevel.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtFlashLevel.Properties.Mask.EditMask = resources.GetString("txtFlashLevel.Properties.Mask.EditMask");
            this.txtFlashLevel.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtFlashLevel.Properties.Mask.MaskType")));
            this.txtFlashLevel.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtFlashLevel.Properties.Mask.ShowPlaceHolders")));
            this.txtFlashLevel.Properties.MaxLength = 4;
            this.txtFlashLevel.TextChanged += new System.EventHandler(this.txt_TextChanged);
            this.txtFlashLevel.Enter += new System.EventHandler(this.txt_Enter);
            this.txtFlashLevel.Leave += new System.EventHandler(this.txtFlashLevel_Leave);
            // 
            // alertFlashLevelSlider
            // 
            resources.ApplyResources(this.alertFlashLevelSlider, "alertFlashLevelSlider");
            this.alertFlashLevelSlider.Name = "alertFlashLevelSlider";
            this.alertFlashLevelSlider.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("alertFlashLevelSlider.Properties.Appearance.BackColor")));
            this.alertFlashLevelSlider.Properties.Appearance.Options.UseBackColor = true;
            this.alertFlashLevelSlider.Properties.AutoSize = false;
            this.alertFlashLevelSlider.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.alertFlashLevelSlider.Properties.Maximum = 100;
            this.alertFlashLevelSlider.Properties.TickFrequency = 10;
            this.alertFlashLevelSlider.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.alertFlashLevelSlider.Properties.ValueChanged += new System.EventHandler(this.alertFlashLevelSlider_Properties_ValueChanged);
            this.alertFlashLevelSlider.TabStop = false;
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("labelControl6.Appearance.BackColor")));
            this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // panelBringToFron
            // 
            this.panelBringToFron.Controls.Add(this.chkFocus);
            this.panelBringToFron.Controls.Add(this.txtFocusLevel);
            this.panelBringToFron.Controls.Add(this.labelControl7);
            this.panelBringToFron.Controls.Add(this.alertFocusLevelSlider);
            resources.ApplyResources(this.panelBringToFron, "panelBringToFron");
            this.panelBringToFron.Name = "panelBringToFron";
            // 
            // chkFocus
            // 
            resources.ApplyResources(this.chkFocus, "chkFocus");
            this.chkFocus.Name = "chkFocus";
            this.chkFocus.Properties.Caption = resources.GetString("chkFocus.Properties.Caption");
            // 
            // txtFocusLevel
            // 
            resources.ApplyResources(this.txtFocusLevel, "txtFocusLevel");
            this.txtFocusLevel.Name = "txtFocusLevel";
            this.txtFocusLevel.Properties.Appearance.Options.UseTextOptions = true;
            this.txtFocusLevel.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtFocusLevel.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtFocusLevel.Properties.DisplayFormat.FormatString = "0#.0";
            this.txtFocusLevel.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtFocusLevel.Properties.EditFormat.FormatString = "0#.0";
            this.txtFocusLevel.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtFocusLevel.Properties.Mask.EditMask = resources.GetString("txtFocusLevel.Properties.Mask.EditMask");
            this.txtFocusLevel.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtFocusLevel.Properties.Mask.MaskType")));
            this.txtFocusLevel.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtFocusLevel.Properties.Mask.ShowPlaceHolders")));
            this.txtFocusLevel.Properties.MaxLength = 4;
            this.txtFocusLevel.TextChanged += new System.EventHandler(this.txt_TextChanged);
            this.txtFocusLevel.Enter += new System.EventHandler(this.txt_Enter);
            this.txtFocusLevel.Leave += new System.EventHandler(this.txtFocusLevel_Leave);
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("labelControl7.Appearance.BackColor")));
            this.labelControl7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Name = "labelControl7";
            // 
            // alertFocusLevelSlider
            // 
            resources.ApplyResources(this.alertFocusLevelSlider, "alertFocusLevelSlider");
            this.alertFocusLevelSlider.Name = "alertFocusLevelSlider";
            this.alertFocusLevelSlider.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("alertFocusLevelSlider.Properties.Appearance.BackColor")));
            this.alertFocusLevelSlider.Properties.Appearance.Options.UseBackColor = true;
            this.alertFocusLevelSlider.Properties.AutoSize = false;
            this.alertFocusLevelSlider.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.alertFocusLevelSlider.Properties.Maximum = 100;
            this.alertFocusLevelSlider.Properties.TickFrequency = 10;
            this.alertFocusLevelSlider.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.alertFocusLevelSlider.Properties.ValueChanged += new System.EventHandler(this.alertFocusLevelSlider_Properties_ValueChanged);
            this.alertFocusLevelSlider.TabStop = false;
            // 
            // panelOther
            // 
            this.panelOther.Controls.Add(this.helpButton1);
            this.panelOther.Controls.Add(this.chkHideAlertWhenBetting);
            resources.ApplyResources(this.panelOther, "panelOther");
            this.panelOther.Name = "panelOther";
            // 
            // helpButton1
            // 
            resources.ApplyResources(this.helpButton1, "helpButton1");
            this.helpButton1.BackColor = System.Drawing.Color.Transparent;
            this.helpButton1.Cursor = System.Windows.Forms.Cursors.Help;
            this.helpButton1.HoverEffect = false;
            this.helpButton1.Name = "helpButton1";
            // 
            // chkHideAlertWhenBetting
            // 
            resources.ApplyResources(this.chkHideAlertWhenBetting, "chkHideAlertWhenBetting");
            this.chkHideAlertWhenBetting.Name = "chkHideAlertWhenBetting";
            this.chkHideAlertWhenBetting.Properties.Caption = resources.GetString("chkHideAlertWhenBetting.Properties.Caption");
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.groupControl1);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Layout += new System.Windows.Forms.LayoutEventHandler(this.flowLayoutPanel1_Layout);
            // 
            // OptionsAlerts
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "OptionsAlerts";
            this.Load += new System.EventHandler(this.AlertFormLoad);
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.panelHeading.ResumeLayout(false);
            this.panelHeading.PerformLayout();
            this.panelBaloon.ResumeLayout(false);
            this.panelBaloon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkBalloon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBalloonLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBalloonSeconds.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertBalloonLevelSlider.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertBalloonLevelSlider)).EndInit();
            this.panelSound1.ResumeLayout(false);
            this.panelSound1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSound1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundChoice1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSoundLevel1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider1)).EndInit();
            this.panelSound2.ResumeLayout(false);
            this.panelSound2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSound2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundChoice2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSoundLevel2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider2)).EndInit();
            this.panelSoundMiddles.ResumeLayout(false);
            this.panelSoundMiddles.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSound3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundChoice3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSoundLevel3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertSoundLevelSlider3)).EndInit();
            this.panelFlashWindow.ResumeLayout(false);
            this.panelFlashWindow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkFlash.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFlashLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertFlashLevelSlider.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertFlashLevelSlider)).EndInit();
            this.panelBringToFron.ResumeLayout(false);
            this.panelBringToFron.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkFocus.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFocusLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertFocusLevelSlider.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertFocusLevelSlider)).EndInit();
            this.panelOther.ResumeLayout(false);
            this.panelOther.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideAlertWhenBetting.Properties)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnTestSound1;
        private DevExpress.XtraEditors.SimpleButton btnTestBalloon;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TrackBarControl alertBalloonLevelSlider;
        private DevExpress.XtraEditors.TrackBarControl alertSoundLevelSlider1;
        private DevExpress.XtraEditors.TrackBarControl alertFocusLevelSlider;
        private DevExpress.XtraEditors.ComboBoxEdit alertSoundChoice1;
        private ValnoLor.Client.Controls.RBTextEdit txtBalloonLevel;
        private ValnoLor.Client.Controls.RBTextEdit txtSoundLevel1;
        private ValnoLor.Client.Controls.RBTextEdit txtFlashLevel;
        private ValnoLor.Client.Controls.RBTextEdit txtFocusLevel;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxValidationProvider1;
        private DevExpress.XtraEditors.CheckEdit chkBalloon;
        private DevExpress.XtraEditors.CheckEdit chkFocus;
        private DevExpress.XtraEditors.CheckEdit chkFlash;
        private DevExpress.XtraEditors.CheckEdit chkSound1;
        private DevExpress.XtraEditors.SpinEdit numBalloonSeconds;
        private DevExpress.XtraEditors.LabelControl label4;
        private DevExpress.XtraEditors.CheckEdit chkSound2;
        private ValnoLor.Client.Controls.RBTextEdit txtSoundLevel2;
        private DevExpress.XtraEditors.TrackBarControl alertSoundLevelSlider2;
        private DevExpress.XtraEditors.ComboBoxEdit alertSoundChoice2;
        private DevExpress.XtraEditors.SimpleButton btnTestSound2;
        private DevExpress.XtraEditors.CheckEdit chkHideAlertWhenBetting;
        private DevExpress.XtraEditors.ComboBoxEdit alertSoundChoice3;
        private DevExpress.XtraEditors.SimpleButton btnTestSound3;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit chkSound3;
        private DevExpress.XtraEditors.TrackBarControl alertFlashLevelSlider;
        private DevExpress.XtraEditors.LabelControl lbl1;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl lblSound3Percent;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private ValnoLor.Client.Controls.RBTextEdit txtSoundLevel3;
        private DevExpress.XtraEditors.TrackBarControl alertSoundLevelSlider3;
        private ValnoLor.Client.Controls.HelpButton helpButton1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Panel panelHeading;
        private System.Windows.Forms.Panel panelBaloon;
        private System.Windows.Forms.Panel panelSound1;
        private System.Windows.Forms.Panel panelSound2;
        private System.Windows.Forms.Panel panelSoundMiddles;
        private System.Windows.Forms.Panel panelFlashWindow;
        private System.Windows.Forms.Panel panelBringToFron;
        private System.Windows.Forms.Panel panelOther;
    }
}
