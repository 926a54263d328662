using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace ValnoLor.AutoUpdate
{
    partial class AutoUpdateForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoUpdateForm));
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.lblVersion = new DevExpress.XtraEditors.LabelControl();
            this.lblAutoUpdate = new DevExpress.XtraEditors.LabelControl();
            this.lblNewVersion = new DevExpress.XtraEditors.LabelControl();
            this.btnInstall = new DevExpress.XtraEditors.SimpleButton();
            this.lblRecommendation = new DevExpress.XtraEditors.LabelControl();
            this.btnRecheck = new DevExpress.XtraEditors.SimpleButton();
            this.linkChangelog = new DevExpress.XtraEditors.HyperLinkEdit();
            this.btnProxy = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.linkChangelog.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new EventHandler(btnClose_Click);
            // 
            // lblVersion
            // 
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.Name = "lblVersion";
            // 
            // lblAutoUpdate
            // 
            resources.ApplyResources(this.lblAutoUpdate, "lblAutoUpdate");
            this.lblAutoUpdate.Name = "lblAutoUpdate";
            // 
            // lblNewVersion
            // 
            this.lblNewVersion.Appearance.ForeColor = System.Drawing.Color.DarkGreen;
            this.lblNewVersion.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.lblNewVersion, "lblNewVersion");
            this.lblNewVersion.Name = "lblNewVersion";
            // 
            // btnInstall
            // 
            resources.ApplyResources(this.btnInstall, "btnInstall");
            this.btnInstall.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Click += new EventHandler(btnRestart_Click);
            // 
            // lblRecommendation
            // 
            resources.ApplyResources(this.lblRecommendation, "lblRecommendation");
            this.lblRecommendation.Name = "lblRecommendation";
            // 
            // btnRecheck
            // 
            resources.ApplyResources(this.btnRecheck, "btnRecheck");
            this.btnRecheck.Name = "btnRecheck";
            this.btnRecheck.Click += new EventHandler(btnRecheck_Click);
            // 
            // linkChangelog
            // 
            resources.ApplyResources(this.linkChangelog, "linkChangelog");
            this.linkChangelog.Name = "linkChangelog";
            this.linkChangelog.Properties.AllowFocused = false;
            this.linkChangelog.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.linkChangelog.Properties.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.linkChangelog.Properties.Appearance.Options.UseBackColor = true;
            this.linkChangelog.Properties.Appearance.Options.UseForeColor = true;
            this.linkChangelog.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.linkChangelog.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.linkChangelog_OpenLink);
            // 
            // btnProxy
            // 
            resources.ApplyResources(this.btnProxy, "btnProxy");
            this.btnProxy.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnProxy.Name = "btnProxy";
            this.btnProxy.Click += new System.EventHandler(this.btnProxy_Click);
            // 
            // AutoUpdateForm
            // 
            this.AcceptButton = this.btnInstall;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnProxy);
            this.Controls.Add(this.lblAutoUpdate);
            this.Controls.Add(this.linkChangelog);
            this.Controls.Add(this.btnRecheck);
            this.Controls.Add(this.lblRecommendation);
            this.Controls.Add(this.lblNewVersion);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnInstall);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoUpdateForm";
            this.ShowIcon = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AutoUpdateForm_FormClosing);
            this.Load += new System.EventHandler(this.AutoUpdateForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.linkChangelog.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.LabelControl lblVersion;
        private DevExpress.XtraEditors.LabelControl lblAutoUpdate;
        private DevExpress.XtraEditors.LabelControl lblNewVersion;
        private DevExpress.XtraEditors.SimpleButton btnInstall;
        private DevExpress.XtraEditors.LabelControl lblRecommendation;
        private DevExpress.XtraEditors.SimpleButton btnRecheck;
        private DevExpress.XtraEditors.HyperLinkEdit linkChangelog;
        private DevExpress.XtraEditors.SimpleButton btnProxy;

    }
}
