// Stand-in for GeckoFX's typed HTML element wrappers (namespace Gecko.DOM) over the AngleSharp DOM.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using Gecko.IO;

namespace Gecko.DOM
{
    public class GeckoAnchorElement : GeckoHtmlElement
    {
        internal GeckoAnchorElement(IElement element) : base(element) { }
    }

    public class GeckoButtonElement : GeckoHtmlElement
    {
        internal GeckoButtonElement(IElement element) : base(element) { }
    }

    public class GeckoInputElement : GeckoHtmlElement
    {
        internal GeckoInputElement(IElement element) : base(element) { }
        public string Value { get { return ((IHtmlInputElement)Element).Value; } set { ((IHtmlInputElement)Element).Value = value; } }
    }

    public class GeckoTableElement : GeckoHtmlElement
    {
        internal GeckoTableElement(IElement element) : base(element) { }
    }

    public class GeckoFrameElement : GeckoHtmlElement
    {
        internal GeckoFrameElement(IElement element) : base(element) { }
        public GeckoWindow ContentWindow { get { return OwnerDocument.FrameWindow(Element); } }
    }

    public class GeckoIFrameElement : GeckoFrameElement
    {
        internal GeckoIFrameElement(IElement element) : base(element) { }
    }

    public class GeckoFormElement : GeckoHtmlElement
    {
        internal GeckoFormElement(IElement element) : base(element) { }

        public GeckoElementCollection Elements { get { return new GeckoElementCollection(((IHtmlFormElement)Element).Elements); } }

        /// <summary>Sends the form's fields as a browser does (urlencoded, GET in the query, POST in the body).</summary>
        internal void Submit(IElement submitter)
        {
            var pairs = new List<string>();
            System.Action<string, string> add = (n, v) => pairs.Add(WebUtility.UrlEncode(n) + "=" + WebUtility.UrlEncode(v ?? ""));
            foreach (var e in ((IHtmlFormElement)Element).Elements)
            {
                var name = e.GetAttribute("name");
                if (string.IsNullOrEmpty(name) || e.HasAttribute("disabled")) continue;
                var input = e as IHtmlInputElement;
                var type = (input != null ? input.Type : e.GetAttribute("type") ?? "").ToLowerInvariant();
                var select = e as IHtmlSelectElement;
                if (select != null)
                {
                    var chosen = select.Options.Where(o => o.IsSelected).ToList();
                    if (chosen.Count == 0 && !select.IsMultiple && select.Options.Length > 0) chosen.Add(select.Options[0]);
                    chosen.ForEach(o => add(name, o.Value));
                }
                else if (e is IHtmlTextAreaElement) add(name, ((IHtmlTextAreaElement)e).Value);
                else if (e is IHtmlButtonElement || type == "submit" || type == "image" || type == "reset" || type == "button" || type == "file")
                {
                    // File inputs never reach an add below because they are never the submitter,
                    // and image buttons send 0 for both coordinates; a browser sends a file
                    // input's file name and the point clicked on the image.
                    if (e != submitter) continue;
                    if (type == "image") { add(name + ".x", "0"); add(name + ".y", "0"); }
                    else add(name, e.GetAttribute("value"));
                }
                else if (type == "checkbox" || type == "radio") { if (input.IsChecked) add(name, e.GetAttribute("value") ?? "on"); }
                else add(name, input != null ? input.Value : e.GetAttribute("value"));
            }
            var data = string.Join("&", pairs);
            var doc = OwnerDocument;
            var action = Element.GetAttribute("action");
            if (string.IsNullOrWhiteSpace(action)) action = doc.Url == null ? "" : doc.Url.AbsoluteUri;
            var target = Element.GetAttribute("target");
            // The form's enctype is not read, so fields always go urlencoded; a browser sends
            // multipart/form-data or text/plain when the form asks for it.
            if ((Element.GetAttribute("method") ?? "").ToLowerInvariant() == "post")
            {
                var post = MimeInputStream.Create();
                post.AddHeader("Content-Type", "application/x-www-form-urlencoded");
                post.SetData(data);
                post.AddContentLength = true;
                doc.Open(action, target, post);
            }
            else if (!action.TrimStart().StartsWith("javascript:"))
            {
                var uri = doc.Resolve(action);
                if (uri != null) doc.Open(new System.UriBuilder(uri) { Query = data }.Uri.AbsoluteUri, target, null);
            }
        }
    }
}
