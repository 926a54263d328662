/*
 * A modal dialog for editing proxy settings: the user picks one of two radio items, and only the
 * second (index 1) enables the host, port and optional credential fields. The constructor copies a
 * ProxySettings into the controls. Both OK and Test run SetSettings, which validates the controls
 * and, on success, replaces m_Settings with a new ProxySettings, so the Settings property reflects
 * the last successful validation. Test then builds a web proxy from those settings, downloads the
 * configured update URL through it, and shows the outcome in a green or red status label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ValnoLor.Calculate.Common;
using ValnoLor.Client.Properties;
using ValnoLor.Common;
using ValnoLor.Logging;
using DevExpress.Utils;

namespace ValnoLor.Client.Forms.Options
{
    public class ProxyForm : XtraForm
    {
        /// <summary>
        /// Starts as the object passed to the constructor and is replaced only when SetSettings
        /// succeeds; callers read it through Settings.
        /// </summary>
        private ProxySettings m_Settings;
        private CheckEdit chkProxyAuthentication;
        private TextEdit txtProxyPassword;
        private TextEdit txtProxyUsername;
        private TextEdit txtProxyPort;
        private LabelControl lblProxyPassword;
        private LabelControl Label4;
        private SimpleButton btnTest;
        private TextEdit txtProxyHost;
        private LabelControl Label3;
        private LabelControl lblProxyUsername;
        private GroupControl grpProxyConfig;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;
        private RadioGroup radioGroup1;
        private LabelControl lblStatus;
        private IContainer components = null;

        #region Forms Designer Code

        public ProxyForm(ProxySettings currentSettings)
        {
            InitializeComponent();
            Icon = ValnoLor.Client.Properties.ResourcesHelper.Icon;
          
            UpdateFormWithSettings(currentSettings);

            BringToFront();
            radioGroup1.Focus();
        }

        private void UpdateFormWithSettings(ProxySettings currentSettings)
        {
            m_Settings = currentSettings;

            // ManualProxySettings true selects the second radio item (index 1) and false the
            // first, matching the index checks in SetSettings.
            radioGroup1.SelectedIndex = m_Settings.ManualProxySettings ? 1 : 0;

            txtProxyHost.Text = m_Settings.Host;
            txtProxyPort.Text = m_Settings.Port.ToString();

            chkProxyAuthentication.Checked = m_Settings.UseAuthentication;
            txtProxyUsername.Text = m_Settings.Username;
            txtProxyPassword.Text = m_Settings.Password;
        }

        /// <summary>
        /// Returns true after storing new settings. Returns false after a validation message in the
        /// status label, or after an exception is logged and shown in a message box; in both
        /// failure cases m_Settings keeps its previous value.
        /// </summary>
        private bool SetSettings()
        {
            ProxySettings newSettings = null;
            try
            {
                if (radioGroup1.SelectedIndex == 0)
                {
                    // With index 0, every text field and the checkbox are ignored, so any host,
                    // port or credentials typed in are not kept.
                    newSettings = new ProxySettings(false);
                }
                else
                {

                    // Validate
                    if (txtProxyHost.Text.Length == 0)
                    {
                        Error(strings.ProxyForm_Host_is_required);
                        return false;
                    }

                    int portOut;
                    // TryParse rejects empty or non-numeric text such as "80a", so the int.Parse
                    // in the constructor call below receives text that is already known to parse.
                    if (!int.TryParse(txtProxyPort.Text, out portOut))
                    {
                        Error(strings.ProxyForm_The_proxy_port_must_be_a_valid_number);
                        return false;
                    }

                    // Build settings
                    newSettings = new ProxySettings(
                                    radioGroup1.SelectedIndex == 1,
                                    txtProxyHost.Text.Trim(),
                                    int.Parse(txtProxyPort.Text),
                                    chkProxyAuthentication.Checked,
                                    txtProxyUsername.Text,
                                    txtProxyPassword.Text);
                }

              
                m_Settings = newSettings;
                return true;
            }
            catch (Exception ex)
            {
                // Any exception raised while building the settings is logged at Critical level and
                // reported in a warning box instead of the status label.
                LogEngine.Log("Error when saving proxy settings: " + ex.ToString(), LogLevel.Critical);
                XtraMessageBox.Show(strings.ProxyForm_Incorrect_settings__please_verify_all_entered_values,
                    strings.ProxyForm_Incorrect_settings, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (SetSettings())
            {
                // Assigning DialogResult closes the modal form. When validation fails, the form
                // stays open so the user can correct the fields.
                DialogResult = DialogResult.OK;

            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The designer also sets this button's DialogResult and makes it the form's
            // CancelButton, so pressing Esc ends the dialog the same way.
            DialogResult = DialogResult.Cancel;
        }

        public ProxySettings Settings
        {
            get { return m_Settings; }
            private set { m_Settings = value; }
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            lblStatus.ResetText();
            Info(strings.ProxyForm_Testing_proxy___);
            // Lets the status label repaint with the testing message before the blocking download
            // runs on the UI thread.
            Application.DoEvents();
            // Test commits the validated values into m_Settings, so Settings returns them even if
            // the dialog is later cancelled.
            bool resultOk = SetSettings();
            if ( ! resultOk)
                return;

            var proxy = Proxy.GetProxyFromSettings(m_Settings);
            string error = "";
            try
            {

                if (TestInternetConnection(proxy, out error))
                {
                    Info(strings.ProxyForm_Success__Your_can_proxy_settings_are_correct);
                }
                else
                {
                    Error(string.Format(strings.ProxyForm_Unable_to_connect_to_internet__Error_was___0_, error));
                }
            }
            catch (Exception ex)
            {              
                   Error(string.Format(strings.ProxyForm_Error___0_, ex.Message));
               
            }
        }

        private  void Info(string msg)
        {
            lblStatus.Text =  msg;
            lblStatus.ForeColor = System.Drawing.Color.DarkGreen;
            lblStatus.Visible = true;
        }
        private void Error(string msg)
        {
            lblStatus.Text =  msg;
            lblStatus.ForeColor = System.Drawing.Color.DarkRed;
            lblStatus.Visible = true;
        }


        /// <summary>
        /// Reads the update URL from the client settings on every access, so each test uses the
        /// current value.
        /// </summary>
        public static string CheckUrl
        {
            get
            {
                string url = ValnoLor.Client.Properties.Settings.Current.UpdateURL;
                return url;
            }
        }
        /// <summary>
        /// Returns true once the download finishes within the 10-second timeout; the downloaded
        /// text is discarded and its content is not checked. Any exception stores its message in
        /// errorMessage, logs the URL and leads to false.
        /// </summary>
        public bool TestInternetConnection(System.Net.IWebProxy proxy, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                using (var curl = new WebHelper())
                {
                    curl.TimeoutSec = 10;
                    curl.SetCustomProxy(proxy);

                    var s = curl.DownloadString(CheckUrl);

                    return true;
                }

            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;             
                Client.Core.Log.Print("Error on URL: " + CheckUrl, LogLevel.Critical);
            }
            return false;
        }
        #endregion

        private void radioGroup1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The host, port and credential group is editable only for the manual choice at index
            // 1.
            grpProxyConfig.Enabled = radioGroup1.SelectedIndex == 1;
        }

        private void chkProxyAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            
            // The username and password boxes are enabled together, only while authentication is
            // checked.
            txtProxyUsername.Enabled = txtProxyPassword.Enabled = chkProxyAuthentication.Checked;
        }

        private void grpProxyConfig_EnabledChanged(object sender, EventArgs e)
        {
            if (grpProxyConfig.Enabled)
            {
                // When the group becomes editable, the literal host "autodetect" is cleared so the
                // user starts with an empty host field.
                if (txtProxyHost.Text == "autodetect")
                    txtProxyHost.Text = "";
            }
        }

        // Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProxyForm));
            chkProxyAuthentication = new CheckEdit();
            txtProxyPassword = new TextEdit();
            txtProxyUsername = new TextEdit();
            txtProxyPort = new TextEdit();
            lblProxyPassword = new LabelControl();
            Label4 = new LabelControl();
            btnTest = new SimpleButton();
            txtProxyHost = new TextEdit();
            Label3 = new LabelControl();
            lblProxyUsername = new LabelControl();
            grpProxyConfig = new GroupControl();
            btnOk = new SimpleButton();
            btnCancel = new SimpleButton();
            radioGroup1 = new RadioGroup();
            lblStatus = new LabelControl();
            ((ISupportInitialize)chkProxyAuthentication.Properties).BeginInit();
            ((ISupportInitialize)txtProxyPassword.Properties).BeginInit();
            ((ISupportInitialize)txtProxyUsername.Properties).BeginInit();
            ((ISupportInitialize)txtProxyPort.Properties).BeginInit();
            ((ISupportInitialize)txtProxyHost.Properties).BeginInit();
            ((ISupportInitialize)grpProxyConfig).BeginInit();
            grpProxyConfig.SuspendLayout();
            ((ISupportInitialize)radioGroup1.Properties).BeginInit();
            SuspendLayout();
            // 
            // chkProxyAuthentication
            // 
            resources.ApplyResources(chkProxyAuthentication, "chkProxyAuthentication");
            chkProxyAuthentication.Name = "chkProxyAuthentication";
            chkProxyAuthentication.Properties.Caption = resources.GetString("chkProxyAuthentication.Properties.Caption");
            chkProxyAuthentication.CheckedChanged += new EventHandler(chkProxyAuthentication_CheckedChanged);
            // 
            // txtProxyPassword
            // 
            resources.ApplyResources(txtProxyPassword, "txtProxyPassword");
            txtProxyPassword.Name = "txtProxyPassword";
            txtProxyPassword.Properties.MaxLength = 100;
            txtProxyPassword.Properties.PasswordChar = '*';
            // 
            // txtProxyUsername
            // 
            resources.ApplyResources(txtProxyUsername, "txtProxyUsername");
            txtProxyUsername.Name = "txtProxyUsername";
            txtProxyUsername.Properties.MaxLength = 100;
            // 
            // txtProxyPort
            // 
            resources.ApplyResources(txtProxyPort, "txtProxyPort");
            txtProxyPort.Name = "txtProxyPort";
            txtProxyPort.Properties.EditFormat.FormatString = "#";
            txtProxyPort.Properties.EditFormat.FormatType = FormatType.Numeric;
            txtProxyPort.Properties.Mask.EditMask = resources.GetString("txtProxyPort.Properties.Mask.EditMask");
            txtProxyPort.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("txtProxyPort.Properties.Mask.MaskType");
            txtProxyPort.Properties.Mask.ShowPlaceHolders = (bool)resources.GetObject("txtProxyPort.Properties.Mask.ShowPlaceHolders");
            txtProxyPort.Properties.MaxLength = 6;
            // 
            // lblProxyPassword
            // 
            resources.ApplyResources(lblProxyPassword, "lblProxyPassword");
            lblProxyPassword.Name = "lblProxyPassword";
            // 
            // Label4
            // 
            resources.ApplyResources(Label4, "Label4");
            Label4.Name = "Label4";
            // 
            // btnTest
            // 
            resources.ApplyResources(btnTest, "btnTest");
            btnTest.Name = "btnTest";
            btnTest.Click += new EventHandler(btnTest_Click);
            // 
            // txtProxyHost
            // 
            resources.ApplyResources(txtProxyHost, "txtProxyHost");
            txtProxyHost.Name = "txtProxyHost";
            txtProxyHost.Properties.MaxLength = 50;
            // 
            // Label3
            // 
            resources.ApplyResources(Label3, "Label3");
            Label3.Name = "Label3";
            // 
            // lblProxyUsername
            // 
            resources.ApplyResources(lblProxyUsername, "lblProxyUsername");
            lblProxyUsername.Name = "lblProxyUsername";
            // 
            // grpProxyConfig
            // 
            grpProxyConfig.Controls.Add(chkProxyAuthentication);
            grpProxyConfig.Controls.Add(txtProxyPassword);
            grpProxyConfig.Controls.Add(txtProxyUsername);
            grpProxyConfig.Controls.Add(txtProxyPort);
            grpProxyConfig.Controls.Add(txtProxyHost);
            grpProxyConfig.Controls.Add(lblProxyPassword);
            grpProxyConfig.Controls.Add(Label4);
            grpProxyConfig.Controls.Add(Label3);
            grpProxyConfig.Controls.Add(lblProxyUsername);
            resources.ApplyResources(grpProxyConfig, "grpProxyConfig");
            grpProxyConfig.Name = "grpProxyConfig";
            grpProxyConfig.EnabledChanged += new EventHandler(grpProxyConfig_EnabledChanged);
            // 
            // btnOk
            // 
            resources.ApplyResources(btnOk, "btnOk");
            btnOk.Name = "btnOk";
            btnOk.Click += new EventHandler(btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // radioGroup1
            // 
            resources.ApplyResources(radioGroup1, "radioGroup1");
            radioGroup1.Name = "radioGroup1";
            radioGroup1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            radioGroup1.Properties.Appearance.Options.UseBackColor = true;
            radioGroup1.Properties.BorderStyle = BorderStyles.NoBorder;
            radioGroup1.Properties.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem(resources.GetString("radioGroup1.Properties.Items"), resources.GetString("radioGroup1.Properties.Items1")),
                new RadioGroupItem(resources.GetString("radioGroup1.Properties.Items2"), resources.GetString("radioGroup1.Properties.Items3"))});
            radioGroup1.SelectedIndexChanged += new EventHandler(radioGroup1_SelectedIndexChanged);
            // 
            // lblStatus
            // 
            lblStatus.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            lblStatus.Appearance.ForeColor = System.Drawing.Color.DarkGreen;
            lblStatus.Appearance.Options.UseFont = true;
            lblStatus.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(lblStatus, "lblStatus");
            lblStatus.Name = "lblStatus";
            // 
            // ProxyForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            Controls.Add(lblStatus);
            Controls.Add(grpProxyConfig);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(btnTest);
            Controls.Add(radioGroup1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ProxyForm";
            ShowIcon = false;
            SizeGripStyle = SizeGripStyle.Hide;
            ((ISupportInitialize)chkProxyAuthentication.Properties).EndInit();
            ((ISupportInitialize)txtProxyPassword.Properties).EndInit();
            ((ISupportInitialize)txtProxyUsername.Properties).EndInit();
            ((ISupportInitialize)txtProxyPort.Properties).EndInit();
            ((ISupportInitialize)txtProxyHost.Properties).EndInit();
            ((ISupportInitialize)grpProxyConfig).EndInit();
            grpProxyConfig.ResumeLayout(false);
            grpProxyConfig.PerformLayout();
            ((ISupportInitialize)radioGroup1.Properties).EndInit();
            ResumeLayout(false);
        }
    }
}
