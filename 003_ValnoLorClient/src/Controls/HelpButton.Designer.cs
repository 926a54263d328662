namespace ValnoLor.Client.Controls
{
    partial class HelpButton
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HelpButton));
            this.imageButton = new DevExpress.XtraEditors.SimpleButton();
            this.linkCaption = new HyperLinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.linkCaption.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // imageButton
            // 
            this.imageButton.AllowFocus = false;
            this.imageButton.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.imageButton.Appearance.BackColor2 = System.Drawing.Color.Transparent;
            this.imageButton.Appearance.Options.UseBackColor = true;
            this.imageButton.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.imageButton.Image = global::ValnoLor.Client.Properties.Resources.question16_grey;
            resources.ApplyResources(this.imageButton, "imageButton");
            this.imageButton.Name = "imageButton";
            this.imageButton.Click += new System.EventHandler(this.imageButton_Click);
            this.imageButton.MouseEnter += new System.EventHandler(this.imageButton_MouseEnter);
            this.imageButton.MouseLeave += new System.EventHandler(this.imageButton_MouseLeave);
            // 
            // linkCaption
            // 
            resources.ApplyResources(this.linkCaption, "linkCaption");
            this.linkCaption.Name = "linkCaption";
            this.linkCaption.Properties.AllowFocused = false;
            this.linkCaption.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.linkCaption.Properties.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.linkCaption.Properties.Appearance.Options.UseBackColor = true;
            this.linkCaption.Properties.Appearance.Options.UseForeColor = true;
            this.linkCaption.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.linkCaption.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.linkCaption_OpenLink);
            // 
            // HelpButton
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.imageButton);
            this.Controls.Add(this.linkCaption);
            this.Cursor = System.Windows.Forms.Cursors.Help;
            this.Name = "HelpButton";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.HelpButton_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.linkCaption.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.SimpleButton imageButton;
        private HyperLinkLabel linkCaption;
    }
}
