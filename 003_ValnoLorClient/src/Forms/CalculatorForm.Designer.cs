namespace ValnoLor.Client.Forms
{
    partial class CalculatorForm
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
            this.calculatorControl1 = new ValnoLor.Client.Controls.CalculatorControl();
            this.comboArbTypes = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // calculatorControl1
            // 
            this.calculatorControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.calculatorControl1.Location = new System.Drawing.Point(15, 39);
            this.calculatorControl1.Name = "calculatorControl1";
            this.calculatorControl1.Size = new System.Drawing.Size(268, 152);
            this.calculatorControl1.TabIndex = 0;
            // 
            // comboArbTypes
            // 
            this.comboArbTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboArbTypes.FormattingEnabled = true;
            this.comboArbTypes.Location = new System.Drawing.Point(15, 12);
            this.comboArbTypes.Name = "comboArbTypes";
            this.comboArbTypes.Size = new System.Drawing.Size(121, 21);
            this.comboArbTypes.TabIndex = 1;
            // 
            // CalculatorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(297, 203);
            this.Controls.Add(this.comboArbTypes);
            this.Controls.Add(this.calculatorControl1);
            this.Name = "CalculatorForm";
            this.Text = "CalculatorForm";
            this.ResumeLayout(false);
        }

        private ValnoLor.Client.Controls.CalculatorControl calculatorControl1;
        private System.Windows.Forms.ComboBox comboArbTypes;
    }
}
