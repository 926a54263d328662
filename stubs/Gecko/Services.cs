// Stand-in for GeckoFX's engine services: preferences, the cookie store, Xpcom, the script contexts
// (no script is run: they throw NotSupportedException), MIME post streams, the logger and the image creator.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text;
using Gecko.Cookies;
using Gecko.Interop;

namespace Gecko
{
    public class GeckoPreferences
    {
        static readonly GeckoPreferences user = new GeckoPreferences();
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static GeckoPreferences User { get { return user; } }

        public object this[string name]
        {
            get { lock (values) { object v; return values.TryGetValue(name, out v) ? v : null; } }
            set { lock (values) values[name] = value; }
        }

        /// <summary>The proxy for an address from "network.proxy.type": 0 none, 1 manual (http/ssl host and port), else the system's.</summary>
        internal static IWebProxy Proxy(Uri uri)
        {
            var type = Convert.ToInt32(User["network.proxy.type"] ?? 5);
            if (type == 0) return null;
            if (type != 1) return WebRequest.DefaultWebProxy;
            var key = uri.Scheme == "https" && !string.IsNullOrEmpty(User["network.proxy.ssl"] as string) ? "ssl" : "http";
            var host = User["network.proxy." + key] as string;
            if (string.IsNullOrEmpty(host)) return null;
            var system = WebRequest.DefaultWebProxy;
            return new WebProxy(host, Convert.ToInt32(User["network.proxy." + key + "_port"] ?? 80)) { BypassProxyOnLocal = true, Credentials = system == null ? null : system.Credentials };
        }
    }

    /// <summary>The browser's cookie store, kept per host for all its requests.</summary>
    public static class CookieManager
    {
        static CookieContainer Jar { get { return CookieJar.Container; } }

        /// <summary>expiry is in seconds since 1970; one past DateTime's range never expires.</summary>
        public static void Add(string host, string path, string name, string value, bool isSecure, bool isHttpOnly, bool isSession, long expiry)
        {
            var cookie = new Cookie(name, value, path, host) { Secure = isSecure, HttpOnly = isHttpOnly };
            if (!isSession && expiry < 253402300799) cookie.Expires = DateTimeOffset.FromUnixTimeSeconds(Math.Max(0, expiry)).UtcDateTime;
            Jar.Add(cookie);
        }

        /// <summary>
        /// Jar.GetCookies also returns cookies set on parent paths and parent domains, so a
        /// same-named cookie on "/" or on the parent domain is expired too; GeckoFX removes only
        /// the cookie with exactly this host, name and path.
        /// </summary>
        public static void Remove(string host, string name, string path)
        {
            foreach (var scheme in new[] { "http://", "https://" })
                foreach (Cookie c in Jar.GetCookies(new Uri(scheme + host.TrimStart('.') + path)))
                    if (c.Name == name) c.Expired = true;
        }

        public static void RemoveAll() { CookieJar.Container = CookieJar.New(); }

        internal static string ScriptCookies(Uri url)
        {
            return string.Join("; ", Jar.GetCookies(url).Cast<Cookie>().Where(c => !c.HttpOnly).Select(c => c.Name + "=" + c.Value));
        }

        internal static void SetFromScript(Uri url, string cookie)
        {
            try { Jar.SetCookies(url, cookie); }
            catch (CookieException) { }
        }
    }

    public static class Xpcom
    {
        /// <summary>Ends the engine: page loads still running are aborted.</summary>
        public static void Shutdown() { Loader.AbortAll(); }
    }

    public class AutoJSContext : IDisposable
    {
        /// <summary>
        /// The window is ignored in this stub, while GeckoFX's AutoJSContext enters that window's
        /// script context.
        /// </summary>
        public AutoJSContext(GeckoWindow window) { }

        public bool EvaluateScript(string javaScript, out string result)
        {
            result = "";
            throw new NotSupportedException("This browser runs no script: " + javaScript);
        }

        public void Dispose() { }
    }

    public static class Printer
    {
        public static void Log(string message) { Trace.WriteLine(message, "Gecko"); }
    }
}

namespace Gecko.JQuery
{
    public class JQueryExecutor
    {
        public JQueryExecutor(GeckoWindow window) { }

        public object ExecuteJQuery(string jQuery)
        {
            throw new NotSupportedException("This browser runs no script: " + jQuery);
        }
    }
}

namespace Gecko.IO
{
    /// <summary>Post data with its headers; read back as headers, a blank line and the data.</summary>
    public class MimeInputStream
    {
        internal readonly List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();
        internal byte[] Data = new byte[0];
        int position;

        public static MimeInputStream Create() { return new MimeInputStream(); }

        public bool AddContentLength { get; set; }
        public void AddHeader(string name, string value) { Headers.Add(new KeyValuePair<string, string>(name, value)); }
        public void SetData(string data) { Data = Encoding.UTF8.GetBytes(data ?? ""); }

        public int Read(byte[] buffer, int offset, int count)
        {
            var head = string.Concat(Headers.Select(h => h.Key + ": " + h.Value + "\r\n"))
                + (AddContentLength ? "Content-Length: " + Data.Length + "\r\n" : "") + "\r\n";
            var all = Encoding.ASCII.GetBytes(head).Concat(Data).ToArray();
            var n = Math.Max(0, Math.Min(count, all.Length - position));
            Array.Copy(all, position, buffer, offset, n);
            position += n;
            return n;
        }
    }
}

namespace Gecko.Utils
{
    public static class WindowsImageCreator
    {
        /// <summary>The page is not rendered, so the picture is the control's blank background.</summary>
        public static Bitmap GetBitmap(GeckoWebBrowser browser, uint x, uint y, uint width, uint height)
        {
            // x and y are not read in this stub, while GeckoFX captures the width-by-height area
            // that starts at that point of the page.
            var bitmap = new Bitmap((int)width, (int)height);
            using (var g = Graphics.FromImage(bitmap)) g.Clear(browser.BackColor);
            return bitmap;
        }
    }
}

namespace Gecko.Cookies
{
    static class CookieJar
    {
        internal static System.Net.CookieContainer Container = New();
        internal static System.Net.CookieContainer New() { return new System.Net.CookieContainer(3000, 180, 4096); }
    }
}
