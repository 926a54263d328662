namespace ValnoLor.Client.Controls
{
	partial class OddsPanel
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.oddsControl3 = new ValnoLor.Client.Controls.OddsControl();
            this.oddsControl2 = new ValnoLor.Client.Controls.OddsControl();
            this.oddsControl1 = new ValnoLor.Client.Controls.OddsControl();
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

		#endregion

        private OddsControl oddsControl1;
        private OddsControl oddsControl2;
        private OddsControl oddsControl3;
	}
}
