/*
 * Shows a modal dialog with two masked boxes and a status line that reruns Check on every edit of
 * either box. Check returns one of three status strings, and the OK handler compares against those
 * same strings: on a match it sets DialogResult to OK, which closes the dialog, otherwise it shows
 * a message box and leaves the dialog open. Callers read Password after ShowDialog returns OK.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ValnoLor.Calculate.Common;
using ValnoLor.Client.Properties;

namespace ValnoLor.Client.Forms.SubForm
{
    /// <summary>
    /// Asks for a new master password twice. OK closes the form only when both entries match and
    /// are long enough; Password then holds the new password.
    /// </summary>
    public class SetPasswordForm : XtraForm
    {
        private readonly TextEdit txtPassword = new TextEdit { Location = new Point(12, 12), Width = 296 };
        private readonly TextEdit txtRepeat = new TextEdit { Location = new Point(12, 40), Width = 296 };
        private readonly LabelControl lblStatus = new LabelControl { Location = new Point(12, 68), AutoSize = false, Size = new Size(296, 16) };

        public SetPasswordForm()
        {
            Icon = ResourcesHelper.Icon;
            Text = strings.ValnoLor;
            ClientSize = new Size(320, 125);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            txtPassword.Properties.PasswordChar = txtRepeat.Properties.PasswordChar = '*';
            txtPassword.EditValueChanged += (s, e) => lblStatus.Text = Check();
            txtRepeat.EditValueChanged += (s, e) => lblStatus.Text = Check();
            // No DialogResult on this button, so neither clicking nor Enter closes the form; only
            // the handler's assignment does.
            var btnOk = new SimpleButton { Text = "OK", Location = new Point(152, 92) };
            var btnCancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(233, 92) };
            btnOk.Click += (s, e) =>
                {
                    // A too-short password shows that status text itself, and any other failure
                    // shows the longer re-enter message.
                    if (Check() == strings.SetPasswordForm_Passwords_match) DialogResult = DialogResult.OK;
                    else XtraMessageBox.Show(this, Check() == strings.SetPasswordForm_Password_too_short ? Check() : strings.SetPasswordForm_Passwords_do_not_match__Re_enter_passwords);
                };
            Controls.AddRange(new Control[] { txtPassword, txtRepeat, lblStatus, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Returns the box text whatever the outcome, so it is only meaningful after OK.
        /// </summary>
        public string Password
        {
            get { return txtPassword.Text; }
        }

        private string Check()
        {
            // Only the first box is length-checked; the repeat box only has to be equal. A first
            // entry shorter than LoginHelper.MinPasswordLength reports too short whatever the
            // repeat holds, while "secret12" against "secret13" reports no match.
            if (txtPassword.Text.Length < LoginHelper.MinPasswordLength) return strings.SetPasswordForm_Password_too_short;
            return txtPassword.Text == txtRepeat.Text ? strings.SetPasswordForm_Passwords_match : strings.SetPasswordForm_Passwords_do_not_match;
        }
    }
}
