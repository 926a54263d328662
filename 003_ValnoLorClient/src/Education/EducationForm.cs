/*
 * Shows a help window with an embedded browser for the online manual and a link to an ABC guide
 * PDF. Navigation inside the browser is filtered: the manual URL and pages on the vendor site stay
 * in the form, while pricing or subscribe pages and any other site are cancelled and opened
 * externally. The always-show checkbox is read from and written to Settings.Current.ShowManual.
 * After each page loads, the back and forward buttons are re-enabled according to the browser's
 * history.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ValnoLor.AutoSurf;
using ValnoLor.Client.Core;
using DevExpress.XtraEditors;
using ValnoLor.Client.Properties;

namespace ValnoLor.Client.Education
{
    public partial class EducationForm : XtraForm
    {
        #region Fields

        /// <summary>
        /// Chooses which of the two guide PDFs the ABC link opens.
        /// </summary>
        private readonly bool _fullAbc;

        private string _fullAbcLink = @"https://www.oddsvendor.example/files/ABCFullVersion.pdf";
        private string _freeAbcLink = @"https://www.oddsvendor.example/files/ABC.pdf";

        #endregion

        #region Constructor

        public EducationForm(bool fullAbc, bool loadOnlineManual)
        {
            InitializeComponent();

            Icon = ValnoLor.Client.Properties.ResourcesHelper.Icon;

            // This can raise CheckedChanged, which writes the same value back to the settings.
            chkAlwaysShow.Checked = Client.Properties.Settings.Current.ShowManual;

            _fullAbc = fullAbc;

            // Places the browser above the other controls in z-order.
            browser1.BringToFront();

            if (loadOnlineManual)
                LoadManual();
        }

        public bool AlwaysShow
        {
            get { return chkAlwaysShow.Checked; }
        }

        /// <summary>
        /// The string must come out identical on every call, because OpenUrlInThisForm matches it
        /// exactly. The value-bet application uses a different path, and the query string carries
        /// the application code.
        /// </summary>
        private string GetManualURL()
        {
            string apiProvider = "https://www.oddsvendor.example";
            string manualPath = apiProvider + "/manual";

            if (Program.IsVB)
                manualPath = apiProvider + "/valuebetting-manual";

            string manualQueryString = @"?utm_campaign=education&utm_medium=software&utm_source=" + Program.ApplicationCode + @"&gtm=no&utm_content=SoftwareManualClick";
            string webPage = manualPath + manualQueryString;
            return webPage;
        }

        /// <summary>
        /// The argument is ignored; this behaves like (false, false), using the free guide and
        /// loading no manual.
        /// </summary>
        public EducationForm(string dummy) : this(false, false)
        {
        }

        #endregion

        #region Form Events

        private void HelpForm_Load(object sender, EventArgs e)
        {
            Text = "Getting started with " + Program.FullName;
        }

        #endregion

        #region Functional

        internal void LoadManual()
        {
            browser1.Visible = true;
            browser1.Navigate(GetManualURL());
        }

        public void SetManualMode(Point location, int width, int height)
        {
            // The suffix is appended on each call, so calling twice shows it twice.
            Text = Text + " - Manual"; 
            StartPosition = FormStartPosition.Manual;
            Location = location;
            Size = new Size(width, height);
            Show();
            BringToFront();
        }

        #endregion

        #region Button Events

        private void btnCloseAndNeverShowAgain_Click(object sender, EventArgs e)
        {
            chkAlwaysShow.Checked = false;
            CloseAndCleanup();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            CloseAndCleanup();
        }

        private void CloseAndCleanup()
        {
            // Replaces the page with empty content before the form closes.
            browser1.LoadHtml("");
            Close();
        }

        #region Web Browser Navigation

        private void btnBack_Click(object sender, EventArgs e)
        {
            // GoBack returns false when there is nothing to go back to. The button is then
            // disabled until the next DocumentCompleted enables it again.
            bool canGoBack = browser1.GoBack();
            if (!canGoBack)
                btnBack.Enabled = false;
        }

        private void btnForward_Click(object sender, EventArgs e)
        {
            bool canGoForward = browser1.GoForward();
            if (!canGoForward)
                btnForward.Enabled = false;
        }

        private void browser1_DocumentCompleted(object sender, Gecko.Events.GeckoDocumentCompletedEventArgs e)
        {
            btnBrowser.Enabled = true;
            btnBack.Enabled = browser1.CanGoBack;
            btnForward.Enabled = browser1.CanGoForward;
        }

        private void linkAbc_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenWebPage.OpenWebPageAsync(_fullAbc ? _fullAbcLink : _freeAbcLink);
        }

        private void linkManual_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LoadManual();
        }

        private void txtUrl_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Enter key navigates; the typed text is passed to the browser as it stands.
            if (e.KeyCode != Keys.Return)
                return;

            browser1.Visible = true;
            browser1.Navigate(txtUrl.Text);
        }

        private void browser1_Navigating(object sender, Gecko.Events.GeckoNavigatingEventArgs e)
        {
            // The address box mirrors every navigation, including ones that are then cancelled and
            // sent to the external browser.
            txtUrl.Text = e.Uri.OriginalString;

            if (OpenUrlInThisForm(e.Uri.OriginalString))
                return;
            
            e.Cancel = true;
            OpenWebPage.OpenWebPageAsync(e.Uri.OriginalString);
        }

        /// <summary>
        /// The manual URL stays in the form. A vendor-site URL stays too, unless it contains
        /// "pricing" or "subscribe". Anything else, or an empty URL, goes out. The checks are
        /// case-insensitive because the URL is lowercased: a vendor-site address ending in
        /// "/Pricing" returns false.
        /// </summary>
        private bool OpenUrlInThisForm(string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;

            if (url == GetManualURL())
                return true;

            if (url.ToLower().Contains("oddsvendor.example"))
            {
                if (ValnoLor.Common.StringHelper.ContainsAny(url.ToLower(), new[] { "pricing", "subscribe" } ))
                    return false;

                return true;
            }

            return false;
        }

        private void chkAlwaysShow_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Current.ShowManual = chkAlwaysShow.Checked;
        }

        private void btnBrowser_Click(object sender, EventArgs e)
        {
            // Opens the page currently shown in the external browser; nothing happens before any
            // page has loaded.
            if (browser1.Url != null)
                OpenWebPage.OpenWebPageAsync(browser1.Url.ToString(), false, false);
        }

        #endregion

        #endregion
    }
}
