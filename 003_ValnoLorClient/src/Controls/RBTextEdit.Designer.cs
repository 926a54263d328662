namespace ValnoLor.Client.Controls
{
	partial class RBTextEdit
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();

            this.GotFocus += new System.EventHandler(this.textBox1_GotFocus);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textBox1_MouseUp);
            this.Leave += new System.EventHandler(this.textBox1_Leave);
        }
        #endregion
    }
}
