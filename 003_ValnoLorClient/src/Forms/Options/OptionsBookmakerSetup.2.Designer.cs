namespace ValnoLor.Client.Forms.Options
{
    partial class OptionsBookmakerSetup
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsBookmakerSetup));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBokmakers = new DevExpress.XtraEditors.GroupControl();
            this.bookmakerSetupControl1 = new ValnoLor.Client.Controls.BookmakerSetupControl();
            this.listBookmakers = new DevExpress.XtraEditors.ListBoxControl();
            this.dxValidationProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
            this.timedLabel1 = new ValnoLor.Common.Controls.TimedLabel();
            ((System.ComponentModel.ISupportInitialize)(this.groupBokmakers)).BeginInit();
            this.groupBokmakers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBookmakers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBokmakers
            // 
            this.groupBokmakers.Controls.Add(this.bookmakerSetupControl1);
            this.groupBokmakers.Controls.Add(this.listBookmakers);
            resources.ApplyResources(this.groupBokmakers, "groupBokmakers");
            this.groupBokmakers.Name = "groupBokmakers";
            this.groupBokmakers.TabStop = true;
            // 
            // bookmakerSetupControl1
            // 
            this.bookmakerSetupControl1.Bookmaker = ValnoLor.Common.Constants.BookmakerEnum.NoBookie;
            this.bookmakerSetupControl1.Commission = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.bookmakerSetupControl1.Currency = "currency";
            this.bookmakerSetupControl1.Domain = "domain.com";
            resources.ApplyResources(this.bookmakerSetupControl1, "bookmakerSetupControl1");
            this.bookmakerSetupControl1.Name = "bookmakerSetupControl1";
            this.bookmakerSetupControl1.Password = "";
            this.bookmakerSetupControl1.Ready = false;
            this.bookmakerSetupControl1.RegisterUrl = "";
            this.bookmakerSetupControl1.Rounding = "1";
            this.bookmakerSetupControl1.UserName = "";
            // 
            // listBookmakers
            // 
            resources.ApplyResources(this.listBookmakers, "listBookmakers");
            this.listBookmakers.DisplayMember = "DisplayName";
            this.listBookmakers.IncrementalSearch = true;
            this.listBookmakers.Name = "listBookmakers";
            this.listBookmakers.ValueMember = "Enum";
            this.listBookmakers.SelectedIndexChanged += new System.EventHandler(this.listBookmakers_SelectedIndexChanged);
            this.listBookmakers.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.listBookmakers_DrawItem);
            // 
            // dxValidationProvider1
            // 
            this.dxValidationProvider1.ValidationMode = DevExpress.XtraEditors.DXErrorProvider.ValidationMode.Auto;
            // 
            // timedLabel1
            // 
            resources.ApplyResources(this.timedLabel1, "timedLabel1");
            this.timedLabel1.FlashColor = System.Drawing.Color.Red;
            this.timedLabel1.FlashTime = 500;
            this.timedLabel1.ForeColor = System.Drawing.Color.DarkRed;
            this.timedLabel1.IdleColor = System.Drawing.Color.DarkGray;
            this.timedLabel1.Name = "timedLabel1";
            this.timedLabel1.Time = 1500;
            // 
            // OptionsBookmakerSetup
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.Controls.Add(this.groupBokmakers);
            this.Controls.Add(this.timedLabel1);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(550, 0);
            this.Name = "OptionsBookmakerSetup";
            this.Load += new System.EventHandler(this.OptionsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupBokmakers)).EndInit();
            this.groupBokmakers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listBookmakers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip1;
        private ValnoLor.Common.Controls.TimedLabel timedLabel1;
        private DevExpress.XtraEditors.GroupControl groupBokmakers;
        private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxValidationProvider1;
        private DevExpress.XtraEditors.ListBoxControl listBookmakers;
        private ValnoLor.Client.Controls.BookmakerSetupControl bookmakerSetupControl1;
    }
}
