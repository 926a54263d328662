/*
 * Wraps a DevExpress LookUpEdit that offers an alphabetically sorted copy of
 * TimeZoneHelper.TimeZones for picking a time zone name. ZoneName reads the editor's value and
 * accepts only names in that list. Each edit is re-raised as ValueChanged with this control as
 * sender.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValnoLor.Common;
using DevExpress.XtraEditors;
using ValnoLor.Client.Properties;

namespace ValnoLor.Client.Controls
{
    public class TimeZonePicker: UserControl
    {
        private LookUpEdit lookUpEdit1;
        private Container components = null;

        public event EventHandler ValueChanged;

        public TimeZonePicker()
        {
            InitializeComponent();

            // Copying into a new list keeps the sort from reordering the helper's collection, and
            // the ZoneName setter casts DataSource back to List<string>.
            var zones = new List<string>(TimeZoneHelper.TimeZones);
            zones.Sort();
            lookUpEdit1.Properties.DataSource = zones;
        }

        public string ZoneName
        {
            get 
            {
                return (string)lookUpEdit1.EditValue;
            }
            set
            {
                // Null or unlisted names are ignored silently, so setting an unknown name keeps
                // the previous selection.
                if (value != null && lookUpEdit1.Properties.DataSource != null && ((List<string>)lookUpEdit1.Properties.DataSource).Contains(value))
                {
                    lookUpEdit1.EditValue = value;
                }
            }
        }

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
            this.lookUpEdit1 = new LookUpEdit();
            ((ISupportInitialize)(this.lookUpEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lookUpEdit1
            // 
            this.lookUpEdit1.Dock = DockStyle.Fill;
            this.lookUpEdit1.Location = new Point(0, 0);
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
            this.lookUpEdit1.Size = new Size(200, 20);
            this.lookUpEdit1.TabIndex = 0;
            this.lookUpEdit1.ToolTip = strings.TimeZonePicker_Select_your_current_time_zone;
            this.lookUpEdit1.EditValueChanged += new EventHandler(this.comboBox1_EditValueChanged);
            // 
            // TimeZonePicker
            // 
            this.BackColor = Color.Silver;
            this.Controls.Add(this.lookUpEdit1);
            this.Name = "TimeZonePicker";
            this.Size = new Size(200, 21);
            ((ISupportInitialize)(this.lookUpEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private void comboBox1_EditValueChanged(object sender, EventArgs e)
        {
            // Skips raising the event when nothing has subscribed.
            if (ValueChanged != null)
            {
                ValueChanged(this, new EventArgs());
            }
        }
    }
}
