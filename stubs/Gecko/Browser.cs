// Stand-in for GeckoFX's browser control (GeckoWebBrowser), its windows and navigation events. It renders
// nothing and runs no script; pages load over HTTP(S) on a worker thread (proxy from GeckoPreferences
// "network.proxy.*", cookies from CookieManager), frames included, and the events are raised on the UI thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AngleSharp.Dom;
using Gecko.DOM;
using Gecko.Events;
using Gecko.IO;
using Gecko.Interop;

namespace Gecko
{
    public enum GeckoLoadFlags { None = 0 }

    public class GeckoWebBrowser : Control
    {
        readonly List<Uri> history = new List<Uri>();
        int historyIndex = -1;

        public GeckoWebBrowser()
        {
            Window = new GeckoWindow(this, null, null);
            Window.SetDocument(GeckoDocument.Parse("", new Uri("about:blank")));
        }

        public event EventHandler<GeckoNavigatingEventArgs> Navigating;
        public event EventHandler<GeckoNavigatedEventArgs> Navigated;
        public event EventHandler<GeckoDocumentCompletedEventArgs> DocumentCompleted;
        public event EventHandler<GeckoCreateWindowEventArgs> CreateWindow;
        public event EventHandler<GeckoCreateTabEventArgs> CreateTab;
        /// <summary>Raised when a page script closes its window; scripts are not run here.</summary>
        public event EventHandler WindowClosed;

        public GeckoWindow Window { get; private set; }
        public GeckoDocument Document { get { return Window.Document; } }
        /// <summary>The address of the last page loaded; null before the first.</summary>
        public Uri Url { get; private set; }
        public bool FrameEventsPropagateToMainWindow { get; set; } = true;
        /// <summary>
        /// Only stored, never read here; in GeckoFX, turning it on makes the browser observe HTTP
        /// traffic and raise events for it.
        /// </summary>
        public bool UseHttpActivityObserver { get; set; } = true;
        public bool CanGoBack { get { return historyIndex > 0; } }
        public bool CanGoForward { get { return historyIndex < history.Count - 1; } }

        public void Navigate(string url) { Navigate(url, GeckoLoadFlags.None, null, null, null); }

        /// <summary>
        /// The load flags are dropped here, so every load behaves as None; GeckoFX passes them on
        /// to the page load.
        /// </summary>
        public void Navigate(string url, GeckoLoadFlags loadFlags, string referrer, MimeInputStream postData, MimeInputStream headers)
        {
            Window.Load(url, referrer, postData, headers, -1);
        }

        public void LoadHtml(string html)
        {
            Window.Start(() => GeckoDocument.Parse(html, new Uri("about:blank")), -2);
        }

        public void Stop() { Window.Stop(); }

        public bool GoBack() { return Go(historyIndex - 1); }
        public bool GoForward() { return Go(historyIndex + 1); }

        bool Go(int index)
        {
            if (index < 0 || index >= history.Count) return false;
            Window.Load(history[index].AbsoluteUri, null, null, null, index);
            return true;
        }

        /// <summary>Runs the action on the UI thread, through Invoke once the control has a handle.</summary>
        internal void Ui(Action action)
        {
            if (!InvokeRequired) action();
            else try { Invoke(action); } catch (InvalidOperationException) { }
        }

        internal bool OnNavigating(GeckoNavigatingEventArgs e)
        {
            Ui(() => Navigating?.Invoke(this, e));
            return !e.Cancel;
        }

        internal void OnCompleted(GeckoWindow window, int historyIdx)
        {
            var url = window.Document.Url;
            if (window == Window)
            {
                Url = url;
                if (historyIdx >= 0) historyIndex = historyIdx;
                else if (historyIdx == -1)
                {
                    history.RemoveRange(historyIndex + 1, history.Count - historyIndex - 1);
                    history.Add(url);
                    historyIndex = history.Count - 1;
                }
                Navigated?.Invoke(this, new GeckoNavigatedEventArgs());
            }
            if (!FrameEventsPropagateToMainWindow && window != Window) return;
            if (FrameEventsPropagateToMainWindow) FramesCompleted(window.Document);
            DocumentCompleted?.Invoke(this, new GeckoDocumentCompletedEventArgs(url));
        }

        /// <summary>The frames loaded with a page complete before it, innermost first.</summary>
        void FramesCompleted(GeckoDomDocument doc)
        {
            foreach (var frame in doc.FrameWindows.Where(f => doc.FrameDocs.ContainsKey(f.Key)).Select(f => f.Value).ToList())
            {
                FramesCompleted(frame.Document);
                DocumentCompleted?.Invoke(this, new GeckoDocumentCompletedEventArgs(frame.Document.Url));
            }
        }

