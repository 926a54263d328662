using System;
using System.Diagnostics;
using System.Threading;
using ValnoLor.Common;
using ValnoLor.Logging;

namespace ValnoLor.AutoUpdate
{
    /// <summary>
    /// Opens web pages in the default browser.
    /// </summary>
    internal static class OpenWebPage
    {
        /// <summary>
        /// Opens the url on a background thread running in the given UI language, so the caller
        /// does not wait for the browser to start.
        /// </summary>
        public static void OpenWebPageAsync(string url, string language)
        {
            var thread = new Thread(() =>
            {
                try
                {
                    Process.Start(url);
                }
                catch (Exception e)
                {
                    LogEngine.Log("Could not open " + url + ": " + e.Message, LogLevel.Warning);
                }
            });
            Localization.SetCurrentCultures(thread, language);
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
