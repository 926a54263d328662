/*
 * Presents an options page for account details, login security and display preferences. It copies
 * the shared settings object into the editors and shows the current session's subscription state.
 * Edited values go back to settings when SaveSettings runs. The constructor builds the controls,
 * validation rules and currency list. The Load handler then runs LoadSettings and only afterwards
 * sets Ready, so handlers ignore the selections LoadSettings makes. Currency and rounding changes
 * are confirmed and saved at once. Credential edits set detailsChanged, which makes SaveSettings
 * re-encrypt bookmaker login info with the session master password, prompting for one when it is
 * empty.
 */
namespace ValnoLor.Client.Forms.Options
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using ValnoLor.AutoSurf;
    using ValnoLor.Calculate.Common.Currency;
    using ValnoLor.Client.Core;
    using ValnoLor.Client.Forms.SubForm;
    using ValnoLor.Client.Service;
    using ValnoLor.Common;
    using ValnoLor.Common.Constants;
    using ValnoLor.Encryption;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.DXErrorProvider;
    using ValnoLor.Calculate.Common;
    using System.Drawing;
    using Constants = ValnoLor.Common.Constants;

    /// <summary>
    /// Options page whose load, validate and save overrides are the entry points; the event
    /// handlers below keep settings and labels in step with the editors.
    /// </summary>
    public class OptionsUser : OptionsPage
    {
        /// <summary>
        /// The Load handler joins the first two entries into the security radio group's tooltip.
        /// </summary>
        private static string[] securityDescription = new[]{Client.Properties.strings.OptionsUser_Security1, Client.Properties.strings.OptionsUser_Security2, Client.Properties.strings.OptionsUser_Security3};
        /// <summary>
        /// Captured once at construction; LoadSettings reads from it, and SaveSettings and the
        /// immediate-save handlers write to it.
        /// </summary>
        private Properties.Settings current = Properties.Settings.Current;
        /// <summary>
        /// Set when the security level, login password or master password changes; SaveSettings
        /// reads it to decide whether bookmaker login info must be re-encrypted.
        /// </summary>
        private bool detailsChanged;
        /// <summary>
        /// False until the Load handler has filled the editors; the security, currency and rounding
        /// handlers return early while it is false, so programmatic selections raise no prompts and
        /// mark nothing changed.
        /// </summary>
        private bool Ready = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="OptionsUser" /> class.
        /// </summary>
        public OptionsUser()
        {
            // Must run first, because every call below touches controls it creates.
            InitializeComponent();
            InitValidationRules();
            // Must run before LoadSettings and SaveSettings, which cast the combo's items to
            // CurrencyItem.
            InitCurrencies();
            InitVisibleOptions();
            lblVersion.Text = MainForm.Instance.VersionFull;
        }

        private void InitVisibleOptions()
        {
            // Exactly one of the two panels is shown: stake sizing when Program.IsVB is true,
            // total stake otherwise.
            panelStakeSizing.Visible = Program.IsVB;
            panelTotalStake.Visible = !Program.IsVB;
        }

        /// <summary>
        /// Called when [load].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OptionsForm_Load(object sender, EventArgs e)
        {
            // Runs while Ready is still false, so the SelectedIndexChanged events it triggers do
            // not prompt or set detailsChanged.
            LoadSettings();
            string toolTip = Client.Properties.strings.OptionsUser_Remember_password + ": " + securityDescription[0] +
                              "\r\n\r\n" + Client.Properties.strings.OptionsUser_Password_at_startup + ": " + securityDescription[1];
            radioGroup1.ToolTip = toolTip;
            comboRounding.ToolTip = Client.Properties.strings.Default_rounding;

            ShowUserInfo();

            Ready = true;
        }

        private void InitCurrencies()
        {
            cmbCurrency.Properties.Items.Clear();
            cmbCurrency.Properties.Items.AddRange(
                CurrencyConverter.KnownCurrencies.Select(
                    i => new CurrencyConverter.CurrencyItem { Code = i.Key, Name = i.Value }).ToList());

            // Sorting means index 0, the fallback in LoadSettings, is the first currency in sorted
            // order.
            cmbCurrency.Properties.Sorted = true;
        }

        private void ShowUserInfo()
        {
            // A null session, or a status of InvalidLogin or Unknown, takes the else branch and
            // shows the not-logged-in text in dark red.
            SessionState state = MainForm.Instance.SessionState;

            if (state != null && state.Status != StatusEnum.InvalidLogin && state.Status != StatusEnum.Unknown)
            {
                // The two branches use separate text sets chosen by application code. Paid mode is
                // tested first, so any paid service gets the subscriber text; an unlisted service
                // shows its enum name.
                if (ApplicationCode.IsMB(state.ApplicationCode))
                {
                    //matchedbetting
                    if (state.SubscribedService.IsPaidMode())
                        lblSubscriptionType.Text = Client.Properties.strings.OptionsUser_MatchedBetting_Subscription;
                    else if (state.SubscribedService == ServiceEnum.FreeUser)
                        lblSubscriptionType.Text = Client.Properties.strings.OptionsUser_MatchedBetting_Free;
                    else
                        lblSubscriptionType.Text = state.SubscribedService.ToString();
                }
                else
                {
                    //valuebetting
                    if (state.SubscribedService.IsPaidMode())
                        lblSubscriptionType.Text = Client.Properties.strings.UserDescription_Subscriber;
                    else if (state.SubscribedService == ServiceEnum.FreeUser)
                        lblSubscriptionType.Text = Client.Properties.strings.UserDescription_FreeUser;
                    else if (state.SubscribedService == ServiceEnum.LiteUser)
                        lblSubscriptionType.Text = Client.Properties.strings.OptionsUser_ShowUserInfo_Lite;
                    else
                        lblSubscriptionType.Text = state.SubscribedService.ToString();
                }
                
                // The admin marker is appended after the subscription text, whichever branch set
                // it.
                if (state.Admin) lblSubscriptionType.Text += " (" + Client.Properties.strings.UserDescription_Admin + ")";
                btnManageAccount.Text = Client.Properties.strings.OptionsUser_Manage_account;
                // Only paid users get the extend caption; otherwise the button keeps its designer
                // text.
                if (state.SubscribedService.IsPaidMode()) btnSubscribe.Text = Client.Properties.strings.OptionsUser_Extend;

                // DateTime.MinValue means no expiry is known, so a single space blanks the label.
                if (state.ExpiryDate == DateTime.MinValue)
                    lblExpires.Text = " ";
                else
                {
                    try
                    {
                        // The stored expiry is in CET and is converted to the main form's local
                        // zone; timeZonePicker1_ValueChanged calls this method again so the
                        // conversion is redone after a zone change.
                        DateTime utcExp = TimeZoneHelper.ConvertCETToLocal(state.ExpiryDate, MainForm.Instance.GetLocalTimeZone());

                        // A past expiry is shown as relative "ago" text, a future one as a
                        // formatted date.
                        if (utcExp < DateTime.Now)
                        {
                            lblExpires.Text = StringHelper.SmartDateTimeAgo(utcExp);
                        }
                        else
                        {
                            lblExpires.Text = StringHelper.SmartDate(utcExp, true);
                        }
                    }
                    catch
                    {
                        // Any exception in the conversion or formatting falls back to the raw CET
                        // value with a " CET" suffix.
                        lblExpires.Text = state.ExpiryDate.ToString(Constants.Format.DATE_YMDHM) + " CET";
                    }
                }
                lblEmail.Text = state.Email;

                lblSubscriptionType.ForeColor = SystemColors.ControlText;
            }
            else
            {
                lblSubscriptionType.Text = Client.Properties.strings.OptionsUser_Not_logged_in;
                lblSubscriptionType.ForeColor = Color.DarkRed;
            }
        }

        /// <summary>
        /// Shows the set-password dialog. On OK it stores the entry as the session master password,
        /// and at security level 0 it also stores the DPAPI-encrypted login password and shows it
        /// in the password box, then returns true. On cancel it returns false with nothing changed.
        /// The loop ends after the first dialog either way.
        /// </summary>
        private bool ChangeMasterPassword()
        {
            using (var setPasssword = new SetPasswordForm())
            {
                bool restart = true;

                while (restart)
                {
                    if (setPasssword.ShowDialog() == DialogResult.OK)
                    {
                        Properties.Settings.Current.SessionMasterPW = setPasssword.Password;

                        // Level 0 is the level at which the login password is kept, matching
                        // LoadSettings, which shows it only when the level is below 1.
                        if (Properties.Settings.Current.SecurityLevel == 0)
                        {
                            Properties.Settings.Current.LoginPassword = DPAPIEncryption.EncryptString(setPasssword.Password);
                            txtPassword.Text = setPasssword.Password;
                        }

                        restart = false;
                    }
                    else
                        return false;
                }
            }

            return true;
        }

        private void radioGroup1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // LoadSettings selects the stored level before Ready is set. That selection is not a
            // user change.
            if (!Ready) return;

            // Index 0 enables the password box and refills it from the decrypted stored password;
            // any other index clears and disables it.
            if (radioGroup1.SelectedIndex == 0)
            {
                txtPassword.Enabled = true;
                txtPassword.Text = current.LoginPassword.DecryptString();
            }
            else
            {
                txtPassword.Enabled = false;
                txtPassword.Text = "";
            }

            detailsChanged = true;
            // The level is written to settings at once, so ChangeMasterPassword and SaveSettings
            // see the new value before the page is saved.
            current.SecurityLevel = radioGroup1.SelectedIndex;
        }

        /// <summary>
        /// Adds username rules in code, alongside the numeric range rules set up in
        /// InitializeComponent. Both rules are Critical, so a failing username makes
        /// ValidateSettings return false.
        /// </summary>
        private void InitValidationRules()
        {
            var notEmptyRule = new ConditionValidationRule();

            notEmptyRule.ConditionOperator = ConditionOperator.IsNotBlank;
            notEmptyRule.ErrorType = ErrorType.Critical;
            notEmptyRule.ErrorText = Client.Properties.strings.Please_enter_a_value;

            var stringLength = new StringLengthValidationRule(4);

            // The message embeds MinLength, so with 4 the user is told at least 4 characters are
            // needed.
            stringLength.ErrorText = string.Format(Client.Properties.strings.OptionsUser_Please_enter_atleast__0__characters, stringLength.MinLength);
            stringLength.ErrorType = ErrorType.Critical;

            dxValidationProvider1.SetValidationRule(txtUsername, notEmptyRule);
            dxValidationProvider1.SetValidationRule(txtUsername, stringLength);
        }

        /// <summary>
        /// Runs when focus leaves the password box. Leaving it with the same text as the session
        /// master password writes nothing; new text becomes both the session master password and
        /// the DPAPI-encrypted login password.
        /// </summary>
        private void txtPassword_Leave(object sender, EventArgs e)
        {
            //don't save changes if password not changed
            if (txtPassword.Text != Properties.Settings.Current.SessionMasterPW)
            {
                Properties.Settings.Current.SessionMasterPW = txtPassword.Text;
                Properties.Settings.Current.LoginPassword = DPAPIEncryption.EncryptString(txtPassword.Text);
                detailsChanged = true;
            }
        }

        /// <summary>
        /// Loads the settings.
        /// </summary>
        public override void LoadSettings()
        {
            // Picks the item whose Code matches the stored currency; an unknown or empty stored
            // code falls back to index 0.
            var selectedItem = cmbCurrency.Properties.Items.Cast<CurrencyConverter.CurrencyItem>().FirstOrDefault(i => i.Code == current.Currency);
            if (selectedItem != null) cmbCurrency.SelectedItem = selectedItem;
            else cmbCurrency.SelectedIndex = 0;

            // Compares each item as a decimal, so "0.50" matches a stored 0.5; if no item matches,
            // FirstOrDefault yields null and no rounding is selected.
            var rounding = comboRounding.Properties.Items.Cast<string>().FirstOrDefault(i => decimal.Parse(i) == current.StakeRounding);
            comboRounding.SelectedItem = rounding;
            
            // OddsFormat is stored 1-based and the combo is 0-based: a stored 2 selects the second
            // item, and SaveSettings adds the 1 back.
            cmbOddsFormat.SelectedIndex = current.OddsFormat - 1;
            cmbLanguage.Language = current.Language;

            // An empty time zone is replaced by the CET name and written back to settings before
            // the picker is set.
            if (Properties.Settings.Current.TimeZone == string.Empty)
                Properties.Settings.Current.TimeZone = TimeZoneHelper.CETName;

            timeZonePicker1.ZoneName = Properties.Settings.Current.TimeZone;

            // This raises SelectedIndexChanged, which Ready suppresses, so the password box is set
            // explicitly below.
            radioGroup1.SelectedIndex = current.SecurityLevel;
            
            txtUsername.Text = current.LoginUsername;

            if (current.SecurityLevel < 1)
            {
                txtPassword.Text = current.LoginPassword.DecryptString();
                txtPassword.Enabled = true;
            }
            else
            {
                txtPassword.Text = "";
                txtPassword.Enabled = false;
            }

            // The stake sizing box is not filled here; its data binding in InitializeComponent
            // supplies its value.
            txtTotalStake.Text = current.TotalStake.ToString();
            txtMaxStakePercentage.EditValue = current.MaxStakePercentage;
            chkHighContrast.Checked = current.HighContrast;
        }

        /// <summary>
        /// Validates the settings.
        /// </summary>
        /// <returns></returns>
        public override bool ValidateSettings()
        {
            // Runs every rule on the provider: total stake 1 to 999999999999, stake sizing 1 to
            // 100, max stake 1 to 100, and the username rules.
            if (!dxValidationProvider1.Validate())
                return false;

            return true;
        }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        /// <returns></returns>
        public override bool SaveSettings()
        {
            // Re-encryption happens only when credentials changed and the level is below 2.
            // Cancelling the master password prompt returns false before any field below is
            // written.
            if (detailsChanged)
            {
                if (Properties.Settings.Current.SecurityLevel < 2)
                {
                    //master pw needed
                    if (Properties.Settings.Current.SessionMasterPW.Length == 0)
                    {
                        bool ok = ChangeMasterPassword();
                        if (!ok) return false;
                    }

                    // Bookmaker login info is re-encrypted with the session master password and
                    // stored, and the loaded flag is set.
                    Properties.Settings.Current.BookmakerLoginInfo = AutoSurf.LoginInfo.Instance.EncryptLoginInfo(Properties.Settings.Current.SessionMasterPW);
                    if (!LoginInfo.Instance.IsLoaded) LoginInfo.Instance.IsLoaded = true;
                }
            }

            // The stored master password is kept only at security level 0 and cleared at any other
            // level.
            if (Properties.Settings.Current.SecurityLevel != 0) Properties.Settings.Current.MasterPassword = null;

            // The cast relies on InitCurrencies having replaced the designer's string items with
            // CurrencyItem objects.
            current.Currency = ((CurrencyConverter.CurrencyItem)cmbCurrency.SelectedItem).Code;
            current.OddsFormat = cmbOddsFormat.SelectedIndex + 1;
            current.Language = cmbLanguage.Language;
            current.TimeZone = timeZonePicker1.ZoneName;
            current.SecurityLevel = radioGroup1.SelectedIndex;
            current.LoginUsername = txtUsername.Text;
            
            // As in LoadSettings, only level 0 keeps an encrypted login password; other levels
            // store an empty string.
            if (current.SecurityLevel < 1)
            {
                current.LoginPassword = DPAPIEncryption.EncryptString(txtPassword.Text);
            }
            else
            {
                current.LoginPassword = string.Empty;
            }

            // int.Parse and decimal.Parse throw on blank or non-numeric text, so these lines
            // depend on the edit masks and range rules holding.
            current.TotalStake = int.Parse(txtTotalStake.Text);
            current.KellyStakeSizing = int.Parse(txtStakeSizing.EditValue.ToString());
            current.MaxStakePercentage = decimal.Parse(txtMaxStakePercentage.EditValue.ToString());
            current.HighContrast = chkHighContrast.Checked;

            // Persists every field set above, including those the immediate-save handlers already
            // wrote.
            current.Save();

            return true;
        }

        #region Event Handlers

        /// <summary>
        /// Handles the Click event of the btnSubscribe control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void btnSubscribe_Click(object sender, EventArgs e)
        {
            OpenWebPage.OpenSubscribePageAsync(AnalyticsCampaigns.user_options_subscribe);
        }

        /// <summary>
        /// Handles the Click event of the btnManageAccount control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void btnManageAccount_Click(object sender, EventArgs e)
        {
            AccountInfoForm.OpenUserPageAsync();
        }

        /// <summary>
        /// The currency label updates even before Ready is set. If the user answers No, the combo
        /// keeps the new choice and SaveSettings still stores it as Currency, though bookmaker
        /// currencies stay unchanged.
        /// </summary>
        private void cmbCurrency_SelectedIndexChanged(object sender, EventArgs e)
        {
            string currency = ((CurrencyConverter.CurrencyItem)cmbCurrency.SelectedItem).Code;
            lblCurrency.Text = currency;

            if (!Ready) return;

            if (
                XtraMessageBox.Show(
                    this,
                    Client.Properties.strings.OptionsUser_Change_all_bookmakers_currencies_to_ + currency + "?\r\n\r\n" + Client.Properties.strings.OptionsUser_This_change_will_be_saved_immediately_,
                    Client.Properties.strings.ValnoLor,
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                current.Currency = currency;
                current.BookmakerSettings.SetCurrencyAll(currency);
                current.Save();

                // Tells the bookmaker setup page that its settings changed under it.
                OnCrossOptionsPageChange(OptionsFormNew.OptionPageEnum.BookmakerSetup);
            }
        }

        private void linkChangePassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The target page depends on the running application code.
            OpenWebPage.OpenWebPageAsync(Constants.URLs.UserOptions(Program.ApplicationCode), false, false);
        }

        /// <summary>
        /// Handles the OpenLink event of the btnChangeMasterPassword control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="OpenLinkEventArgs"/> instance containing the event data.</param>
        private void btnChangeMasterPassword_OpenLink(object sender, OpenLinkEventArgs e)
        {
            // Only an accepted dialog marks details as changed, so a cancel leaves SaveSettings'
            // behaviour as it was.
            bool updated = ChangeMasterPassword();

            if (updated) detailsChanged = true;
        }

        /// <summary>
        /// Handles the ValueChanged event of the timeZonePicker1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void timeZonePicker1_ValueChanged(object sender, EventArgs e)
        {
            // The zone is written to settings immediately, then the expiry label is redrawn with
            // it.
            current.TimeZone = timeZonePicker1.ZoneName;

            ShowUserInfo(); //to reevalate time zones
        }

        /// <summary>
        /// Handles the ValueChanged event of the cmbLanguage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmbLanguage_ValueChanged(object sender, EventArgs e)
        {
            // The warning text is reloaded from this form's resources each time it is shown, and
            // hidden again when the picker reports no change.
            if (cmbLanguage.LanguageHasChanged) 
            {
                var resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsUser));
                resources.ApplyResources(lblLanguageWarning, "lblLanguageWarning");
                lblLanguageWarning.Visible = true;
            } else {
                lblLanguageWarning.Visible = false;
            }
        }

        private void lnkStakeSizing_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Core.OpenWebPage.OpenWebPageAsync(Properties.strings.URLs_KellyStakeSizing, false, false);
        }       

        private void lnkMaxStakePercentage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Core.OpenWebPage.OpenWebPageAsync(Properties.strings.URLs_MaxStakeRelativeToBankroll, false, false);
        }

        /// <summary>
        /// Items are decimal strings, parsed before the Ready check. SaveSettings does not write
        /// StakeRounding, so a value is stored only when this confirmation is accepted.
        /// </summary>
        private void comboRounding_SelectedIndexChanged(object sender, EventArgs e)
        {
            decimal rounding = decimal.Parse(comboRounding.SelectedItem.ToString());

            if (!Ready) return;

            if (
                XtraMessageBox.Show(
                    this,
                    "Change all bookmakers rounding to " + rounding.ToString() + "?\r\n\r\n" + Client.Properties.strings.OptionsUser_This_change_will_be_saved_immediately_,
                    Client.Properties.strings.ValnoLor,
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                current.StakeRounding = rounding;
                current.BookmakerSettings.SetRoundingAll(rounding);
                current.Save();

                OnCrossOptionsPageChange(OptionsFormNew.OptionPageEnum.BookmakerSetup);
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Owns the validation provider created in InitializeComponent and is disposed with the
        /// page.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the owned container only on an explicit dispose, not during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls, sets the numeric validation rules and their ranges,
        /// and wires every event handler above. The validation provider runs in Auto mode, so rules
        /// are checked as editors change as well as in ValidateSettings. The stake sizing box is
        /// data-bound to KellyStakeSizing with updates on property change.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsUser));
            ConditionValidationRule conditionValidationRule1 = new ConditionValidationRule();
            ConditionValidationRule conditionValidationRule2 = new ConditionValidationRule();
            ConditionValidationRule conditionValidationRule3 = new ConditionValidationRule();
            dxValidationProvider1 = new DXValidationProvider(components);
            txtTotalStake = new TextEdit();
            txtStakeSizing = new TextEdit();
            txtMaxStakePercentage = new TextEdit();
            groupControl2 = new GroupControl();
            btnManageAccount = new SimpleButton();
            btnSubscribe = new SimpleButton();
            lblVersion = new LabelControl();
            lblVersionLabel = new LabelControl();
            labelControl3 = new LabelControl();
            labelControl4 = new LabelControl();
            lblEmail = new System.Windows.Forms.Label();
            lblExpires = new System.Windows.Forms.Label();
            lblSubscriptionType = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            groupControl1 = new GroupControl();
            linkChangePassword = new System.Windows.Forms.LinkLabel();
            radioGroup1 = new RadioGroup();
            label4 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            txtUsername = new TextEdit();
            txtPassword = new TextEdit();
            groupBox3 = new GroupControl();
            flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            panelOddsFormat = new System.Windows.Forms.Panel();
            label1 = new System.Windows.Forms.Label();
            cmbOddsFormat = new ComboBoxEdit();
            panelDisplayCurrency = new System.Windows.Forms.Panel();
            cmbCurrency = new ComboBoxEdit();
            label7 = new System.Windows.Forms.Label();
            panelTotalStake = new System.Windows.Forms.Panel();
            labelControl2 = new LabelControl();
            lblCurrency = new LabelControl();
            panelRounding = new System.Windows.Forms.Panel();
            lblRounding = new LabelControl();
            comboRounding = new ComboBoxEdit();
            panelStakeSizing = new System.Windows.Forms.Panel();
            lnkMaxStakePercentage = new System.Windows.Forms.LinkLabel();
            lnkStakeSizing = new System.Windows.Forms.LinkLabel();
            labelControl6 = new LabelControl();
            labelControl5 = new LabelControl();
            panelTimeZone = new System.Windows.Forms.Panel();
            timeZonePicker1 = new ValnoLor.Client.Controls.TimeZonePicker();
            labelControl1 = new LabelControl();
            panelLanguage = new System.Windows.Forms.Panel();
            cmbLanguage = new ValnoLor.Client.Controls.LanguagePicker();
            label2 = new System.Windows.Forms.Label();
            panel1 = new System.Windows.Forms.Panel();
            chkHighContrast = new CheckEdit();
            labelControl7 = new LabelControl();
            panelRestartForLanguageChange = new System.Windows.Forms.Panel();
            lblLanguageWarning = new System.Windows.Forms.Label();
            timedLabel1 = new ValnoLor.Common.Controls.TimedLabel();
            ((System.ComponentModel.ISupportInitialize)dxValidationProvider1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtTotalStake.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtStakeSizing.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtMaxStakePercentage.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)groupControl2).BeginInit();
            groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)groupControl1).BeginInit();
            groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)radioGroup1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtUsername.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtPassword.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)groupBox3).BeginInit();
            groupBox3.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            panelOddsFormat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)cmbOddsFormat.Properties).BeginInit();
            panelDisplayCurrency.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)cmbCurrency.Properties).BeginInit();
            panelTotalStake.SuspendLayout();
            panelRounding.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)comboRounding.Properties).BeginInit();
            panelStakeSizing.SuspendLayout();
            panelTimeZone.SuspendLayout();
            panelLanguage.SuspendLayout();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)chkHighContrast.Properties).BeginInit();
            panelRestartForLanguageChange.SuspendLayout();
            SuspendLayout();
            // 
            // dxValidationProvider1
            // 
            dxValidationProvider1.ValidationMode = ValidationMode.Auto;
            // 
            // txtTotalStake
            // 
            resources.ApplyResources(txtTotalStake, "txtTotalStake");
            txtTotalStake.Name = "txtTotalStake";
            txtTotalStake.Properties.Mask.EditMask = resources.GetString("txtTotalStake.Properties.Mask.EditMask");
            txtTotalStake.Properties.Mask.IgnoreMaskBlank = (bool)resources.GetObject("txtTotalStake.Properties.Mask.IgnoreMaskBlank");
            txtTotalStake.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("txtTotalStake.Properties.Mask.MaskType");
            txtTotalStake.Properties.MaxLength = 9;
            conditionValidationRule1.ConditionOperator = ConditionOperator.Between;
            conditionValidationRule1.ErrorText = "Default total stake cannot be zero";
            conditionValidationRule1.Value1 = 1L;
            conditionValidationRule1.Value2 = 999999999999L;
            dxValidationProvider1.SetValidationRule(txtTotalStake, conditionValidationRule1);
            // 
            // txtStakeSizing
            // 
            txtStakeSizing.DataBindings.Add(new Binding("EditValue", Properties.Settings.Default, "KellyStakeSizing", true, DataSourceUpdateMode.OnPropertyChanged));
            txtStakeSizing.EditValue = Properties.Settings.Default.KellyStakeSizing;
            resources.ApplyResources(txtStakeSizing, "txtStakeSizing");
            txtStakeSizing.Name = "txtStakeSizing";
            txtStakeSizing.Properties.DisplayFormat.FormatString = "0";
            txtStakeSizing.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            txtStakeSizing.Properties.EditFormat.FormatString = "0";
            txtStakeSizing.Properties.Mask.EditMask = resources.GetString("txtStakeSizing.Properties.Mask.EditMask");
            txtStakeSizing.Properties.Mask.IgnoreMaskBlank = (bool)resources.GetObject("txtStakeSizing.Properties.Mask.IgnoreMaskBlank");
            txtStakeSizing.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("txtStakeSizing.Properties.Mask.MaskType");
            txtStakeSizing.Properties.MaxLength = 3;
            conditionValidationRule2.ConditionOperator = ConditionOperator.Between;
            conditionValidationRule2.ErrorText = "Stake sizing must be between 1 and 100%";
            conditionValidationRule2.Value1 = 1L;
            conditionValidationRule2.Value2 = 100L;
            dxValidationProvider1.SetValidationRule(txtStakeSizing, conditionValidationRule2);
            // 
            // txtMaxStakePercentage
            // 
            resources.ApplyResources(txtMaxStakePercentage, "txtMaxStakePercentage");
            txtMaxStakePercentage.Name = "txtMaxStakePercentage";
            txtMaxStakePercentage.Properties.Mask.EditMask = resources.GetString("txtMaxStakePercentage.Properties.Mask.EditMask");
            txtMaxStakePercentage.Properties.Mask.IgnoreMaskBlank = (bool)resources.GetObject("txtMaxStakePercentage.Properties.Mask.IgnoreMaskBlank");
            txtMaxStakePercentage.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("txtMaxStakePercentage.Properties.Mask.MaskType");
            txtMaxStakePercentage.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("txtMaxStakePercentage.Properties.Mask.UseMaskAsDisplayFormat");
            txtMaxStakePercentage.Properties.MaxLength = 9;
            conditionValidationRule3.ConditionOperator = ConditionOperator.Between;
            conditionValidationRule3.ErrorText = "Max stake must be between 1 and 100";
            conditionValidationRule3.Value1 = 1m;
            conditionValidationRule3.Value2 = 100m;
            dxValidationProvider1.SetValidationRule(txtMaxStakePercentage, conditionValidationRule3);
            // 
            // groupControl2
            // 
            groupControl2.Controls.Add(btnManageAccount);
            groupControl2.Controls.Add(btnSubscribe);
            groupControl2.Controls.Add(lblVersion);
            groupControl2.Controls.Add(lblVersionLabel);
            groupControl2.Controls.Add(labelControl3);
            groupControl2.Controls.Add(labelControl4);
            groupControl2.Controls.Add(lblEmail);
            groupControl2.Controls.Add(lblExpires);
            groupControl2.Controls.Add(lblSubscriptionType);
            groupControl2.Controls.Add(label5);
            resources.ApplyResources(groupControl2, "groupControl2");
            groupControl2.Name = "groupControl2";
            groupControl2.TabStop = true;
            // 
            // btnManageAccount
            // 
            btnManageAccount.AllowFocus = false;
            resources.ApplyResources(btnManageAccount, "btnManageAccount");
            btnManageAccount.Name = "btnManageAccount";
            btnManageAccount.Click += btnManageAccount_Click;
            // 
            // btnSubscribe
            // 
            btnSubscribe.AllowFocus = false;
            resources.ApplyResources(btnSubscribe, "btnSubscribe");
            btnSubscribe.Name = "btnSubscribe";
            btnSubscribe.Click += btnSubscribe_Click;
            // 
            // lblVersion
            // 
            resources.ApplyResources(lblVersion, "lblVersion");
            lblVersion.Name = "lblVersion";
            // 
            // lblVersionLabel
            // 
            resources.ApplyResources(lblVersionLabel, "lblVersionLabel");
            lblVersionLabel.Name = "lblVersionLabel";
            // 
            // labelControl3
            // 
            resources.ApplyResources(labelControl3, "labelControl3");
            labelControl3.Name = "labelControl3";
            // 
            // labelControl4
            // 
            resources.ApplyResources(labelControl4, "labelControl4");
            labelControl4.Name = "labelControl4";
            // 
            // lblEmail
            // 
            resources.ApplyResources(lblEmail, "lblEmail");
            lblEmail.Name = "lblEmail";
            // 
            // lblExpires
            // 
            resources.ApplyResources(lblExpires, "lblExpires");
            lblExpires.Name = "lblExpires";
            // 
            // lblSubscriptionType
            // 
            resources.ApplyResources(lblSubscriptionType, "lblSubscriptionType");
            lblSubscriptionType.Name = "lblSubscriptionType";
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // groupControl1
            // 
            groupControl1.Controls.Add(linkChangePassword);
            groupControl1.Controls.Add(radioGroup1);
            groupControl1.Controls.Add(label4);
            groupControl1.Controls.Add(label3);
            groupControl1.Controls.Add(txtUsername);
            groupControl1.Controls.Add(txtPassword);
            resources.ApplyResources(groupControl1, "groupControl1");
            groupControl1.Name = "groupControl1";
            groupControl1.TabStop = true;
            // 
            // linkChangePassword
            // 
            resources.ApplyResources(linkChangePassword, "linkChangePassword");
            linkChangePassword.LinkColor = Color.MidnightBlue;
            linkChangePassword.Name = "linkChangePassword";
            linkChangePassword.TabStop = true;
            linkChangePassword.LinkClicked += linkChangePassword_LinkClicked;
            // 
            // radioGroup1
            // 
            resources.ApplyResources(radioGroup1, "radioGroup1");
            radioGroup1.Name = "radioGroup1";
            radioGroup1.Properties.Appearance.BackColor = (Color)resources.GetObject("radioGroup1.Properties.Appearance.BackColor");
            radioGroup1.Properties.Appearance.Options.UseBackColor = true;
            radioGroup1.Properties.BorderStyle = BorderStyles.NoBorder;
            radioGroup1.Properties.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items"), resources.GetString("radioGroup1.Properties.Items1")),
                new RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items2"), resources.GetString("radioGroup1.Properties.Items3"))});
            radioGroup1.SelectedIndexChanged += radioGroup1_SelectedIndexChanged;
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // txtUsername
            // 
            resources.ApplyResources(txtUsername, "txtUsername");
            txtUsername.Name = "txtUsername";
            txtUsername.Properties.MaxLength = 30;
            // 
            // txtPassword
            // 
            resources.ApplyResources(txtPassword, "txtPassword");
            txtPassword.Name = "txtPassword";
            txtPassword.Properties.MaxLength = 30;
            txtPassword.Properties.PasswordChar = '*';
            txtPassword.Leave += txtPassword_Leave;
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(flowLayoutPanel1);
            resources.ApplyResources(groupBox3, "groupBox3");
            groupBox3.Name = "groupBox3";
            groupBox3.TabStop = true;
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(panelOddsFormat);
            flowLayoutPanel1.Controls.Add(panelDisplayCurrency);
            flowLayoutPanel1.Controls.Add(panelTotalStake);
            flowLayoutPanel1.Controls.Add(panelRounding);
            flowLayoutPanel1.Controls.Add(panelStakeSizing);
            flowLayoutPanel1.Controls.Add(panelTimeZone);
            flowLayoutPanel1.Controls.Add(panelLanguage);
            flowLayoutPanel1.Controls.Add(panel1);
            flowLayoutPanel1.Controls.Add(panelRestartForLanguageChange);
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // panelOddsFormat
            // 
            panelOddsFormat.Controls.Add(label1);
            panelOddsFormat.Controls.Add(cmbOddsFormat);
            resources.ApplyResources(panelOddsFormat, "panelOddsFormat");
            panelOddsFormat.Name = "panelOddsFormat";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // cmbOddsFormat
            // 
            resources.ApplyResources(cmbOddsFormat, "cmbOddsFormat");
            cmbOddsFormat.Name = "cmbOddsFormat";
            cmbOddsFormat.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton((ButtonPredefines)resources.GetObject("cmbOddsFormat.Properties.Buttons"))});
            cmbOddsFormat.Properties.Items.AddRange(new object[] {
                resources.GetString("cmbOddsFormat.Properties.Items"),
                resources.GetString("cmbOddsFormat.Properties.Items1"),
                resources.GetString("cmbOddsFormat.Properties.Items2")});
            cmbOddsFormat.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            // 
            // panelDisplayCurrency
            // 
            panelDisplayCurrency.Controls.Add(cmbCurrency);
            panelDisplayCurrency.Controls.Add(label7);
            resources.ApplyResources(panelDisplayCurrency, "panelDisplayCurrency");
            panelDisplayCurrency.Name = "panelDisplayCurrency";
            // 
            // cmbCurrency
            // 
            resources.ApplyResources(cmbCurrency, "cmbCurrency");
            cmbCurrency.Name = "cmbCurrency";
            cmbCurrency.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton((ButtonPredefines)resources.GetObject("cmbCurrency.Properties.Buttons"))});
            cmbCurrency.Properties.Items.AddRange(new object[] {
                resources.GetString("cmbCurrency.Properties.Items"),
                resources.GetString("cmbCurrency.Properties.Items1"),
                resources.GetString("cmbCurrency.Properties.Items2"),
                resources.GetString("cmbCurrency.Properties.Items3"),
                resources.GetString("cmbCurrency.Properties.Items4")});
            cmbCurrency.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            cmbCurrency.SelectedIndexChanged += cmbCurrency_SelectedIndexChanged;
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            // 
            // panelTotalStake
            // 
            panelTotalStake.Controls.Add(labelControl2);
            panelTotalStake.Controls.Add(txtTotalStake);
            panelTotalStake.Controls.Add(lblCurrency);
            resources.ApplyResources(panelTotalStake, "panelTotalStake");
            panelTotalStake.Name = "panelTotalStake";
            // 
            // labelControl2
            // 
            resources.ApplyResources(labelControl2, "labelControl2");
            labelControl2.Name = "labelControl2";
            // 
            // lblCurrency
            // 
            resources.ApplyResources(lblCurrency, "lblCurrency");
            lblCurrency.Name = "lblCurrency";
            // 
            // panelRounding
            // 
            panelRounding.Controls.Add(lblRounding);
            panelRounding.Controls.Add(comboRounding);
            resources.ApplyResources(panelRounding, "panelRounding");
            panelRounding.Name = "panelRounding";
            // 
            // lblRounding
            // 
            resources.ApplyResources(lblRounding, "lblRounding");
            lblRounding.Name = "lblRounding";
            // 
            // comboRounding
            // 
            resources.ApplyResources(comboRounding, "comboRounding");
            comboRounding.Name = "comboRounding";
            comboRounding.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton((ButtonPredefines)resources.GetObject("comboRounding.Properties.Buttons"))});
            comboRounding.Properties.Items.AddRange(new object[] {
                resources.GetString("comboRounding.Properties.Items"),
                resources.GetString("comboRounding.Properties.Items1"),
                resources.GetString("comboRounding.Properties.Items2"),
                resources.GetString("comboRounding.Properties.Items3"),
                resources.GetString("comboRounding.Properties.Items4"),
                resources.GetString("comboRounding.Properties.Items5"),
                resources.GetString("comboRounding.Properties.Items6"),
                resources.GetString("comboRounding.Properties.Items7")});
            comboRounding.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            comboRounding.SelectedIndexChanged += comboRounding_SelectedIndexChanged;
            // 
            // panelStakeSizing
            // 
            panelStakeSizing.Controls.Add(lnkMaxStakePercentage);
            panelStakeSizing.Controls.Add(txtMaxStakePercentage);
            panelStakeSizing.Controls.Add(lnkStakeSizing);
            panelStakeSizing.Controls.Add(labelControl6);
            panelStakeSizing.Controls.Add(txtStakeSizing);
            panelStakeSizing.Controls.Add(labelControl5);
            resources.ApplyResources(panelStakeSizing, "panelStakeSizing");
            panelStakeSizing.Name = "panelStakeSizing";
            // 
            // lnkMaxStakePercentage
            // 
            resources.ApplyResources(lnkMaxStakePercentage, "lnkMaxStakePercentage");
            lnkMaxStakePercentage.LinkColor = Color.MidnightBlue;
            lnkMaxStakePercentage.Name = "lnkMaxStakePercentage";
            lnkMaxStakePercentage.TabStop = true;
            lnkMaxStakePercentage.LinkClicked += lnkMaxStakePercentage_LinkClicked;
            // 
            // lnkStakeSizing
            // 
            resources.ApplyResources(lnkStakeSizing, "lnkStakeSizing");
            lnkStakeSizing.LinkColor = Color.MidnightBlue;
            lnkStakeSizing.Name = "lnkStakeSizing";
            lnkStakeSizing.TabStop = true;
            lnkStakeSizing.LinkClicked += lnkStakeSizing_LinkClicked;
            // 
            // labelControl6
            // 
            resources.ApplyResources(labelControl6, "labelControl6");
            labelControl6.Name = "labelControl6";
            // 
            // labelControl5
            // 
            resources.ApplyResources(labelControl5, "labelControl5");
            labelControl5.Name = "labelControl5";
            // 
            // panelTimeZone
            // 
            panelTimeZone.Controls.Add(timeZonePicker1);
            panelTimeZone.Controls.Add(labelControl1);
            resources.ApplyResources(panelTimeZone, "panelTimeZone");
            panelTimeZone.Name = "panelTimeZone";
            // 
            // timeZonePicker1
            // 
            timeZonePicker1.BackColor = Color.Silver;
            resources.ApplyResources(timeZonePicker1, "timeZonePicker1");
            timeZonePicker1.Name = "timeZonePicker1";
            timeZonePicker1.ZoneName = null;
            timeZonePicker1.ValueChanged += timeZonePicker1_ValueChanged;
            // 
            // labelControl1
            // 
            resources.ApplyResources(labelControl1, "labelControl1");
            labelControl1.Name = "labelControl1";
            // 
            // panelLanguage
            // 
            panelLanguage.Controls.Add(cmbLanguage);
            panelLanguage.Controls.Add(label2);
            resources.ApplyResources(panelLanguage, "panelLanguage");
            panelLanguage.Name = "panelLanguage";
            // 
            // cmbLanguage
            // 
            cmbLanguage.BackColor = Color.Silver;
            cmbLanguage.Language = null;
            resources.ApplyResources(cmbLanguage, "cmbLanguage");
            cmbLanguage.Name = "cmbLanguage";
            cmbLanguage.ValueChanged += cmbLanguage_ValueChanged;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // panel1
            // 
            panel1.Controls.Add(chkHighContrast);
            panel1.Controls.Add(labelControl7);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // chkHighContrast
            // 
            resources.ApplyResources(chkHighContrast, "chkHighContrast");
            chkHighContrast.Name = "chkHighContrast";
            chkHighContrast.Properties.Caption = resources.GetString("chkHighContrast.Properties.Caption");
            // 
            // labelControl7
            // 
            resources.ApplyResources(labelControl7, "labelControl7");
            labelControl7.Name = "labelControl7";
            // 
            // panelRestartForLanguageChange
            // 
            panelRestartForLanguageChange.Controls.Add(lblLanguageWarning);
            resources.ApplyResources(panelRestartForLanguageChange, "panelRestartForLanguageChange");
            panelRestartForLanguageChange.Name = "panelRestartForLanguageChange";
            // 
            // lblLanguageWarning
            // 
            resources.ApplyResources(lblLanguageWarning, "lblLanguageWarning");
            lblLanguageWarning.ForeColor = Color.DarkRed;
            lblLanguageWarning.Name = "lblLanguageWarning";
            // 
            // timedLabel1
            // 
            resources.ApplyResources(timedLabel1, "timedLabel1");
            timedLabel1.FlashColor = Color.Red;
            timedLabel1.FlashTime = 500;
            timedLabel1.ForeColor = Color.DarkRed;
            timedLabel1.IdleColor = Color.DarkGray;
            timedLabel1.Name = "timedLabel1";
            timedLabel1.Time = 1500;
            // 
            // OptionsUser
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            AutoValidate = AutoValidate.EnableAllowFocusChange;
            Controls.Add(groupControl2);
            Controls.Add(groupControl1);
            Controls.Add(groupBox3);
            Controls.Add(timedLabel1);
            Name = "OptionsUser";
            Load += OptionsForm_Load;
            ((System.ComponentModel.ISupportInitialize)dxValidationProvider1).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtTotalStake.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtStakeSizing.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtMaxStakePercentage.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)groupControl2).EndInit();
            groupControl2.ResumeLayout(false);
            groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)groupControl1).EndInit();
            groupControl1.ResumeLayout(false);
            groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)radioGroup1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtUsername.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtPassword.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)groupBox3).EndInit();
            groupBox3.ResumeLayout(false);
            flowLayoutPanel1.ResumeLayout(false);
            panelOddsFormat.ResumeLayout(false);
            panelOddsFormat.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)cmbOddsFormat.Properties).EndInit();
            panelDisplayCurrency.ResumeLayout(false);
            panelDisplayCurrency.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)cmbCurrency.Properties).EndInit();
            panelTotalStake.ResumeLayout(false);
            panelTotalStake.PerformLayout();
            panelRounding.ResumeLayout(false);
            panelRounding.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)comboRounding.Properties).EndInit();
            panelStakeSizing.ResumeLayout(false);
            panelStakeSizing.PerformLayout();
            panelTimeZone.ResumeLayout(false);
            panelTimeZone.PerformLayout();
            panelLanguage.ResumeLayout(false);
            panelLanguage.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)chkHighContrast.Properties).EndInit();
            panelRestartForLanguageChange.ResumeLayout(false);
            panelRestartForLanguageChange.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private GroupControl groupBox3;
        private System.Windows.Forms.Label label7;
        private ComboBoxEdit cmbCurrency;
        private ValnoLor.Common.Controls.TimedLabel timedLabel1;
        private TextEdit txtUsername;
        private TextEdit txtPassword;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private GroupControl groupControl1;
        /// <summary>
        /// Holds all validation rules; ValidateSettings calls its Validate.
        /// </summary>
        private DXValidationProvider dxValidationProvider1;
        private LabelControl labelControl2;
        private TextEdit txtTotalStake;
        private ComboBoxEdit cmbOddsFormat;
        private System.Windows.Forms.Label label1;
        private ValnoLor.Client.Controls.TimeZonePicker timeZonePicker1;
        private LabelControl labelControl1;
        private System.Windows.Forms.Label lblSubscriptionType;
        private GroupControl groupControl2;
        private LabelControl labelControl3;
        private LabelControl labelControl4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.Label lblExpires;
        private SimpleButton btnSubscribe;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblLanguageWarning;
        private LabelControl lblCurrency;
        private System.Windows.Forms.LinkLabel linkChangePassword;
        /// <summary>
        /// Its selected index is stored directly as the security level.
        /// </summary>
        private RadioGroup radioGroup1;
        private ValnoLor.Client.Controls.LanguagePicker cmbLanguage;
        private SimpleButton btnManageAccount;
        private LabelControl lblVersion;
        private LabelControl lblVersionLabel;
        private TextEdit txtStakeSizing;
        private System.Windows.Forms.LinkLabel lnkStakeSizing;
        private LabelControl lblRounding;
        /// <summary>
        /// Its items are decimal strings that LoadSettings and the change handler parse.
        /// </summary>
        private ComboBoxEdit comboRounding;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panelOddsFormat;
        private System.Windows.Forms.Panel panelDisplayCurrency;
        private System.Windows.Forms.Panel panelTotalStake;
        private System.Windows.Forms.Panel panelRounding;
        private System.Windows.Forms.Panel panelStakeSizing;
        private System.Windows.Forms.Panel panelTimeZone;
        private System.Windows.Forms.Panel panelLanguage;
        private System.Windows.Forms.Panel panelRestartForLanguageChange;
        private LabelControl labelControl5;
        private LabelControl labelControl6;
        private System.Windows.Forms.LinkLabel lnkMaxStakePercentage;
        private TextEdit txtMaxStakePercentage;
        private System.Windows.Forms.Panel panel1;
        private LabelControl labelControl7;
        private CheckEdit chkHighContrast;

        #endregion
    }
}