        /// <summary>A link or form aimed at a new tab (_blank) or window: the host may hand over a browser, else it loads here.</summary>
        internal GeckoWebBrowser OpenNew(bool tab)
        {
            GeckoWebBrowser browser = null;
            Ui(() =>
            {
                if (tab) { var e = new GeckoCreateTabEventArgs(); CreateTab?.Invoke(this, e); browser = e.WebBrowser; }
                else { var e = new GeckoCreateWindowEventArgs(); CreateWindow?.Invoke(this, e); browser = e.WebBrowser; }
            });
            return browser ?? this;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Window.Stop();
            base.Dispose(disposing);
        }
    }

    public class GeckoWindow
    {
        internal readonly GeckoWebBrowser Browser;
        internal readonly GeckoWindow ParentWindow;
        internal readonly GeckoFrameElement FrameElement;
        int loadId;
        WebRequest active;

        internal GeckoWindow(GeckoWebBrowser browser, GeckoWindow parent, GeckoFrameElement frame)
        {
            Browser = browser;
            ParentWindow = parent;
            FrameElement = frame;
        }

        public GeckoDocument Document { get; private set; }
        public GeckoFrameCollection Frames { get { return new GeckoFrameCollection(Document.Dom.QuerySelectorAll("frame, iframe")); } }
        public GeckoFrameCollection IFrames { get { return new GeckoFrameCollection(Document.Dom.QuerySelectorAll("iframe")); } }

        GeckoWindow Top { get { return ParentWindow == null ? this : ParentWindow.Top; } }

        internal void SetDocument(GeckoDocument doc)
        {
            Document = doc;
            doc.Window = this;
            doc.FrameWindows.Clear();
            foreach (var frame in doc.Dom.QuerySelectorAll("frame, iframe")) doc.FrameWindow(frame);
        }

        GeckoWindow FindFrame(string name)
        {
            foreach (var w in Document.FrameWindows.Values)
            {
                if (w.FrameElement.GetAttribute("name") == name) return w;
                var inner = w.FindFrame(name);
                if (inner != null) return inner;
            }
            return null;
        }

        /// <summary>Loads a link's or a form's target in the window its target attribute names.</summary>
        internal void Open(Uri uri, string target, string referrer, MimeInputStream post)
        {
            target = (target ?? "").Trim();
            var lower = target.ToLowerInvariant();
            GeckoWindow w = lower == "" || lower == "_self" ? this
                : lower == "_parent" ? ParentWindow ?? this
                : lower == "_top" ? Top
                : lower == "_blank" ? null : Top.FindFrame(target);
            if (w != null) { w.Load(uri.AbsoluteUri, referrer, post, null, -1); return; }
            if (Browser == null) return;
            Browser.OpenNew(lower == "_blank").Window.Load(uri.AbsoluteUri, referrer, post, null, -1);
        }

        internal void Load(string url, string referrer, MimeInputStream post, MimeInputStream headers, int historyIdx)
        {
            url = (url ?? "").Trim();
            // Script addresses run page script, which this browser does not do.
            if (url == "" || url.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase)) return;
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) && !Uri.TryCreate("http://" + url, UriKind.Absolute, out uri)) return;
            if (Browser == null || (ParentWindow == null && !Browser.OnNavigating(new GeckoNavigatingEventArgs(uri, this)))) return;
            Start(() => Loader.Fetch(uri, referrer, post, headers, 0, r => active = r), historyIdx);
        }

        internal void Start(Func<GeckoDocument> load, int historyIdx)
        {
            int id = Interlocked.Increment(ref loadId);
            Task.Run(() =>
            {
                var doc = load();
                Browser.Ui(() =>
                {
                    if (id != loadId || Browser.IsDisposed) return;
                    SetDocument(doc);
                    if (FrameElement != null) FrameElement.OwnerDocument.FrameDocs[FrameElement.Element] = doc;
                    Browser.OnCompleted(this, historyIdx);
                });
            });
        }

        internal void Stop()
        {
            Interlocked.Increment(ref loadId);
            var r = active;
            if (r != null) r.Abort();
        }
    }

    public class GeckoFrameCollection
    {
        readonly List<GeckoFrameElement> frames;
        internal GeckoFrameCollection(IEnumerable<IElement> elements) { frames = elements.Select(e => (GeckoFrameElement)GeckoNode.Wrap(e)).ToList(); }
        public int Count { get { return frames.Count; } }
        public GeckoFrameElement this[int index] { get { return frames[index]; } }
        public T FindByName<T>(string name) where T : GeckoFrameElement
        {
            return (T)(frames.FirstOrDefault(f => f.GetAttribute("name") == name) ?? frames.FirstOrDefault(f => f.Id == name));
        }
    }
}

