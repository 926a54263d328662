/*
 * Shows a dialog that either logs an existing user in or registers a new account and then logs it
 * in. A two-item radio group picks the mode: index 1 is existing-user mode and index 0 is register
 * mode. Its change handler shows or hides the confirm-password, email and newsletter controls and
 * resizes the form. The button click and the Return key in any text box both go through
 * btnLoginRegister_Click, which calls Login or Register. Both paths write
 * MainForm.Instance.SessionState and ClientLoopMode, and success is reported to the caller by
 * setting DialogResult to OK.
 */
using System;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using ValnoLor.Client.Core;
using ValnoLor.Client.Properties;
using ValnoLor.Client.Service;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Encryption;
using ValnoLor.Logging;

namespace ValnoLor.Client.Forms.SubForm
{
    public partial class LoginForm : DevExpress.XtraEditors.XtraForm
    {
        public LoginForm()
        {
            InitializeComponent();

            Icon = Properties.ResourcesHelper.Icon;

            // Both Text and EditValue are cleared so the password box starts empty. Username can
            // be preset through its setter, but Password is read-only.
            this.txtPassword.Text = "";
            this.txtPassword.EditValue = "";
        }

        private void LoginForm_Load(object sender, EventArgs e)
        {
            // The Auto marker is replaced by the code that Languages.Get returns for it, so the
            // stored setting and the picker get a concrete language.
            if (Settings.Current.Language == ValnoLor.Common.Localization.Auto)
                Settings.Current.Language = ValnoLor.Common.Localization.Languages.Get(Settings.Current.Language).Code;

            cmbLanguage.Language = Settings.Current.Language;

            // Raises and focuses the dialog as soon as it loads.
            base.BringToFront();
            base.Focus();
        }

        public bool SavePassword
        {
            get { return this.chkRememberPassword.Checked; }
        }

        public string Username
        {
            get { return this.txtUsername.Text; }
            set { this.txtUsername.Text = value; }
        }

        public string Password
        {
            get { return this.txtPassword.Text; }
        }

        /// <summary>
        /// Returns true in existing-user mode without touching the status label. In register mode a
        /// password of 1 to MinPasswordLength-1 characters fails as too short. An empty password is
        /// not flagged and is only compared with the confirm box, so two empty boxes pass. For
        /// example, with a minimum of 6, "abc" fails as too short, while "abcdef" fails only if the
        /// confirm box differs.
        /// </summary>
        private bool CheckPasswords()
        {
            if (ExistingUserMode)
                return true;

            if (txtPassword.Text.Length < LoginHelper.MinPasswordLength && txtPassword.Text.Length > 0)
            {
                // Only this branch forces the status label visible. The other branches change just
                // its text and colour.
                lblPasswordStatus.Visible = true;
                lblPasswordStatus.Text = String.Format(Client.Properties.strings.LoginForm_Password_too_short__min__0__chars_, LoginHelper.MinPasswordLength);
                lblPasswordStatus.ForeColor = System.Drawing.Color.DarkRed;

                return false;
            }
            else if (txtPassword.Text == txtConfirmPassword.Text)
            {
                lblPasswordStatus.Text = "";
                lblPasswordStatus.ForeColor = System.Drawing.SystemColors.ControlText;

                return true;
            }
            else
            {
                lblPasswordStatus.Text = Properties.strings.LoginForm_Passwords_do_not_match;
                lblPasswordStatus.ForeColor = System.Drawing.Color.DarkRed;

                return false;
            }
        }

        /// <summary>
        /// Runs on every edit of the four text boxes. While the password is empty, Enabled is left
        /// as it was.
        /// </summary>
        private void LoginDetailsChanged(object sender, EventArgs e)
        {
            if (this.txtPassword.Text.Length > 0)
                this.btnLoginRegister.Enabled = CheckPasswords() || this.radioGroup1.SelectedIndex == 1;
        }

        /// <summary>
        /// Setting this changes SelectedIndex, which raises SelectedIndexChanged when the index
        /// actually changes, and that handler rebuilds the layout.
        /// </summary>
        public bool ExistingUserMode
        {
            get { return radioGroup1.SelectedIndex == 1; }
            set
            {
                if (value)
                    radioGroup1.SelectedIndex = 1;
                else
                    radioGroup1.SelectedIndex = 0;
            }
        }

