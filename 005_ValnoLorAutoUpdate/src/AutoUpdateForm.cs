/*
 * Shows the result of an update check and lets the user install, check again, set up a proxy or
 * open the release notes. The constructor either starts an asynchronous check through
 * m_AutoUpdate.BeginUpdate or, when given a file name and version, shows a new release at once.
 * The check's completion arrives through EndManualUpdate and is moved onto the UI thread by
 * UpdateGui. When UpdatesRequired is set, the close and recheck buttons are hidden, and
 * FormClosing asks the user before letting the form close unless allowClosing was set first.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Calculate.Common;
using static ValnoLor.Calculate.Common.AutoUpdate;
using DevExpress.XtraEditors;

namespace ValnoLor.AutoUpdate
{
    public partial class AutoUpdateForm : XtraForm
    {
        /// <summary>
        /// Used with BeginInvoke so that UpdateGui and Print can call themselves again on the UI
        /// thread.
        /// </summary>
        private delegate void updateGuiDDelegate(UpdateResult result);
        private delegate void PrintDelegate(String msg);

        private AutoUpdateWinForms m_AutoUpdate = null;

        /// <summary>
        /// Update file name, taken from the constructor or, for required updates, from a non-empty
        /// result file name; btnRestart_Click asserts that it is not empty.
        /// </summary>
        private String m_FileName = null;
        /// <summary>
        /// Set by the form's own close paths just before closing, so FormClosing lets the form
        /// close without the required-update prompt.
        /// </summary>
        private bool allowClosing = false;

        #region Constructor
        public AutoUpdateForm(AutoUpdateWinForms autoUpdate)
            : this(autoUpdate, String.Empty, String.Empty)
        {
        }
        /// <summary>
        /// If either fileName or newVersion is empty, an asynchronous check is started; otherwise
        /// the values are shown as a known new release. The one-argument constructor passes empty
        /// strings, so it always checks.
        /// </summary>
        public AutoUpdateForm(AutoUpdateWinForms autoUpdate, String fileName, String newVersion)
        {
            m_FileName = fileName;
            m_AutoUpdate = autoUpdate;

            InitializeComponent();

            if (autoUpdate.Icon == null)
            {
                this.Icon = Properties.Resources.ValnoLor;
            }
            else
            {
                this.Icon = autoUpdate.Icon;
            }
            this.ShowIcon = true;

            // This starting visibility holds only until UpdateGui runs, which then requires a new
            // release and a non-blank ReleaseNotesURL.
            linkChangelog.Visible = m_AutoUpdate.ApplicationCode == "RB";
            this.Text = Properties.strings.AutoUpdateForm_Update + " " + m_AutoUpdate.ApplicationName;

            lblVersion.Text = String.Format(m_AutoUpdate.ApplicationName + " v{0}", ValnoLor.Common.Version.GetAssemblyVersionWithDate(true));

            // For required updates these buttons start hidden; UpdateGui later shows install for a
            // new release and proxy and recheck after a failed connection.
            btnProxy.Visible = !m_AutoUpdate.UpdatesRequired ;

            btnInstall.Visible = !m_AutoUpdate.UpdatesRequired;
            btnClose.Visible = !m_AutoUpdate.UpdatesRequired;
            btnRecheck.Visible = !m_AutoUpdate.UpdatesRequired;

            // Check for new version
            if (fileName == String.Empty || newVersion == String.Empty)
            {
                CheckForNewVersion();
            }
            else
            {
                UpdateGui(new UpdateResult(
                    UpdateResultEnum.NewRelease, true, fileName, newVersion, String.Empty));
            }
        }
        #endregion

        #region Autoupdate
        private void AutoUpdateForm_Load(object sender, EventArgs e)
        {
            m_AutoUpdate.AutoUpdateFormIsVisible = true;
        }

        private void AutoUpdateForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // For example, pressing the window's close box on a required update: Yes sets Abort
            // and lets the close go on, while No or Cancel cancels the close.
            if (m_AutoUpdate.UpdatesRequired && !allowClosing)
            {
                var reason = e.CloseReason.ToString();

                DialogResult result = XtraMessageBox.Show(
                    String.Format(Properties.strings.AutoUpdateForm_This_update_is_required_Do_you_really_want_to_quit, m_AutoUpdate.ApplicationName),
                Properties.strings.AutoUpdateForm_Update_required,
                 MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);

                if (result == DialogResult.Yes)
                {
                    this.DialogResult = DialogResult.Abort;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                m_AutoUpdate.AutoUpdateFormIsVisible = false;
            }
        }
        private void CheckForNewVersion()
        {
            String msg = Properties.strings.AutoUpdateForm_Checking_for_new_version___;
            lblAutoUpdate.Text = msg;
            lblNewVersion.Text = "";
            lblRecommendation.Text = "";
            String hash = String.Empty;

            // call the updater, asynchronously
            IAsyncResult res = m_AutoUpdate.BeginUpdate(EndManualUpdate);
        }

        /// <summary>
        /// AsyncState holds the UpdateDelegate that started the call, and EndInvoke returns its
        /// UpdateResult or throws the check's exception. An exception is sent to the status bar and
        /// the log instead of the form.
        /// </summary>
        private void EndManualUpdate(IAsyncResult ar)
        {
            try
            {
                UpdateDelegate caller = (UpdateDelegate)ar.AsyncState;
                UpdateResult hash = caller.EndInvoke(ar);
                this.UpdateGui(hash);
            }
            catch (Exception ex)
            {
                m_AutoUpdate.Printer.Print(PrinterTarget.StatusBar, Properties.strings.AutoUpdateForm_Error_when_updating + ": " + ex.Message);
                m_AutoUpdate.Printer.Print(PrinterTarget.Log, Properties.strings.AutoUpdateForm_Error_when_updating + ": " + ex.ToString(), ValnoLor.Logging.LogLevel.Error.ToString());
            }
        }

        private void UpdateGui(UpdateResult updateResult)
        {

            // Returns if the form is already gone, so no BeginInvoke is made on a disposed form; a
            // call from another thread is queued and the queued call runs the rest.
            if (FormHelper.FormIsNullOrDisposed(this)) return;
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new updateGuiDDelegate(UpdateGui), updateResult);
                return;
            }


            UpdateResultEnum r = updateResult.Result;
            bool isNewRelease = r == UpdateResultEnum.NewRelease;
            lblNewVersion.Visible = isNewRelease;
            lblRecommendation.Visible = isNewRelease;
            btnInstall.Visible = isNewRelease;
            // The changelog link needs a new release and a release-notes URL that is not blank.
            linkChangelog.Visible = isNewRelease && m_AutoUpdate.ReleaseNotesURL.Trim() != "";
            btnClose.Visible = !m_AutoUpdate.UpdatesRequired;
            btnRecheck.Visible = !m_AutoUpdate.UpdatesRequired;

            // With a required update the close button is hidden, so install takes its horizontal
            // position.
            if (m_AutoUpdate.UpdatesRequired)
            {
                if (updateResult.Filename != String.Empty)
                    m_FileName = updateResult.Filename;
                lblRecommendation.Text = Properties.strings.AutoUpdateForm_Press_install_to_upgrade_to_latest_version;
                btnInstall.Left = btnClose.Left;
            }
            else
            {
                lblRecommendation.Text = Properties.strings.AutoUpdateForm_Installing_the_latest_version_is_recommended;
            }

            if (r == UpdateResultEnum.NewRelease)
            {
                String msg = Properties.strings.AutoUpdateForm_A_new_version_is_available_;
                // The shown version is LatestVersion, while the build date, formatted yyyy-MM-dd,
                // is read from updateResult.NewVersion.
                String newVersion = String.Format("{0} v{1} (build {2})", m_AutoUpdate.ApplicationName, m_AutoUpdate.LatestVersion, ValnoLor.Common.Version.GetAssemblyBuildDate(updateResult.NewVersion).ToString("yyyy-MM-dd"));
                lblNewVersion.Text = newVersion;
                lblAutoUpdate.Text = msg;
                lblAutoUpdate.ForeColor = Color.DarkGreen;
            }
            else if (r == UpdateResultEnum.NoUpdates)
            {
                String msg = Properties.strings.AutoUpdateForm_You_have_the_latest_version;
               

                lblAutoUpdate.Text = msg;
                lblAutoUpdate.ForeColor = SystemColors.ControlText;

                // A required-update dialog with nothing to install closes itself with No.
                // allowClosing is set first (Mono closes a dialog once DialogResult is set) so that FormClosing does not prompt.
                if (m_AutoUpdate.UpdatesRequired)
                {
                    // Auto close
                    allowClosing = true;
                    DialogResult = DialogResult.No;
                    Close();
                }
            }
            else if (r == UpdateResultEnum.CouldNotConnect)
            {
                // Proxy and recheck are shown even for required updates, so the user can change
                // the connection and try again; the error text follows on a new line.
                btnProxy.Visible = true;
                
                String msg = Properties.strings.AutoUpdateForm_Could_not_check_for_new_version__try_again_later + Environment.NewLine + updateResult.Error;
                lblAutoUpdate.Text = msg;
                lblAutoUpdate.ForeColor = Color.DarkRed;

                btnRecheck.Visible = true;
                btnRecheck.Enabled = true;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Sets the status text from any thread, and does nothing once the form or the label is
        /// disposed.
        /// </summary>
        internal void Print(String msg)
        {
            if (FormHelper.FormIsNullOrDisposed(this)) return;
            if (FormHelper.ControlIsNullOrDisposed(lblAutoUpdate)) return;
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new PrintDelegate(Print), msg);
                return;
            }
            lblAutoUpdate.Text = msg;
        }

        /// <summary>
        /// allowClosing is set before Close so FormClosing does not prompt.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            allowClosing = true;
            Close();
        }
        /// <summary>
        /// allowClosing is set before UpdateAndRestart, so if the form then closes, FormClosing
        /// lets it close without the prompt.
        /// </summary>
        private void btnRestart_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(m_FileName));
            
            DialogResult = DialogResult.Abort;
            allowClosing = true;
            m_AutoUpdate.UpdateAndRestart();
        }
        /// <summary>
        /// Recheck stays disabled until a CouldNotConnect result enables it again; other results
        /// leave it disabled.
        /// </summary>
        private void btnRecheck_Click(object sender, EventArgs e)
        {
            CheckForNewVersion();
            btnRecheck.Enabled = false;
        }
        private void linkChangelog_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            OpenWebPage.OpenWebPageAsync(m_AutoUpdate.ReleaseNotesURL, m_AutoUpdate.Language);
        }
        /// <summary>
        /// The button's designer DialogResult is Cancel; resetting it to None keeps the dialog open
        /// after the proxy is configured.
        /// </summary>
        private void btnProxy_Click(object sender, EventArgs e)
        {
            m_AutoUpdate.OnConfigureProxy(new EventArgs());
            DialogResult = DialogResult.None;
        }
        #endregion
    }
}
