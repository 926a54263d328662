namespace ValnoLor.Client.Controls
{
    partial class LanguagePicker
    {
        private System.ComponentModel.Container components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lookUpEdit1 = new DevExpress.XtraEditors.LookUpEdit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lookUpEdit1
            // 
            this.lookUpEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lookUpEdit1.Location = new System.Drawing.Point(0, 0);
            this.lookUpEdit1.Name = "lookUpEdit1";
            this.lookUpEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEdit1.Properties.DropDownRows = 11;
            this.lookUpEdit1.Properties.ImmediatePopup = true;
            this.lookUpEdit1.Properties.NullText = "";
            this.lookUpEdit1.Properties.ShowFooter = false;
            this.lookUpEdit1.Properties.ShowHeader = false;
            this.lookUpEdit1.Properties.ShowLines = false;
            this.lookUpEdit1.Properties.ShowPopupShadow = false;
            this.lookUpEdit1.Size = new System.Drawing.Size(140, 20);
            this.lookUpEdit1.TabIndex = 0;
            this.lookUpEdit1.ToolTip = global::ValnoLor.Client.Properties.strings.LanguagePicker_Select_the_language_you_want_to_use;
            this.lookUpEdit1.GetNotInListValue += new DevExpress.XtraEditors.Controls.GetNotInListValueEventHandler(this.lookUpEdit1_GetNotInListValue);
            this.lookUpEdit1.EditValueChanged += new System.EventHandler(this.comboBox1_EditValueChanged);
            // 
            // LanguagePicker
            // 
            this.BackColor = System.Drawing.Color.Silver;
            this.Controls.Add(this.lookUpEdit1);
            this.MaximumSize = new System.Drawing.Size(300, 21);
            this.MinimumSize = new System.Drawing.Size(140, 21);
            this.Name = "LanguagePicker";
            this.Size = new System.Drawing.Size(140, 21);
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.LookUpEdit lookUpEdit1;
    }
}
