namespace ValnoLor.Client.Forms.SubForm
{
    partial class BetfairLoginForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BetfairLoginForm));
            this.webBrowser = new ValnoLor.AutoSurf.RebelBrowser();
            this.spinningProgress1 = new ValnoLor.Common.Controls.SpinningProgress();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnRetry = new DevExpress.XtraEditors.SimpleButton();
            this.txtURL = new DevExpress.XtraEditors.TextEdit();
            this.btnOptions = new DevExpress.XtraEditors.SimpleButton();
            this.btnHelp = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtURL.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            resources.ApplyResources(this.webBrowser, "webBrowser");
            this.webBrowser.CausesValidation = false;
            this.webBrowser.FrameEventsPropagateToMainWindow = false;
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.TabStop = false;
            this.webBrowser.UseHttpActivityObserver = false;
            this.webBrowser.DocumentCompleted += new System.EventHandler<Gecko.Events.GeckoDocumentCompletedEventArgs>(this.webBrowser_DocumentCompleted_1);
            // 
            // spinningProgress1
            // 
            resources.ApplyResources(this.spinningProgress1, "spinningProgress1");
            this.spinningProgress1.AutoIncrement = false;
            this.spinningProgress1.AutoIncrementFrequency = 100D;
            this.spinningProgress1.Name = "spinningProgress1";
            this.spinningProgress1.TransistionSegment = 0;
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnRetry
            // 
            resources.ApplyResources(this.btnRetry, "btnRetry");
            this.btnRetry.Name = "btnRetry";
            this.btnRetry.Click += new System.EventHandler(this.btnRetry_Click);
            // 
            // txtURL
            // 
            resources.ApplyResources(this.txtURL, "txtURL");
            this.txtURL.Name = "txtURL";
            this.txtURL.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("txtURL.Properties.Appearance.BackColor")));
            this.txtURL.Properties.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("txtURL.Properties.Appearance.ForeColor")));
            this.txtURL.Properties.Appearance.Options.UseBackColor = true;
            this.txtURL.Properties.Appearance.Options.UseForeColor = true;
            this.txtURL.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtURL_KeyDown);
            // 
            // btnOptions
            // 
            resources.ApplyResources(this.btnOptions, "btnOptions");
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // BetfairLoginForm
            // 
            this.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("BetfairLoginForm.Appearance.BackColor")));
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnOptions);
            this.Controls.Add(this.spinningProgress1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRetry);
            this.Controls.Add(this.txtURL);
            this.Controls.Add(this.webBrowser);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BetfairLoginForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_FormClosing);
            this.Load += new System.EventHandler(this.BetfairLoginForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtURL.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private ValnoLor.AutoSurf.RebelBrowser webBrowser;
        private ValnoLor.Common.Controls.SpinningProgress spinningProgress1;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnRetry;
        private DevExpress.XtraEditors.TextEdit txtURL;
        private DevExpress.XtraEditors.SimpleButton btnOptions;
        private DevExpress.XtraEditors.SimpleButton btnHelp;
    }
}
