/*
 * Wraps a DevExpress LookUpEdit in a user control that offers TimeZoneHelper's time zone names,
 * sorted, as a drop-down list. The selection is read and set as a plain string through ZoneName.
 * Each change of the editor's value is passed on to ValueChanged subscribers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ValnoLor.Client.Common;
using ValnoLor.Common;
using ValnoLor.Client.Properties;

namespace ValnoLor.Client.Controls
{
    public class TimeZonePicker : UserControl {
        private LookUpEdit lookUpEdit1;
        private System.ComponentModel.Container components = null;

        System.Windows.Forms.EventHandler fh;
        public event EventHandler ValueChanged {
            add { fh += value; }
            remove { fh -= value; }
        }

        public TimeZonePicker() {
            InitializeComponent();

            // The names are sorted with the default culture-aware string comparison before
            // becoming the lookup's data source. ZoneName later reads that data source back as a
            // List<string>.
            List<string> collection = new List<string>(new ValnoLor.Common.TimeZoneHelper().TimeZones);
            collection.Sort();

            lookUpEdit1.Properties.DataSource = collection;
        }

        public string ZoneName
        {
            get { return (string)lookUpEdit1.EditValue; }
            set
            {
                // A null value, or a name that is not in the list, is ignored, so the previous
                // selection stays.
                if (value != null && lookUpEdit1.Properties.DataSource != null)
                {
                    List<string> dsCollection = lookUpEdit1.Properties.DataSource as List<string>;

                    if (dsCollection.Contains(value))
                    {
                        lookUpEdit1.EditValue = value;
                    }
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
            this.lookUpEdit1.Size = new System.Drawing.Size(200, 20);
            this.lookUpEdit1.TabIndex = 0;
            this.lookUpEdit1.ToolTip = strings.TimeZonePicker_Select_your_current_time_zone;
            this.lookUpEdit1.EditValueChanged += new System.EventHandler(this.comboBox1_EditValueChanged);
            // 
            // TimeZonePicker
            // 
            this.BackColor = System.Drawing.Color.Silver;
            this.Controls.Add(this.lookUpEdit1);
            this.Name = "TimeZonePicker";
            this.Size = new System.Drawing.Size(200, 21);
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Raises ValueChanged with this control as sender, so subscribers get the picker rather
        /// than the inner editor.
        /// </summary>
        private void comboBox1_EditValueChanged(object sender, EventArgs e) {
            if (fh != null) {
                fh(this, new EventArgs());
            }
        }
    }
}
