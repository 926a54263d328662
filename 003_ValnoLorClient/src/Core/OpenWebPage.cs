using System;
using System.Diagnostics;
using System.Threading;
using DevExpress.XtraEditors;
using ValnoLor.Client.Properties;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;

namespace ValnoLor.Client.Core
{
    /// <summary>
    /// Opens web pages in the user's default browser.
    /// </summary>
    public static class OpenWebPage
    {
        /// <summary>
        /// Throws when no browser could be started.
        /// </summary>
        public static void OpenWebPageSync(string url)
        {
            Process.Start(url);
        }

        /// <summary>
        /// Opens the page on a background thread. addTracking tells the site which product sent
        /// the user (unless the address already does); showError tells the user the address when
        /// no browser starts.
        /// </summary>
        public static void OpenWebPageAsync(string url, bool addTracking = true, bool showError = true)
        {
            if (addTracking && url.IndexOf("utm_source=", StringComparison.Ordinal) < 0)
                url += (url.Contains("?") ? "&" : "?") + "utm_source=" + Program.ApplicationCode + "&utm_medium=software";

            var thread = new Thread(() =>
            {
                try
                {
                    OpenWebPageSync(url);
                }
                catch (Exception e)
                {
                    Log.Print("Could not open " + url + ": " + e.Message, LogLevel.Warning);
                    if (showError) XtraMessageBox.Show(strings.OpenWebPage_Please_browse_to + " " + url, strings.OpenWebPage_Please_go_to_web_page);
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public static void OpenSubscribePageAsync(string campaign)
        {
            OpenWebPageAsync(URLs.Site + "subscribe?app=" + Program.ApplicationCode + "&utm_campaign=" + campaign);
        }
    }
}
