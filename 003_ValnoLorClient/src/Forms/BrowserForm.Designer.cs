using DevExpress.XtraEditors;

namespace ValnoLor.Client.Forms
{
    partial class BrowserForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowserForm));
            this.txtURL = new DevExpress.XtraEditors.TextEdit();
            this.btnGo = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.spinningProgress1 = new ValnoLor.Common.Controls.SpinningProgress();
            this.webBrowser1 = new ValnoLor.AutoSurf.RebelBrowser();
            ((System.ComponentModel.ISupportInitialize)(this.txtURL.Properties)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtURL
            // 
            resources.ApplyResources(this.txtURL, "txtURL");
            this.txtURL.MinimumSize = new System.Drawing.Size(20, 20);
            this.txtURL.Name = "txtURL";
            this.txtURL.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("txtURL.Properties.Appearance.BackColor")));
            this.txtURL.Properties.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("txtURL.Properties.Appearance.ForeColor")));
            this.txtURL.Properties.Appearance.Options.UseBackColor = true;
            this.txtURL.Properties.Appearance.Options.UseForeColor = true;
            this.txtURL.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtURL_KeyDown);
            // 
            // btnGo
            // 
            resources.ApplyResources(this.btnGo, "btnGo");
            this.btnGo.Name = "btnGo";
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.webBrowser1);
            this.panel1.Name = "panel1";
            // 
            // spinningProgress1
            // 
            resources.ApplyResources(this.spinningProgress1, "spinningProgress1");
            this.spinningProgress1.AutoIncrement = false;
            this.spinningProgress1.AutoIncrementFrequency = 100D;
            this.spinningProgress1.Name = "spinningProgress1";
            this.spinningProgress1.TransistionSegment = 0;
            // 
            // webBrowser1
            // 
            this.webBrowser1.CausesValidation = false;
            resources.ApplyResources(this.webBrowser1, "webBrowser1");
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.TabStop = false;
            this.webBrowser1.CreateWindow += new System.EventHandler<Gecko.GeckoCreateWindowEventArgs>(this.webBrowser_CreateWindow);
            this.webBrowser1.CreateTab += new System.EventHandler<Gecko.GeckoCreateTabEventArgs>(this.webBrowser_CreateTab);
            this.webBrowser1.Navigating += new System.EventHandler<Gecko.Events.GeckoNavigatingEventArgs>(this.webBrowser1_Navigating);
            this.webBrowser1.Navigated += new System.EventHandler<Gecko.GeckoNavigatedEventArgs>(this.webBrowser1_Navigated);
            this.webBrowser1.DocumentCompleted += new System.EventHandler<Gecko.Events.GeckoDocumentCompletedEventArgs>(this.webBrowser1_DocumentCompleted);
            this.webBrowser1.WindowClosed += new System.EventHandler(this.webBrowser1_WindowClosed);
            // 
            // BrowserForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.spinningProgress1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnGo);
            this.Controls.Add(this.txtURL);
            this.Name = "BrowserForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BrowserForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.txtURL.Properties)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private TextEdit txtURL;
        private DevExpress.XtraEditors.SimpleButton btnGo;
        private SimpleButton btnClose;
        private System.Windows.Forms.Panel panel1;
        private ValnoLor.Common.Controls.SpinningProgress spinningProgress1;
        private AutoSurf.RebelBrowser webBrowser1;
    }
}
