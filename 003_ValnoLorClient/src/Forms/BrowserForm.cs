/*
 * Hosts an embedded Gecko browser in a window with an address box, a Go button, a Close button and
 * a loading spinner. Enter in the box or Go navigates to the typed text. The browser's navigation
 * events then rewrite the box with the current address and start or stop the spinner. Requests for
 * a new window or tab open another BrowserForm and return its browser, so each pop-up gets its own
 * form.
 */
using System;
using System.Windows.Forms;
using Gecko;
using Gecko.Events;
using ValnoLor.Client.Properties;
using ValnoLor.Common.Controls;

namespace ValnoLor.Client.Forms
{
    public partial class BrowserForm : DevExpress.XtraEditors.XtraForm
    {
        #region Constructor

        public BrowserForm()
        {
            InitializeComponent();

            this.Icon = ResourcesHelper.Icon;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Exposes the embedded browser so NewWindow can hand it to the engine, and so callers can
        /// drive navigation.
        /// </summary>
        public GeckoWebBrowser WebBrowser
        {
            get { return webBrowser1; }
        }

        #endregion

        #region Form Events

        /// <summary>
        /// Form closing
        /// </summary>
        private void BrowserForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // DocumentCompleted is the only other place that stops the spinner, so this covers a
            // form closed while a page is still loading.
            spinningProgress1.Stop();
        }

        private void txtURL_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter navigates, and the text is passed exactly as typed.
            if (e.KeyCode == Keys.Return)
            {
                this.webBrowser1.Navigate(this.txtURL.Text);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.webBrowser1.Stop();
            this.Close();
        }

        private void btnGo_Click(object sender, EventArgs e)
        {
            this.webBrowser1.Navigate(this.txtURL.Text);
        }

        #endregion



        #region GeckoWebBrowser

        private void webBrowser1_Navigating(object sender, GeckoNavigatingEventArgs e)
        {
            spinningProgress1.Start();
            // Shows the target while loading; Navigated and DocumentCompleted later overwrite the
            // box, so it ends on the final address.
            txtURL.Text = e.Uri.AbsoluteUri;
        }

        private void webBrowser1_Navigated(object sender, GeckoNavigatedEventArgs e)
        {
            var wb = (GeckoWebBrowser)sender;
            txtURL.Text = wb.Url.AbsoluteUri;
        }

        void webBrowser1_DocumentCompleted(object sender, GeckoDocumentCompletedEventArgs e)
        {
            spinningProgress1.Stop();
            txtURL.Text = e.Uri.AbsoluteUri;
        }

        private void webBrowser1_WindowClosed(object sender, EventArgs e)
        {
            // When the page closes its own window, the hosting form closes with it.
            this.Close();
        }

        private void webBrowser_CreateWindow(object sender, GeckoCreateWindowEventArgs e)
        {
            e.WebBrowser = NewWindow();
        }

        private void webBrowser_CreateTab(object sender, GeckoCreateTabEventArgs e)
        {
            e.WebBrowser = NewWindow();
        }

        private GeckoWebBrowser NewWindow()
        {
            // Each new form is shown modeless and lives on its own, even after this form closes.
            var newForm = new BrowserForm();

            newForm.Show();

            return newForm.WebBrowser;
        }

        #endregion


    }
}