        private void LoginForm_Shown(object sender, EventArgs e)
        {
            // Each time the dialog is shown it switches to existing-user mode. If a username was
            // preset, focus goes straight to the password.
            ExistingUserMode = true;
            
            if (this.txtUsername.Text.Length > 0)
                txtPassword.Focus();
            else
                txtUsername.Focus();
        }

        /// <summary>
        /// Any exception from either path is turned into a message by HandleWsException and shown
        /// as a warning, and the form stays open.
        /// </summary>
        private void btnLoginRegister_Click(object sender, EventArgs e)
        {
            try
            {
                if (ExistingUserMode)
                    Login();
                else
                    Register();
            }
            catch (Exception ex)
            {
                var msg = ExceptionHandler.HandleWsException(ex);
                XtraMessageBox.Show(msg, Client.Properties.strings.LoginForm_Cannot_log_in, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Checks run in the order username, password, email. The first failure is shown and focus
        /// moves to that field, and the service is called only when all three pass.
        /// </summary>
        private void Register()
        {
            string error;

            if (!LoginHelper.ValidUsername(txtUsername.Text, out error))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(error, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtUsername.Focus(); 
            }
            else if (!LoginHelper.ValidPassword(txtPassword.Text, out error))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(error, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtPassword.Focus();
            }
            else if (!LoginHelper.ValidEmail(txtEmail.Text, out error))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(error, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtEmail.Focus();
            }
            else
            {
                // Registers with the not-logged-in session info, an empty fifth argument and the
                // client's current version.
                var newUserStatus = RebelService.RegisterNewSubscriber(MainForm.SessionInfoNotLoggedIn, txtUsername.Text, txtPassword.Text, txtEmail.Text, string.Empty, MainForm.Instance.CurrentVersion);

                // Each failure status shows its own message and focuses the field to correct.
                // Statuses not listed here do nothing.
                switch (newUserStatus)
                {
                    case RegisterStatus.Ok:
                        // The form is hidden while the follow-up login and the account-created
                        // dialog run.
                        Hide();
                        ShowSuccessfulRegistration();
                        break;
                    case RegisterStatus.UsernameInvalid:
                        XtraMessageBox.Show(Properties.strings.LoginForm_Username_is_invalid);
                        txtUsername.Focus();
                        break;
                    case RegisterStatus.UsernameNotAvailable:
                        XtraMessageBox.Show(Properties.strings.LoginForm_Username_is_not_available__Please_choose_another_);
                        txtUsername.Focus();
                        break;
                    case RegisterStatus.EmailFormatInvalid:
                        XtraMessageBox.Show(Properties.strings.LoginForm_Email_format_is_not_valid);
                        txtEmail.Focus();
                        break;
                    case RegisterStatus.EmailInUse:
                        XtraMessageBox.Show(Properties.strings.LoginForm_Email_is_already_registered_to_another_account_);
                        txtEmail.Focus();
                        break;
                    case RegisterStatus.PasswordInvalid:
                        XtraMessageBox.Show(Properties.strings.LoginForm_Password_format_is_invalid);
                        txtPassword.Focus();
                        break;
                    case RegisterStatus.IPUsedBefore:
                        XtraMessageBox.Show(string.Format(Properties.strings.LoginForm_Ip_Used_Before, Properties.strings.SupportEmail));
                        btnCancel.Focus();
                        break;
                    case RegisterStatus.InternalError:
                        XtraMessageBox.Show(Properties.strings.LoginForm_There_was_an_error_on_the_server_when_registering_account__Try_again_or_contact_support_);
                        break;
                }
            }
        }

        private void ShowSuccessfulRegistration()
        {
            LoginAfterRegistration();

            // LoginAfterRegistration sets this status when its login throws. The application then
            // exits instead of continuing with an empty session.
            if (MainForm.Instance.SessionState.Status == StatusEnum.InternalError)
            {
                XtraMessageBox.Show(string.Format(strings.LoginForm_Error_when_logging_in_after_registration), strings.LoginForm_Login_failed, MessageBoxButtons.OK);
                Application.Exit();

                return;
            }

            var accountForm = new AccountInfoForm();
            // The account-created dialog is owned by this form and receives the new session's
            // expiry date.
            var existing = accountForm.ShowAccountCreated(this, MainForm.Instance.SessionState.ExpiryDate);

            // A Cancel here requests application exit, but DialogResult and the loop mode below
            // are still set either way.
            if (existing == DialogResult.Cancel)
                Application.Exit();

            DialogResult = DialogResult.OK;
            MainForm.Instance.ClientLoopMode = MainForm.LoopMode.GetArbs;
        }

        private void LoginAfterRegistration()
        {
            try
            {
                // The password is encrypted with a SimpleAES instance built from the username
                // before LoginClient is called. The returned session replaces MainForm's session,
                // and its currency rates are applied.
                RebelService<Client.Service.IFeedService>.Use(rebelService =>
                {
                    //Crypt password
                    var aes = new SimpleAES(txtUsername.Text);

                    string encryptedMasterPw = aes.EncryptToString(txtPassword.Text);

                    //Log-in client
                    MainForm.Instance.SessionState = rebelService.LoginClient(MainForm.SessionInfoNotLoggedIn, txtUsername.Text, encryptedMasterPw);

                    CurrencyHandler.UpdateCurrencyRates(MainForm.Instance.SessionState.CurrencyRates);                    
                });
                
                // A successful login returns here, so the fallback session below is only created
                // after an exception.
                return;
            }
            catch (Exception ex)
            {
                var msg = ExceptionHandler.HandleWsException(ex);
                XtraMessageBox.Show(msg, strings.LoginForm_Cannot_log_in, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Replaces the session with a fresh one marked InternalError, which
            // ShowSuccessfulRegistration checks right after this call.
            MainForm.Instance.SessionState = new SessionState();
            MainForm.Instance.SessionState.Status = StatusEnum.InternalError;

            return;
        }

        private void Login()
        {
            string error;

            // Only the username is checked locally. The password goes to the server unvalidated.
            if (!LoginHelper.ValidUsername(txtUsername.Text, out error))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(this, error, "", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // Login can run while the form is hidden, so it is shown again before focusing the
                // field.
                if (!Visible)
                    Show();

                txtUsername.Focus();

                return;
            }            

            // The username and password are written to Settings.Current before
            // MainForm.Instance.Login is called.
            Settings.Current.LoginUsername = this.txtUsername.Text;
            Settings.Current.SessionMasterPW = Password;
            
            string message = string.Empty;
            
            var suc = MainForm.Instance.Login(true, out message);

            if (suc == false)
            {
                // A failure with a message keeps the form open. A failure without a message
                // returns silently unless the session still reports Ok, in which case execution
                // falls through.
                if (message != string.Empty)
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(this, message, Properties.strings.LoginForm_Problem_logging_in, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    if (!Visible)
                        Show();

                    return;
                }
                else if(MainForm.Instance.SessionState == null || MainForm.Instance.SessionState.Status != StatusEnum.Ok)
                {
                    return;
                }
            }

            // An expired account still counts as a successful login for the caller. Any other
            // status closes the form without DialogResult OK.
            if (MainForm.Instance.SessionState.Status == StatusEnum.Ok || MainForm.Instance.SessionState.Status == StatusEnum.AccountExpired)
            {
                MainForm.Instance.ClientLoopMode = MainForm.LoopMode.GetArbs;
                DialogResult = DialogResult.OK;
            }

            Close();
        }

        private void txt_Enter(object sender, EventArgs e)
        {
            // The cast assumes the sender is a TextEdit, which holds for the four boxes this
            // handler is wired to.
            var control = (DevExpress.XtraEditors.TextEdit)sender;
            control.SelectAll();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult res = DialogResult.OK;

            // Only in register mode (index 0) is the user asked to confirm, with the second button
            // as default. In existing-user mode the form closes directly.
            if (radioGroup1.SelectedIndex == 0)
            {
                res = DevExpress.XtraEditors.XtraMessageBox.Show(Client.Properties.strings.LoginForm_Requires_registered_user,
                    Client.Properties.strings.LoginForm_Exit_program_, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
            }

            if (res == DialogResult.OK)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        private void radioGroup1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ExistingUserMode)
            {
                lblUsername.Visible = true;
                txtUsername.Visible = true;
                lblPassword.Visible = true;
                txtPassword.Visible = true;
                txtConfirmPassword.Visible = false;
                lblConfirmPassword.Visible = false;
                lblPasswordStatus.Visible = false;
                chkRememberPassword.Visible = true;
                lblEmail.Visible = false;
                txtEmail.Visible = false;
                lblNewsletter.Visible = false;

                // The panel is cut off 8 pixels below the last visible control: the remember
                // checkbox here, or the newsletter label in register mode.
                flowLayoutPanel1.Height = chkRememberPassword.Location.Y + chkRememberPassword.Height + 8;

                btnLoginRegister.Text = strings.LoginForm_Login;
                // Login mode always enables the button. Register mode enables it only when
                // CheckPasswords passes.
                btnLoginRegister.Enabled = true;
            }
            else
            {
                lblUsername.Visible = true;
                txtUsername.Visible = true;
                lblPassword.Visible = true;
                txtPassword.Visible = true;
                txtConfirmPassword.Visible = true;
                lblConfirmPassword.Visible = true;
                lblPasswordStatus.Visible = true;
                chkRememberPassword.Visible = true;
                lblEmail.Visible = true;
                txtEmail.Visible = true;
                lblNewsletter.Visible = true;

                btnLoginRegister.Text = strings.LoginForm_Register + " && " + strings.LoginForm_Login;
                flowLayoutPanel1.Height = lblNewsletter.Location.Y + lblNewsletter.Height + 8;

                btnLoginRegister.Enabled = CheckPasswords();
            }

            // Form height is the panel's bottom plus the caption, margins and proxy button. For
            // example, with panel Y 40, panel height 150, caption 23, bottom margin 3, button
            // height 25 and button margins of 3: 20+3+23+40+150+25+6+6 = 273.
            Height = 20 + Margin.Bottom + SystemInformation.CaptionHeight + flowLayoutPanel1.Location.Y + flowLayoutPanel1.Height
                + btnProxy.Height + btnProxy.Margin.Top * 2 + btnProxy.Margin.Bottom * 2;
        }

        private void txt_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Return calls the click handler directly with null EventArgs, whether or not the
            // button is enabled. The handler never reads e.
            if (e.KeyChar == (char)Keys.Return)
                btnLoginRegister_Click(sender, null);
        }

        private void linkForgot_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the user-options page for this application's code in a browser; the two false
            // flags are passed unchanged.
            var url = Constants.URLs.UserOptions(Program.ApplicationCode);

            OpenWebPage.OpenWebPageAsync(url, false, false);
        }

        private void btnProxy_Click(object sender, EventArgs e)
        {
            // Opens the proxy settings dialog; the login form itself keeps no proxy state.
            ClientProxy.ConfigureProxySettings();
        }

        private void cmbLanguage_ValueChanged(object sender, EventArgs e)
        {
            // Only a change reported by the picker prompts the user. Answering No leaves the
            // picker's new value in place without restarting.
            if (cmbLanguage.LanguageHasChanged)
            {
                DialogResult result = DevExpress.XtraEditors.XtraMessageBox.Show(strings.LoginForm_Changing_languange_requires_a_restart_of +
                    " " + strings.ValnoLor + ". " + strings.LoginForm_Restart_now_, strings.LoginForm_Restart_to_change_languange, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // If the User wants to restart.
                if (result == DialogResult.Yes)
                {
                    // Restart the application
                    try
                    {
                        Application.Restart();
                    }
                    catch (Exception ex)
                    {
                        // If the restart throws, the error is logged and the user is asked to
                        // restart by hand.
                        Log.Print(ex.ToString(), LogLevel.Error);
                        XtraMessageBox.Show("Please restart " + strings.ValnoLor);
                    }
                }
            }
        }
    }
}
