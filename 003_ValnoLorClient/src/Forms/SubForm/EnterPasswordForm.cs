/*
 * Shows a small modal prompt with a reason, a masked password box and OK and Cancel buttons.
 * Pressing OK copies the typed text into Settings.Current.SessionMasterPW before the dialog closes
 * with OK. Cancel closes it without touching that value.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ValnoLor.Client.Properties;

namespace ValnoLor.Client.Forms.SubForm
{
    /// <summary>
    /// Asks for the master password. OK stores it as the session's master password, which the
    /// caller then uses to decrypt the bookmaker login info.
    /// </summary>
    public class EnterPasswordForm : XtraForm
    {
        private readonly TextEdit txtPassword = new TextEdit { Location = new Point(12, 50), Width = 296 };

        /// <summary>
        /// A null reason falls back to the standard "enter your password" text.
        /// </summary>
        public EnterPasswordForm(string reason)
        {
            Icon = ResourcesHelper.Icon;
            Text = strings.ValnoLor;
            ClientSize = new Size(320, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            txtPassword.Properties.PasswordChar = '*';
            var btnOk = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(152, 85) };
            var btnCancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(233, 85) };
            // The Click handler runs even though the button's DialogResult closes the form, so the
            // value is stored by the time ShowDialog returns OK.
            btnOk.Click += (s, e) => Settings.Current.SessionMasterPW = txtPassword.Text;
            Controls.AddRange(new Control[]
                {
                    new LabelControl { Text = reason ?? strings.EnterPasswordForm_You_need_to_enter_your_password, Location = new Point(12, 12), AutoSize = false, Size = new Size(296, 32) },
                    txtPassword, btnOk, btnCancel
                });
            // Enter takes the OK path, including storing the password; Esc closes with Cancel.
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }
    }
}
