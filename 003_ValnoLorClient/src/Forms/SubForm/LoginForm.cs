/*
 * Runs a dialog that either signs an existing user in or registers a new account and then signs it
 * in, chosen by radioGroup1 (index 1 for login, index 0 for register). Each selection change shows
 * or hides the register-only fields and resizes the form. The main button goes to Login or
 * Register. Both paths end by setting MainForm.Instance.ClientLoopMode and DialogResult.OK on the
 * form. Session state and credentials move through MainForm.Instance and Settings.Current rather
 * than being returned. Cancel, the forgot-password link, the proxy button and the language picker
 * each have their own handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ValnoLor.Calculate.Common;
using ValnoLor.Client.Core;
using ValnoLor.Client.Properties;
using ValnoLor.Client.Service;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Forms.SubForm
{
    public partial class LoginForm : XtraForm
    {
        public LoginForm()
        {
            InitializeComponent();
            // btnCancel_Click asks first in register mode; the button's own Cancel (the designer's, and
            // CancelButton's) would close the form whatever the answer.
            btnCancel.DialogResult = DialogResult.None;
            Icon = ValnoLor.Client.Properties.ResourcesHelper.Icon;

            // Both Text and EditValue are cleared, so the password box starts empty whichever
            // property the editor reads.
            txtPassword.Text = "";
            txtPassword.EditValue = "";
            // Starts with the login wording, the same text SetLoginMode applies.
            lblUsername.Text = strings.LoginForm_Username_or_Email;
            
        }
        private void LoginForm_Load(object sender, EventArgs e)
        {
            // An Auto language setting is turned into a concrete language code and written back to
            // Settings.Current before the picker receives it.
            if (Settings.Current.Language == ValnoLor.Common.Localization.Auto)
                Settings.Current.Language = ValnoLor.Common.Localization.Languages.Get(Settings.Current.Language).Code;

            cmbLanguage.Language = Settings.Current.Language;            

            //move form up to the front
            BringToFront();
            Focus();
        }
        /// <summary>
        /// Reads the remember-password checkbox as it is at the moment of the call.
        /// </summary>
        public bool SavePassword { get { return chkRememberPassword.Checked; } }

        public string Username
        {
            get { return txtUsername.Text; }
            set { txtUsername.Text = value; }
        }

        public string Password { get { return txtPassword.Text; } }

        /// <summary>
        /// In login mode there is nothing to confirm, so the check passes. In register mode a
        /// password of 1 to MinPasswordLength-1 characters is rejected first. If the minimum were
        /// 6, "abc" fails here and never reaches the match test. An empty password skips the length
        /// test and passes only when the confirmation is also empty. Each branch updates
        /// lblPasswordStatus text and colour.
        /// </summary>
        bool CheckPasswords()
        {            
            if (ExistingUserMode)
                return true;
            else if (txtPassword.Text.Length < LoginHelper.MinPasswordLength && txtPassword.Text.Length > 0)
            {
                lblPasswordStatus.Visible = true;
                lblPasswordStatus.Text = string.Format(strings.LoginForm_Password_too_short__min__0__chars_, LoginHelper.MinPasswordLength);
                lblPasswordStatus.ForeColor = Color.DarkRed;
                return false;
            }
            else if (txtPassword.Text == txtConfirmPassword.Text)
            {
                lblPasswordStatus.Text = "";
                lblPasswordStatus.ForeColor = SystemColors.ControlText;
                return true;
            }
            else
            {
                lblPasswordStatus.Text = strings.LoginForm_Passwords_do_not_match;
                lblPasswordStatus.ForeColor = Color.DarkRed;
                return false;
            }
        }

        /// <summary>
        /// Runs only while the password is non-empty, so clearing it leaves the button in whatever
        /// enabled state it last had.
        /// </summary>
        void LoginDetailsChanged(object sender, EventArgs e)
        {
            if (txtPassword.Text.Length > 0) //if password not empty when user tries again
                btnLoginRegister.Enabled = CheckPasswords() || radioGroup1.SelectedIndex == 1;
        }

        /// <summary>
        /// Setting this changes radioGroup1's index, and the form is reconfigured through
        /// radioGroup1_SelectedIndexChanged, not here.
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

        /// <summary>
        /// The form is put into login mode on every show, whatever mode it was left in.
        /// </summary>
        private void LoginForm_Shown(object sender, EventArgs e)
        {            
            //sets Login mode by default
            ExistingUserMode = true;
            
            //set focus on what we're missing. Username or password.
            if (txtUsername.Text.Length > 0)
                txtPassword.Focus();
            else
                txtUsername.Focus();
        }

        private void btnLoginRegister_Click(object sender, EventArgs e)
        {            
            // Any exception from either path is turned into a message box and the form stays open
            // for another try.
            try {
                if (ExistingUserMode)
                    Login();
                else
                    Register();
            } catch (Exception ex) {
                string exMessage = ExceptionHandler.HandleWsException(ex);
                XtraMessageBox.Show(exMessage,
                    strings.LoginForm_Cannot_log_in, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// The email is checked, then the password. Each check shows its message and focuses the
        /// field that failed, and the server is called only when both pass. Each server status
        /// listed has its own message and focus target. ServerError leaves focus where it is, and a
        /// status not listed does nothing.
        /// </summary>
        void Register()
        {
            string message;
            if (!LoginHelper.ValidEmail(txtUsername.Text, out message))
            {
                XtraMessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtUsername.Focus();
            }
            else if (!LoginHelper.ValidPassword(txtPassword.Text, out message))
            {
                XtraMessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtPassword.Focus();
            }
            else
            {
                RegisterResult registerResult = RebelService.
                    RegisterNewUser(MainForm.SessionInfoNotLoggedIn, txtUsername.Text, txtPassword.Text, string.Empty);

                switch (registerResult.Status)
                {
                    // The form is hidden before ShowSuccessfulRegistration runs.
                    case RegisterStatus.Ok: Hide(); //hide this form if it's visible so the SuccessForm doesn't have to share space
                        ShowSuccessfulRegistration();
                        break;
                    case RegisterStatus.UsernameInvalid:
                        XtraMessageBox.Show(strings.LoginForm_Username_is_invalid);
                        txtUsername.Focus();
                        break;
                    case RegisterStatus.UsernameExists:
                        XtraMessageBox.Show(strings.LoginForm_Username_is_not_available__Please_choose_another_);
                        txtUsername.Focus();
                        break;
                    case RegisterStatus.EmailInvalid:
                        XtraMessageBox.Show(strings.LoginForm_Email_format_is_not_valid);
                        txtUsername.Focus();
                        break;
                    case RegisterStatus.EmailExists:
                        XtraMessageBox.Show(strings.LoginForm_Email_is_already_registered_to_another_account_);
                        txtUsername.Focus();
                        break;
                    case RegisterStatus.PasswordInvalid:
                        XtraMessageBox.Show(strings.LoginForm_Password_format_is_invalid);
                        txtPassword.Focus();
                        break;
                    case RegisterStatus.IpPreviouslyUsed:
                        XtraMessageBox.Show(string.Format(strings.LoginForm_Ip_Used_Before, strings.SupportEmail));
                        btnCancel.Focus();
                        break;
                    case RegisterStatus.ServerError:
                        XtraMessageBox.Show(
                            strings.LoginForm_There_was_an_error_on_the_server_when_registering_account__Try_again_or_contact_support_);
                        break;
                }

            }
        }

        //called after succesful registration, logs the new user in
        void ShowSuccessfulRegistration()
        {
            // LoginAfterRegistration does not throw; it reports failure by setting an
            // InternalError session state, which is tested here and ends the application.
            LoginAfterRegistration();
            if (MainForm.Instance.SessionState.Status == StatusEnum.InternalError)
            {
                XtraMessageBox.Show(
                    string.Format(strings.
                                      LoginForm_Error_when_logging_in_after_registration),
                    strings.LoginForm_Login_failed, MessageBoxButtons.OK);
                Application.Exit();
                return;
            }

            //AccountInfo instead of SuccessForm
            var accountInfoForm = new AccountInfoForm();
            // The account-created dialog is owned by this form and shows the expiry date of the
            // session just obtained.
            DialogResult dr = accountInfoForm.ShowAccountCreated(this, MainForm.Instance.SessionState.ExpiryDate);
            if (dr == DialogResult.Cancel)//form were closed with [X]
                Application.Exit();

            // When this form is shown modally, setting DialogResult ends it and reports success to
            // the caller.
            DialogResult = DialogResult.OK;

            //Show the rest if no error
            MainForm.Instance.ClientLoopMode = MainForm.LoopMode.GetArbs;

        }

        void LoginAfterRegistration()
        {
            try
            {
                // The login runs inside the service callback: the not-logged-in session info gets
                // the typed username, and the returned session replaces MainForm's SessionState.
                // Currency rates are then refreshed from that new session.
                RebelService<IFeedService>.Use(rebelService =>
                {
                    SessionInfo si = MainForm.SessionInfoNotLoggedIn;
                    si.Username = txtUsername.Text;
                    MainForm.Instance.SessionState = rebelService.Login(si, txtPassword.Text);
                    CurrencyHandler.UpdateCurrencyRates(MainForm.Instance.SessionState.CurrencyRates);
                });
            }
            catch (Exception e)
            {
                string exMessage = ExceptionHandler.HandleWsException(e);
                XtraMessageBox.Show(exMessage,
                    strings.LoginForm_Cannot_log_in, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Any exception becomes an InternalError session state so
                // ShowSuccessfulRegistration can detect failure without a try block of its own.
                MainForm.Instance.SessionState = new SessionState {Status = StatusEnum.InternalError};
            }
        }

        void Login()
        {
            string message;
            // Input is accepted if it is either a valid username or a valid email. When both
            // checks fail, message holds the email validator's text, because the second call
            // overwrites it.
            if (!LoginHelper.ValidUsername(txtUsername.Text,out message) 
                && !LoginHelper.ValidEmail(txtUsername.Text, out message))
            {
                XtraMessageBox.Show(this, message, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Login can run while the form is hidden, so it is shown again for the user to fix
                // the entry.
                if (!Visible)
                    Show();
                txtUsername.Focus();
            }
            else
            {
                // The typed credentials are written to Settings.Current before
                // MainForm.Instance.Login is called.
                Settings.Current.LoginUsername = txtUsername.Text;
                Settings.Current.SessionMasterPW = Password;
                string error = string.Empty;
                bool loginSucceeded = MainForm.Instance.Login(true, out error);
                //things failed
                if (!loginSucceeded)
                {
                    // A non-empty error is shown and the form stays open.
                    if (error != string.Empty)
                    {
                        XtraMessageBox.Show(this, error, strings.LoginForm_Problem_logging_in,
                                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        if (!Visible)
                            Show();
                        return;
                    }

                    // With no error text, a failed login counts as success only if the session
                    // status is Ok; otherwise the form silently stays open.
                    if(!(MainForm.Instance.SessionState != null && MainForm.Instance.SessionState.Status == StatusEnum.Ok))
                        return;
                    loginSucceeded = true;
                }
                if (loginSucceeded)
                {
                    // Ok and AccountExpired both let the client continue. Any other status still
                    // closes the form, but without DialogResult.OK, so a modal caller does not get
                    // a success result.
                    if (MainForm.Instance.SessionState.Status == StatusEnum.Ok || MainForm.Instance.SessionState.Status == StatusEnum.AccountExpired)
                    {
                        
                        MainForm.Instance.ClientLoopMode = MainForm.LoopMode.GetArbs;
                        DialogResult = DialogResult.OK;
                    }

                    Close();
                }
            }
        }

        private void txt_Enter(object sender, EventArgs e)
        {
            var txt = (TextEdit) sender;
            // All text is selected on entry, so typing replaces what was there.
            txt.SelectAll();
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult dr = DialogResult.OK; //arbitrary value, not cancel
            // In login mode dr keeps its initial OK and the form closes at once. In register mode
            // the Cancel button of the prompt is the default.
            if (radioGroup1.SelectedIndex == 0) //avoid users pressing cancel instead of radio button/register
                dr = XtraMessageBox.Show(strings.LoginForm_Requires_registered_user, strings.LoginForm_Exit_program_,
                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
            if (dr == DialogResult.OK)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        private void radioGroup1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ExistingUserMode)//user wants to login to an account
                SetLoginMode();
            else
                SetRegisterMode();

            // The mode is set first because SetLoginMode and SetRegisterMode resize
            // flowLayoutPanel1, which this sum reads. For example, a margin of 3, a caption of 23,
            // the panel at Y=40 with height 150, and btnProxy 23 high with margins of 3 give
            // 20+3+23+40+150+23+6+6 = 271.
            Height = 20
                     + Margin.Bottom
                     + SystemInformation.CaptionHeight
                     + flowLayoutPanel1.Location.Y
                     + flowLayoutPanel1.Height
                     + btnProxy.Height
                     + btnProxy.Margin.Top * 2
                     + btnProxy.Margin.Bottom * 2;
        }

        void SetRegisterMode()
        {
            // In register mode the username box asks for an email, which Register checks with
            // ValidEmail.
            lblUsername.Text = strings.LoginForm_Email;
            lblUsername.Visible = true;
            txtUsername.Visible = true;
            lblPassword.Visible = true;
            txtPassword.Visible = true;
            txtConfirmPassword.Visible = true;
            lblConfirmPassword.Visible = true;
            lblPasswordStatus.Visible = true;
            chkRememberPassword.Visible = true;
            lblNewsletter.Visible = true;

            // The ampersand is written doubled so the caption shows one instead of treating it as
            // a mnemonic prefix.
            btnLoginRegister.Text = strings.LoginForm_Register + " && " + strings.LoginForm_Login;

            // The panel ends 8 pixels below the newsletter label, the last control it holds.
            flowLayoutPanel1.Height = lblNewsletter.Location.Y + lblNewsletter.Height + 8;

            //check invalid passwords
            btnLoginRegister.Enabled = CheckPasswords();
            linkForgot2.Visible = false;
        }

        void SetLoginMode()
        {
            lblUsername.Text = strings.LoginForm_Username_or_Email;
            lblUsername.Visible = true;
            txtUsername.Visible = true;
            lblPassword.Visible = true;
            txtPassword.Visible = true;
            txtConfirmPassword.Visible = false;
            lblConfirmPassword.Visible = false;
            lblPasswordStatus.Visible = false;
            chkRememberPassword.Visible = true;
            lblNewsletter.Visible = false;

            // Cutting the panel 8 pixels below the checkbox leaves the status and newsletter
            // labels, which follow it in the flow, outside the visible area.
            flowLayoutPanel1.Height = chkRememberPassword.Location.Y + chkRememberPassword.Height + 8;
            btnLoginRegister.Text = strings.LoginForm_Login;
            // The button is enabled unconditionally because CheckPasswords always passes in login
            // mode.
            btnLoginRegister.Enabled = true;
            linkForgot2.Visible = true;
        }

        private void txt_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in any of the three text boxes acts as the main button, but only while it is
            // enabled. The handler does not use the null event args it is passed.
            if (e.KeyChar == (char) (Keys.Return) && btnLoginRegister.Enabled)
                btnLoginRegister_Click(sender, null);
        }

        private void linkForgot_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the user options page for this application's code.
            OpenWebPage.OpenWebPageAsync(URLs.UserOptions(Program.ApplicationCode), false, false);
        }

        private void btnProxy_Click(object sender, EventArgs e)
        {
            // Proxy setup is left entirely to ClientProxy.
            ClientProxy.ConfigureProxySettings();
        }

        void cmbLanguage_ValueChanged(object sender, EventArgs e)
        {
            // The prompt appears only when the picker reports a real change of language.
            if(cmbLanguage.LanguageHasChanged)
            {
                DialogResult dr = XtraMessageBox.Show(strings.LoginForm_Changing_languange_requires_a_restart_of + " " +
                                                      strings.ValnoLor + ". " +
                                                      strings.LoginForm_Restart_now_,
                                                      strings.LoginForm_Restart_to_change_languange,
                                                      MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if(dr == DialogResult.Yes)
                {
                    try
                    {
                        // After Application.Restart the handler returns at once.
                        Application.Restart();
                        return;
                    }catch(Exception ex)
                    {
                        // If the restart throws, the error is logged and the user is asked to
                        // restart by hand.
                        Log.Print( ex.ToString(), ValnoLor.Logging.LogLevel.Error);
                        XtraMessageBox.Show("Please restart " + strings.ValnoLor);
                    }
                }
            }
        }
    }
}