namespace Gecko.Interop
{
    /// <summary>Fetches pages (and the frames in them) the way the browser asks for them.</summary>
    static class Loader
    {
        static readonly HashSet<WebRequest> running = new HashSet<WebRequest>();
        const string UserAgent = "Mozilla/5.0 (Windows NT 10.0; Win64; x64; rv:60.0) Gecko/20100101 Firefox/60.0";

        internal static GeckoDocument Fetch(Uri uri, string referrer, MimeInputStream post, MimeInputStream headers, int depth, Action<WebRequest> started)
        {
            GeckoDocument doc;
            if (uri.Scheme == "about") doc = GeckoDocument.Parse("", uri);
            else
                try
                {
                    var request = WebRequest.Create(uri);
                    var http = request as HttpWebRequest;
                    if (http != null)
                    {
                        http.UserAgent = GeckoPreferences.User["general.useragent.override"] as string ?? UserAgent;
                        http.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                        http.CookieContainer = Gecko.Cookies.CookieJar.Container;
                        http.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                        http.Proxy = GeckoPreferences.Proxy(uri);
                        if (!string.IsNullOrEmpty(referrer)) http.Referer = referrer;
                    }
                    if (headers != null) foreach (var h in headers.Headers) SetHeader(request, h.Key, h.Value);
                    lock (running) running.Add(request);
                    if (started != null) started(request);
                    try
                    {
                        if (post != null)
                        {
                            request.Method = "POST";
                            foreach (var h in post.Headers) SetHeader(request, h.Key, h.Value);
                            request.ContentLength = post.Data.Length;
                            using (var s = request.GetRequestStream()) s.Write(post.Data, 0, post.Data.Length);
                        }
                        WebResponse response;
                        try { response = request.GetResponse(); }
                        catch (WebException ex) when (ex.Response != null) { response = ex.Response; }
                        using (response)
                        using (var body = response.GetResponseStream())
                            doc = GeckoDocument.Parse(body, response.ContentType, response.ResponseUri);
                    }
                    finally { lock (running) running.Remove(request); }
                }
                catch (Exception ex)
                {
                    doc = GeckoDocument.Parse("<title>Problem loading page</title><p></p>", uri);
                    doc.Dom.QuerySelector("p").TextContent = ex.Message;
                }
            if (depth < 3)
                foreach (var frame in doc.Dom.QuerySelectorAll("frame[src], iframe[src]"))
                {
                    var src = frame.GetAttribute("src");
                    var u = src.TrimStart().StartsWith("javascript:", StringComparison.OrdinalIgnoreCase) ? null : doc.Resolve(src);
                    if (u != null && (u.Scheme == "http" || u.Scheme == "https" || u.Scheme == "about"))
                        doc.FrameDocs[frame] = Fetch(u, uri.AbsoluteUri, null, null, depth + 1, null);
                }
            return doc;
        }

        static void SetHeader(WebRequest request, string name, string value)
        {
            var http = request as HttpWebRequest;
            switch (name.ToLowerInvariant())
            {
                case "content-type": request.ContentType = value; break;
                case "content-length": break;
                case "referer": if (http != null) http.Referer = value; break;
                case "user-agent": if (http != null) http.UserAgent = value; break;
                case "accept": if (http != null) http.Accept = value; break;
                default: request.Headers[name] = value; break;
            }
        }

        internal static void AbortAll()
        {
            lock (running) foreach (var r in running.ToList()) r.Abort();
        }
    }
}

namespace Gecko.Events
{
    public class GeckoNavigatingEventArgs : System.ComponentModel.CancelEventArgs
    {
        internal GeckoNavigatingEventArgs(Uri uri, GeckoWindow window) { Uri = uri; DomWindow = window; }
        public Uri Uri { get; private set; }
        /// <summary>The window being navigated, still holding the document being left.</summary>
        public GeckoWindow DomWindow { get; private set; }
    }

    public class GeckoDocumentCompletedEventArgs : EventArgs
    {
        internal GeckoDocumentCompletedEventArgs(Uri uri) { Uri = uri; }
        public Uri Uri { get; private set; }
    }
}

namespace Gecko
{
    /// <summary>
    /// Carries no data here; GeckoFX's version carries the address navigated to, among other
    /// properties.
    /// </summary>
    public class GeckoNavigatedEventArgs : EventArgs { }

    public class GeckoCreateWindowEventArgs : EventArgs
    {
        /// <summary>The browser the new window's page loads in; left null, it loads in the asking browser.</summary>
        public GeckoWebBrowser WebBrowser { get; set; }
    }

    public class GeckoCreateTabEventArgs : EventArgs
    {
        public GeckoWebBrowser WebBrowser { get; set; }
    }
}
