/*
 * User control that stacks three identical odds controls in one column, each 177 pixels tall, at y
 * 3, 186 and 369, leaving 6-pixel gaps inside a 549-pixel panel.
 */
using DevExpress.XtraEditors;

namespace ValnoLor.Client.Controls
{
    public class OddsPanel : XtraUserControl
    {
        private System.ComponentModel.IContainer components = null;
        private OddsControl oddsControl1;
        private OddsControl oddsControl2;
        private OddsControl oddsControl3;

        public OddsPanel()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Frees the designer container only on explicit disposal, then lets the base control
        /// dispose its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.oddsControl3 = new OddsControl();
            this.oddsControl2 = new OddsControl();
            this.oddsControl1 = new OddsControl();
            this.SuspendLayout();
            // 
            // oddsControl3
            // 
            this.oddsControl3.Location = new System.Drawing.Point(3, 369);
            this.oddsControl3.Name = "oddsControl3";
            this.oddsControl3.Size = new System.Drawing.Size(119, 177);
            this.oddsControl3.TabIndex = 2;
            // 
            // oddsControl2
            // 
            this.oddsControl2.Location = new System.Drawing.Point(3, 186);
            this.oddsControl2.Name = "oddsControl2";
            this.oddsControl2.Size = new System.Drawing.Size(119, 177);
            this.oddsControl2.TabIndex = 1;
            // 
            // oddsControl1
            // 
            this.oddsControl1.Location = new System.Drawing.Point(3, 3);
            this.oddsControl1.Name = "oddsControl1";
            this.oddsControl1.Size = new System.Drawing.Size(119, 177);
            this.oddsControl1.TabIndex = 0;
            // 
            // OddsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.oddsControl3);
            this.Controls.Add(this.oddsControl2);
            this.Controls.Add(this.oddsControl1);
            this.Name = "OddsPanel";
            this.Size = new System.Drawing.Size(126, 549);
            this.ResumeLayout(false);
        }
    }
}
