namespace ValnoLor.Client.Education
{
    partial class EducationForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EducationForm));
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnBack = new DevExpress.XtraEditors.SimpleButton();
            this.btnForward = new DevExpress.XtraEditors.SimpleButton();
            this.linkAbc = new System.Windows.Forms.LinkLabel();
            this.lblEbookText = new System.Windows.Forms.Label();
            this.lblManualText = new System.Windows.Forms.Label();
            this.linkManual = new System.Windows.Forms.LinkLabel();
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.chkAlwaysShow = new System.Windows.Forms.CheckBox();
            this.lblSubHeading = new System.Windows.Forms.Label();
            this.browser1 = new ValnoLor.AutoSurf.RebelBrowser();
            this.btnBrowser = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.AllowFocus = false;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnBack
            // 
            this.btnBack.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("btnBack.Appearance.Font")));
            this.btnBack.Appearance.Options.UseFont = true;
            this.btnBack.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnBack, "btnBack");
            this.btnBack.Name = "btnBack";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnForward
            // 
            this.btnForward.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("btnForward.Appearance.Font")));
            this.btnForward.Appearance.Options.UseFont = true;
            this.btnForward.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnForward, "btnForward");
            this.btnForward.Name = "btnForward";
            this.btnForward.Click += new System.EventHandler(this.btnForward_Click);
            // 
            // linkAbc
            // 
            resources.ApplyResources(this.linkAbc, "linkAbc");
            this.linkAbc.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkAbc.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.linkAbc.Name = "linkAbc";
            this.linkAbc.TabStop = true;
            this.linkAbc.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.linkAbc.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkAbc_LinkClicked);
            // 
            // lblEbookText
            // 
            resources.ApplyResources(this.lblEbookText, "lblEbookText");
            this.lblEbookText.Name = "lblEbookText";
            // 
            // lblManualText
            // 
            resources.ApplyResources(this.lblManualText, "lblManualText");
            this.lblManualText.Name = "lblManualText";
            // 
            // linkManual
            // 
            resources.ApplyResources(this.linkManual, "linkManual");
            this.linkManual.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkManual.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.linkManual.Name = "linkManual";
            this.linkManual.TabStop = true;
            this.linkManual.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.linkManual.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkManual_LinkClicked);
            // 
            // txtUrl
            // 
            resources.ApplyResources(this.txtUrl, "txtUrl");
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtUrl_KeyDown);
            // 
            // chkAlwaysShow
            // 
            resources.ApplyResources(this.chkAlwaysShow, "chkAlwaysShow");
            this.chkAlwaysShow.Checked = true;
            this.chkAlwaysShow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAlwaysShow.Name = "chkAlwaysShow";
            this.chkAlwaysShow.UseVisualStyleBackColor = true;
            this.chkAlwaysShow.CheckedChanged += new System.EventHandler(this.chkAlwaysShow_CheckedChanged);
            // 
            // lblSubHeading
            // 
            resources.ApplyResources(this.lblSubHeading, "lblSubHeading");
            this.lblSubHeading.Name = "lblSubHeading";
            // 
            // browser1
            // 
            resources.ApplyResources(this.browser1, "browser1");
            this.browser1.CausesValidation = false;
            this.browser1.FrameEventsPropagateToMainWindow = false;
            this.browser1.Name = "browser1";
            this.browser1.TabStop = false;
            this.browser1.UseHttpActivityObserver = false;
            this.browser1.Navigating += new System.EventHandler<Gecko.Events.GeckoNavigatingEventArgs>(this.browser1_Navigating);
            this.browser1.DocumentCompleted += new System.EventHandler<Gecko.Events.GeckoDocumentCompletedEventArgs>(this.browser1_DocumentCompleted);
            // 
            // btnBrowser
            // 
            resources.ApplyResources(this.btnBrowser, "btnBrowser");
            this.btnBrowser.Image = global::ValnoLor.Client.Properties.Resources.open_in_browser;
            this.btnBrowser.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnBrowser.Name = "btnBrowser";
            this.btnBrowser.Click += new System.EventHandler(this.btnBrowser_Click);
            // 
            // EducationForm
            // 
            this.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("EducationForm.Appearance.BackColor")));
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnBrowser);
            this.Controls.Add(this.chkAlwaysShow);
            this.Controls.Add(this.txtUrl);
            this.Controls.Add(this.lblManualText);
            this.Controls.Add(this.linkManual);
            this.Controls.Add(this.lblSubHeading);
            this.Controls.Add(this.lblEbookText);
            this.Controls.Add(this.linkAbc);
            this.Controls.Add(this.btnForward);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.browser1);
            this.Name = "EducationForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Load += new System.EventHandler(this.HelpForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnBack;
        private DevExpress.XtraEditors.SimpleButton btnForward;
        private ValnoLor.AutoSurf.RebelBrowser browser1;
        private System.Windows.Forms.LinkLabel linkAbc;
        private System.Windows.Forms.Label lblEbookText;
        private System.Windows.Forms.Label lblManualText;
        private System.Windows.Forms.LinkLabel linkManual;
        private System.Windows.Forms.TextBox txtUrl;
        private System.Windows.Forms.CheckBox chkAlwaysShow;
        private System.Windows.Forms.Label lblSubHeading;
        private DevExpress.XtraEditors.SimpleButton btnBrowser;
    }
}
