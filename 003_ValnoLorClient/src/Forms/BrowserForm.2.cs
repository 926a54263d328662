/*
 * Hosts a Gecko browser in a form with an address box, Go and Close buttons and a spinner.
 * Navigation starts from the address box (Enter or Go) or from Navigate. The browser's events then
 * keep the box showing the current address and run the spinner from the start of navigation until
 * the document completes. Pop-ups and new tabs each open a fresh BrowserForm, and its browser is
 * handed back to Gecko.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ValnoLor.Client.Forms
{
    public partial class BrowserForm : DevExpress.XtraEditors.XtraForm
    {
        public BrowserForm()
        {
            InitializeComponent();
            Icon = Client.Properties.ResourcesHelper.Icon;
        }

        /// <summary>
        /// Exposes the inner browser so that NewWindow can give Gecko the browser of a newly
        /// created form.
        /// </summary>
        public Gecko.GeckoWebBrowser WebBrowser
        {
            get { return webBrowser1; }
        }

        private void BettingForm_Load(object sender, EventArgs e)
        {
        }       

        public void Navigate(string url)
        {
            webBrowser1.Navigate(url);
        }

        private void txtURL_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Return key navigates; other keys just edit the text.
            if (e.KeyCode == Keys.Return)
                webBrowser1.Navigate(txtURL.Text);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Stops any page load still running before the form closes.
            webBrowser1.Stop();
            Close();
        }

        private void btnGo_Click(object sender, EventArgs e)
        {
            webBrowser1.Navigate(txtURL.Text);
        }

        private void BrowserForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            spinningProgress1.Stop();
        }

        /// <summary>
        /// Starts the spinner and shows the target address before any content arrives.
        /// </summary>
        private void webBrowser1_Navigating(object sender, Gecko.Events.GeckoNavigatingEventArgs e)
        {
            spinningProgress1.Start();
            txtURL.Text = e.Uri.AbsoluteUri;
        }

        private void webBrowser1_Navigated(object sender, Gecko.GeckoNavigatedEventArgs e)
        {
            // Reads the address from the sending browser, which may differ from the address first
            // requested after a redirect.
            Gecko.GeckoWebBrowser browser = (Gecko.GeckoWebBrowser)sender;
            txtURL.Text = browser.Url.AbsoluteUri;
        }

        private void webBrowser1_DocumentCompleted(object sender, Gecko.Events.GeckoDocumentCompletedEventArgs e)
        {
            // Stops the spinner started in webBrowser1_Navigating.
            spinningProgress1.Stop();
            txtURL.Text = e.Uri.AbsoluteUri;
        }

        /// <summary>
        /// Closes this form when the page's window itself is closed.
        /// </summary>
        private void webBrowser1_WindowClosed(object sender, EventArgs e)
        {
            Close();
        }

        private void webBrowser_CreateWindow(object sender, Gecko.GeckoCreateWindowEventArgs e)
        {
            e.WebBrowser = NewWindow();
        }

        private void webBrowser_CreateTab(object sender, Gecko.GeckoCreateTabEventArgs e)
        {
            e.WebBrowser = NewWindow();
        }

        /// <summary>
        /// Each pop-up or tab gets its own shown form, and returning its browser makes Gecko load
        /// the new window there.
        /// </summary>
        private Gecko.GeckoWebBrowser NewWindow()
        {
            BrowserForm form = new BrowserForm();
            form.Show();
            return form.WebBrowser;
        }
    }
}
