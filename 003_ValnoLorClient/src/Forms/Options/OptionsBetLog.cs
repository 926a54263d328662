/*
 * An options page that edits the bet log settings and the user settings profiles held in the
 * shared Settings.Current object. The constructor fills the profile combo sorted by name and
 * selects the active profile by id. It shows the log-file and profile groups only in admin
 * sessions or debug mode. The Load event runs LoadSettings, and SaveSettings writes back only the
 * clipboard flag. Creating, deleting or switching a profile writes to Settings at once and then
 * calls ProfileChanged, which notifies the alerts, arbitrage filter and sports market filter
 * pages.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.LookAndFeel;
using ValnoLor.Client.Common.UserProfiles;
using ValnoLor.Client.Properties;
using ValnoLor.Common;
using BetLog;

namespace ValnoLor.Client.Forms.Options
{
    public class OptionsBetLog : OptionsPage
    {
        private GroupControl groupLogFile;
        private FlowLayoutPanel flowLayoutPanel1;
        private SimpleButton btnSelectLogFile;
        private LabelControl lblLogFile;
        private GroupControl groupSettingsProfiles;
        private ComboBoxEdit comboSettingsProfiles;
        private LabelControl lblActiveProfile;
        private SimpleButton btnDelete;
        private SimpleButton btnCreateNewFromSelected;
        private GroupControl groupActiveProfile;
        private LabelControl lblDescription;
        private TextEdit txtDescription;
        private GroupControl groupLogSettings;
        private CheckEdit chkCopyToClipBoard;
        private FlowLayoutPanel flowLayoutPanel2;
        /// <summary>
        /// Shared settings object: profile edits and the log path are written to it as soon as they
        /// happen, not held until SaveSettings.
        /// </summary>
        private Settings current = Settings.Current;
        private IContainer components = null;

        public OptionsBetLog()
        {
            InitializeComponent();
            SkinManager.EnableFormSkins();
            LookAndFeelHelper.ForceDefaultLookAndFeelChanged();

            comboSettingsProfiles.Properties.Items.Clear();
            foreach (var profile in current.UserSettings.Profiles.OrderBy(p => p.Name))
            {
                comboSettingsProfiles.Properties.Items.Add(profile);
            }

            groupSettingsProfiles.Visible = groupLogFile.Visible = (MainForm.Instance.SessionState.Admin || MainForm.Instance.DebugMode);

            // If no profile has the stored id, FirstOrDefault yields null and nothing is selected.
            // Otherwise the selection raises SelectedIndexChanged, which sets CurrentProfile, runs
            // ProfileChanged and fills the description box.
            comboSettingsProfiles.SelectedItem = current.UserSettings.Profiles.FirstOrDefault(p => p.Id == current.CurrentUserSettingsProfileId);
            SetDeleteButtonAvailability();
        }

        private void SetDeleteButtonAvailability()
        {
            // With a single profile left the button is disabled; btnDelete_Click repeats the count
            // check as a second guard.
            btnDelete.Enabled = comboSettingsProfiles.Properties.Items.Count > 1;
        }

        public override void LoadSettings()
        {
            // An empty path is replaced by the default and saved at once, so the label and the
            // file dialog's InitialDirectory have a real path to work from.
            if (string.IsNullOrEmpty(current.BetLogFile))
            {
                current.BetLogFile = SettingsHelper.DefaultFilePath(Program.ApplicationCode);
                current.Save();
            }

            chkCopyToClipBoard.Checked = current.BetLogCopyToClipBoard;
            lblLogFile.Text = current.BetLogFile;
        }

        public override bool ValidateSettings()
        {
            return true;
        }



        /// <summary>
        /// The log path is already stored by btnSelectLogFile_Click, so only the clipboard flag is
        /// copied here; the method always reports success.
        /// </summary>
        public override bool  SaveSettings()
        {
            current.BetLogCopyToClipBoard = chkCopyToClipBoard.Checked;
            return true;
        }

        private void OptionsBetLog_Load(object sender, EventArgs e)
        {
            LoadSettings();
        }

        private void btnSelectLogFile_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog())
            {
                // The dialog opens in the folder of the current log file but offers the default
                // file name, not the current one.
                dialog.InitialDirectory = Path.GetDirectoryName(current.BetLogFile);
                dialog.FileName = SettingsHelper.DefaultFileName(Program.ApplicationCode);

                // Cancel leaves the path unchanged; on OK the new path goes into Settings without
                // calling Save.
                if (dialog.ShowDialog(this) == DialogResult.Cancel) return;

                lblLogFile.Text = dialog.FileName;
                current.BetLogFile = dialog.FileName;
            }
        }

        private void btnCreateNewFromSelected_Click(object sender, EventArgs e)
        {
            UserProfile selectedProfile = (UserProfile)comboSettingsProfiles.SelectedItem;
            if (selectedProfile == null) return;
            // The deep copy gets a fresh Guid id so id lookups never match the original. The name
            // joins the selected profile's string form with the count before the add, so three
            // existing profiles give the suffix " Copy 3".
            UserProfile copy = selectedProfile.DeepCopy<UserProfile>();
            copy.Id = Guid.NewGuid().ToString();
            copy.Name = selectedProfile + " Copy " + current.UserSettings.Profiles.Count;
            current.UserSettings.Profiles.Add(copy);
            current.UserSettings.CurrentProfile = copy;
            current.CurrentUserSettingsProfileId = copy.Id;

            comboSettingsProfiles.Properties.Items.Add(copy);
            comboSettingsProfiles.SelectedItem = copy;
            ProfileChanged();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (current.UserSettings.Profiles.Count == 1)
            {
                XtraMessageBox.Show(this, "You can't delete the last profile");
                return;
            }

            UserProfile selectedProfile = (UserProfile)comboSettingsProfiles.SelectedItem;

            if (selectedProfile == null) return;
            if (XtraMessageBox.Show(this, "Really delete profile " + selectedProfile.Name, "Confirm delete", MessageBoxButtons.YesNo) == DialogResult.No) return;

            // The profile is removed from both Settings and the combo, and then the first combo
            // entry becomes active.
            current.UserSettings.Profiles.Remove(selectedProfile);
            comboSettingsProfiles.Properties.Items.Remove(selectedProfile);
            comboSettingsProfiles.SelectedIndex = 0;
            current.CurrentUserSettingsProfileId = ((UserProfile)comboSettingsProfiles.SelectedItem).Id;
            ProfileChanged();
        }

        private void ProfileChanged()
        {
            SetDeleteButtonAvailability();
            // Each call tells another options page that the active profile changed, so it can
            // reload profile-dependent data.
            OnCrossOptionsPageChange(OptionsFormNew.OptionPageEnum.AlertsOptions);
            OnCrossOptionsPageChange(OptionsFormNew.OptionPageEnum.ArbitragesFilters);
            OnCrossOptionsPageChange(OptionsFormNew.OptionPageEnum.SportsMarketsFilters);
        }

        private void comboSettingsProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips cleared or non-profile selections, which have no Id to store.
            if (!(comboSettingsProfiles.SelectedItem is UserProfile)) return;
            UserProfile selectedProfile = (UserProfile)comboSettingsProfiles.SelectedItem;
            current.UserSettings.CurrentProfile = selectedProfile;
            current.CurrentUserSettingsProfileId = selectedProfile.Id;
            ProfileChanged();
            txtDescription.Text = selectedProfile.Description;
        }

        private void flowLayoutPanel1_Layout(object sender, LayoutEventArgs e)
        {
            // Every child is stretched to the panel's client width minus 10, so a 500-pixel panel
            // gives 490-pixel groups. Layout is suspended while the widths change.
            flowLayoutPanel1.SuspendLayout();
            foreach (Control control in flowLayoutPanel1.Controls)
            {
                control.Width = flowLayoutPanel1.ClientSize.Width - 10;
            }
            flowLayoutPanel1.ResumeLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, applies their localized resources and wires the event handlers; the
        /// constructor needs it to run first.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OptionsBetLog));
            this.groupLogFile = new GroupControl();
            this.btnSelectLogFile = new SimpleButton();
            this.lblLogFile = new LabelControl();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.groupLogSettings = new GroupControl();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this.chkCopyToClipBoard = new CheckEdit();
            this.groupSettingsProfiles = new GroupControl();
            this.groupActiveProfile = new GroupControl();
            this.lblDescription = new LabelControl();
            this.txtDescription = new TextEdit();
            this.btnDelete = new SimpleButton();
            this.btnCreateNewFromSelected = new SimpleButton();
            this.comboSettingsProfiles = new ComboBoxEdit();
            this.lblActiveProfile = new LabelControl();
            ((ISupportInitialize)(this.groupLogFile)).BeginInit();
            this.groupLogFile.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this.groupLogSettings)).BeginInit();
            this.groupLogSettings.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)(this.chkCopyToClipBoard.Properties)).BeginInit();
            ((ISupportInitialize)(this.groupSettingsProfiles)).BeginInit();
            this.groupSettingsProfiles.SuspendLayout();
            ((ISupportInitialize)(this.groupActiveProfile)).BeginInit();
            this.groupActiveProfile.SuspendLayout();
            ((ISupportInitialize)(this.txtDescription.Properties)).BeginInit();
            ((ISupportInitialize)(this.comboSettingsProfiles.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupLogFile
            // 
            resources.ApplyResources(this.groupLogFile, "groupLogFile");
            this.groupLogFile.Controls.Add(this.btnSelectLogFile);
            this.groupLogFile.Controls.Add(this.lblLogFile);
            this.groupLogFile.Name = "groupLogFile";
            this.groupLogFile.TabStop = true;
            // 
            // btnSelectLogFile
            // 
            this.btnSelectLogFile.AllowFocus = false;
            resources.ApplyResources(this.btnSelectLogFile, "btnSelectLogFile");
            this.btnSelectLogFile.Name = "btnSelectLogFile";
            this.btnSelectLogFile.Click += new EventHandler(this.btnSelectLogFile_Click);
            // 
            // lblLogFile
            // 
            resources.ApplyResources(this.lblLogFile, "lblLogFile");
            this.lblLogFile.Name = "lblLogFile";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.groupLogSettings);
            this.flowLayoutPanel1.Controls.Add(this.groupLogFile);
            this.flowLayoutPanel1.Controls.Add(this.groupSettingsProfiles);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Layout += new LayoutEventHandler(this.flowLayoutPanel1_Layout);
            // 
            // groupLogSettings
            // 
            resources.ApplyResources(this.groupLogSettings, "groupLogSettings");
            this.groupLogSettings.Controls.Add(this.flowLayoutPanel2);
            this.groupLogSettings.Name = "groupLogSettings";
            this.groupLogSettings.TabStop = true;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.chkCopyToClipBoard);
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // chkCopyToClipBoard
            // 
            resources.ApplyResources(this.chkCopyToClipBoard, "chkCopyToClipBoard");
            this.chkCopyToClipBoard.Name = "chkCopyToClipBoard";
            this.chkCopyToClipBoard.Properties.Caption = resources.GetString("chkCopyToClipBoard.Properties.Caption");
            // 
            // groupSettingsProfiles
            // 
            resources.ApplyResources(this.groupSettingsProfiles, "groupSettingsProfiles");
            this.groupSettingsProfiles.Controls.Add(this.groupActiveProfile);
            this.groupSettingsProfiles.Controls.Add(this.btnDelete);
            this.groupSettingsProfiles.Controls.Add(this.btnCreateNewFromSelected);
            this.groupSettingsProfiles.Controls.Add(this.comboSettingsProfiles);
            this.groupSettingsProfiles.Controls.Add(this.lblActiveProfile);
            this.groupSettingsProfiles.Name = "groupSettingsProfiles";
            this.groupSettingsProfiles.TabStop = true;
            // 
            // groupActiveProfile
            // 
            resources.ApplyResources(this.groupActiveProfile, "groupActiveProfile");
            this.groupActiveProfile.Controls.Add(this.lblDescription);
            this.groupActiveProfile.Controls.Add(this.txtDescription);
            this.groupActiveProfile.Name = "groupActiveProfile";
            this.groupActiveProfile.TabStop = true;
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // txtDescription
            // 
            resources.ApplyResources(this.txtDescription, "txtDescription");
            this.txtDescription.Name = "txtDescription";
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnCreateNewFromSelected
            // 
            resources.ApplyResources(this.btnCreateNewFromSelected, "btnCreateNewFromSelected");
            this.btnCreateNewFromSelected.Name = "btnCreateNewFromSelected";
            this.btnCreateNewFromSelected.Click += new EventHandler(this.btnCreateNewFromSelected_Click);
            // 
            // comboSettingsProfiles
            // 
            resources.ApplyResources(this.comboSettingsProfiles, "comboSettingsProfiles");
            this.comboSettingsProfiles.Name = "comboSettingsProfiles";
            this.comboSettingsProfiles.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(((ButtonPredefines)(resources.GetObject("comboSettingsProfiles.Properties.Buttons"))))});
            this.comboSettingsProfiles.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            this.comboSettingsProfiles.SelectedIndexChanged += new EventHandler(this.comboSettingsProfiles_SelectedIndexChanged);
            // 
            // lblActiveProfile
            // 
            resources.ApplyResources(this.lblActiveProfile, "lblActiveProfile");
            this.lblActiveProfile.Name = "lblActiveProfile";
            // 
            // OptionsBetLog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "OptionsBetLog";
            this.Load += new EventHandler(this.OptionsBetLog_Load);
            ((ISupportInitialize)(this.groupLogFile)).EndInit();
            this.groupLogFile.ResumeLayout(false);
            this.groupLogFile.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize)(this.groupLogSettings)).EndInit();
            this.groupLogSettings.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            ((ISupportInitialize)(this.chkCopyToClipBoard.Properties)).EndInit();
            ((ISupportInitialize)(this.groupSettingsProfiles)).EndInit();
            this.groupSettingsProfiles.ResumeLayout(false);
            this.groupSettingsProfiles.PerformLayout();
            ((ISupportInitialize)(this.groupActiveProfile)).EndInit();
            this.groupActiveProfile.ResumeLayout(false);
            this.groupActiveProfile.PerformLayout();
            ((ISupportInitialize)(this.txtDescription.Properties)).EndInit();
            ((ISupportInitialize)(this.comboSettingsProfiles.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
