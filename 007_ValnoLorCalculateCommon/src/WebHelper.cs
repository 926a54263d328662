/*
 * Wraps HttpWebRequest for string downloads, form posts and file downloads, each request built by
 * CreateRequest with the current proxy, the TimeoutSec limit, gzip and deflate decoding and
 * optional credentials. DownloadString and a request from GetWebRequest both end in
 * GetResponseString, which reads the whole body as text. DownloadFile streams to disk and raises
 * DownloadProgress whenever the percentage changes. SetCustomProxy and TimeoutSec affect only
 * requests created after they are set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace ValnoLor.Calculate.Common
{
    /// <summary>
    /// HTTP downloads through the default proxy, or the one given to SetCustomProxy. User and
    /// password, when given, answer the server's authentication challenge.
    /// </summary>
    public class WebHelper : IDisposable
    {
        /// <summary>
        /// Carries the whole-number percentage computed in DownloadFile.
        /// </summary>
        public class ProgressEventArgs : EventArgs
        {
            public ProgressEventArgs(int progress) { Progress = progress; }
            /// <summary>Percent downloaded, 0-100.</summary>
            public int Progress { get; private set; }
        }

        public event EventHandler<ProgressEventArgs> DownloadProgress;

        private readonly Printer m_Printer;
        private readonly string m_Username;
        private readonly string m_Password;
        /// <summary>
        /// Starts as the system default proxy until SetCustomProxy replaces it.
        /// </summary>
        private IWebProxy m_Proxy = WebRequest.DefaultWebProxy;

        public int TimeoutSec { get; set; } = 30;

        /// <summary>
        /// Without a printer, DownloadFile failures are only reported through its result text, not
        /// logged.
        /// </summary>
        public WebHelper()
        {
        }

        public WebHelper(Printer printer, int timeoutSec, string username, string password)
        {
            m_Printer = printer;
            TimeoutSec = timeoutSec;
            m_Username = username;
            m_Password = password;
        }

        public void SetCustomProxy(IWebProxy proxy)
        {
            m_Proxy = proxy;
        }

        private HttpWebRequest CreateRequest(string url)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Proxy = m_Proxy;
            // Timeout bounds getting the response and request stream, ReadWriteTimeout each read
            // or write on them; both take milliseconds, so 30 seconds becomes 30000.
            request.Timeout = TimeoutSec * 1000;
            request.ReadWriteTimeout = TimeoutSec * 1000;
            request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            // Credentials are attached only when a user name is given; the password may be null.
            if (!string.IsNullOrEmpty(m_Username)) request.Credentials = new NetworkCredential(m_Username, m_Password);
            return request;
        }

        public string DownloadString(string url)
        {
            return GetResponseString(CreateRequest(url));
        }

        /// <summary>
        /// A request that posts the fields as a form; the body is sent here.
        /// </summary>
        public WebRequest GetWebRequest(string url, Dictionary<string, string> postFields)
        {
            var request = CreateRequest(url);
            // Keys and values are percent-escaped and joined with &: a to x y and b to null give
            // a=x%20y&b=.
            var body = Encoding.UTF8.GetBytes(string.Join("&", postFields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? ""))));
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = body.Length;
            // The body is already written when this returns, so the caller only needs
            // GetResponseString to send it and read the answer.
            using (var stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
            return request;
        }

        public string GetResponseString(WebRequest request)
        {
            // The response and reader are disposed even when reading fails, freeing the
            // connection.
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// Saves url to fileName, reporting progress. On success result is the saved file; on
        /// failure it is the error, the partial file is deleted and false is returned.
        /// </summary>
        public bool DownloadFile(string url, string fileName, out string result)
        {
            try
            {
                using (var response = CreateRequest(url).GetResponse())
                using (var input = response.GetResponseStream())
                using (var output = File.Create(fileName))
                {
                    // ContentLength is -1 when the server sends no length; progress then stays 0.
                    long total = response.ContentLength, done = 0;
                    int read, lastProgress = -1;
                    var buffer = new byte[81920];
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        done += read;
                        // With 40960 of 81920 bytes done this gives 50; multiplying before
                        // dividing keeps whole percents.
                        int progress = total > 0 ? (int)(done * 100 / total) : 0;
                        // lastProgress starts at -1, so the first chunk always raises the event;
                        // later chunks raise it only when the percent changes.
                        if (progress != lastProgress && DownloadProgress != null) DownloadProgress(this, new ProgressEventArgs(progress));
                        lastProgress = progress;
                    }
                }
                result = fileName;
                return true;
            }
            catch (Exception ex)
            {
                // The out text is the exception message, so a caller can show why the download
                // failed.
                result = ex.Message;
                if (m_Printer != null) m_Printer.Print(PrinterTarget.Log, "Download of " + url + " failed: " + ex, "Error");
                // The partial file is removed; a failure to delete it is ignored so the original
                // error is what gets returned.
                try { File.Delete(fileName); } catch (Exception) { }
                return false;
            }
        }

        public void Dispose()
        {
            // Dropping all subscribers is the only cleanup; requests hold nothing between calls.
            DownloadProgress = null;
        }
    }
}
