/*
 * Shows a message for confirmation with an optional don't-ask-again checkbox. OK returns Yes when
 * the box is checked and OK otherwise, while Cancel returns Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValnoLor.Client.Forms.SubForm
{
    public partial class OkCancelForm : DevExpress.XtraEditors.XtraForm
    {
        public OkCancelForm(string title, string message, bool dontAskAgainCheckbox)
        {
            InitializeComponent();

            Icon = Properties.ResourcesHelper.Icon;

            Text = title;
            lblMessage.Text = message;

            chkDontAskAgain.Visible = dontAskAgainCheckbox;
            // Without the checkbox, the form shrinks to a height of 105.
            if (!dontAskAgainCheckbox)
                Height = 105;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Yes overrides the OK that the designer gives this button.
            if (chkDontAskAgain.Checked)
                DialogResult = DialogResult.Yes;
            else
                DialogResult = DialogResult.OK;

            Close();
        }

        private void OkCancelForm_Load(object sender, EventArgs e)
        {
            // Focus the checkbox to prevent keyboard trigger OK-Enter event
            chkDontAskAgain.Focus();
        }
    }
    
}
