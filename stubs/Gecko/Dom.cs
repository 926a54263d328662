// Stand-in for GeckoFX's DOM wrappers (namespace Gecko): nodes, elements, documents and element
// collections over the AngleSharp DOM of the loaded page. Layout is not computed (sizes read 0).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using Gecko.Collections;
using Gecko.DOM;
using Gecko.IO;
using Gecko.ValnoLor;
using Gecko.WebIDL;

namespace Gecko
{
    public class GeckoNode
    {
        static readonly ConditionalWeakTable<INode, GeckoNode> wrappers = new ConditionalWeakTable<INode, GeckoNode>();
        internal readonly INode Node;

        internal GeckoNode(INode node)
        {
            Node = node;
            if (node is IDocument) wrappers.Add(node, this);
        }

        internal static GeckoNode Wrap(INode node)
        {
            return node == null ? null : wrappers.GetValue(node, Create);
        }

        static GeckoNode Create(INode n)
        {
            var e = n as IElement;
            if (e == null) return new GeckoNode(n);
            switch (e.LocalName)
            {
                case "a": return new GeckoAnchorElement(e);
                case "button": return new GeckoButtonElement(e);
                case "form": return new GeckoFormElement(e);
                case "input": return new GeckoInputElement(e);
                case "frame": return new GeckoFrameElement(e);
                case "iframe": return new GeckoIFrameElement(e);
                case "table": return new GeckoTableElement(e);
                default: return new GeckoHtmlElement(e);
            }
        }

        public string TextContent { get { return Node.TextContent; } set { Node.TextContent = value; } }
        public string NodeName { get { return Node.NodeName; } }
        public GeckoNode ParentNode { get { return Wrap(Node.Parent); } }
        public GeckoNode FirstChild { get { return Wrap(Node.FirstChild); } }
        public GeckoNode NextSibling { get { return Wrap(Node.NextSibling); } }
        public GeckoNode PreviousSibling { get { return Wrap(Node.PreviousSibling); } }
        /// <summary>An element's attributes; null for other nodes.</summary>
        public GeckoAttributeCollection Attributes { get { var e = Node as IElement; return e == null ? null : new GeckoAttributeCollection(e); } }
        /// <summary>
        /// A copy of the children taken at call time, unlike the DOM's childNodes list, which is
        /// live and follows later changes.
        /// </summary>
        public GeckoNodeCollection ChildNodes { get { return new GeckoNodeCollection(Node.ChildNodes.Select(Wrap)); } }
        internal GeckoDocument OwnerDocument { get { return (GeckoDocument)Wrap(Node.Owner); } }

        public GeckoNode AppendChild(GeckoNode child)
        {
            Node.AppendChild(child.Node);
            return child;
        }

        /// <summary>
        /// Returns a list fixed at call time, unlike the DOM's getElementsByTagName and
        /// getElementsByClassName results, which are live collections.
        /// </summary>
        public GeckoElementCollection GetElementsByTagName(string tagName)
        {
            return Descendants(e => tagName == "*" || string.Equals(e.LocalName, tagName, StringComparison.OrdinalIgnoreCase));
        }

        public GeckoElementCollection GetElementsByClassName(string classNames)
        {
            var names = classNames.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            return Descendants(e => names.All(e.ClassList.Contains));
        }

        GeckoElementCollection Descendants(Func<IElement, bool> match)
        {
            return new GeckoElementCollection(Node.GetDescendants().OfType<IElement>().Where(match));
        }
    }

    public class GeckoElement : GeckoNode
    {
        internal readonly IElement Element;
        internal GeckoElement(IElement element) : base(element) { Element = element; }

        public string Id { get { return Element.Id ?? ""; } }
        public string ClassName { get { return Element.ClassName ?? ""; } }
        public string InnerHtml { get { return Element.InnerHtml; } }
        public GeckoElement Parent { get { return (GeckoElement)Wrap(Element.ParentElement); } }
        public string TagName { get { return Element.TagName; } }
        public int ScrollHeight { get { return 0; } }
        public int ScrollWidth { get { return 0; } }
        public int ClientHeight { get { return 0; } }
        public int ClientWidth { get { return 0; } }

        public string GetAttribute(string name) { return Element.GetAttribute(name); }
        public void SetAttribute(string name, string value) { Element.SetAttribute(name, value); }
        public void RemoveAttribute(string name) { Element.RemoveAttribute(name); }
        public bool HasAttribute(string name) { return Element.HasAttribute(name); }

        public GeckoStyle Style { get { return new GeckoStyle(Element); } }
        public GeckoElementRbCollection GetElementCollectionByTagName(string tagName) { return GetElementsByTagName(tagName).ToRbCollection(); }
        public GeckoElementRbCollection GetElementCollectionByClassName(string classNames) { return GetElementsByClassName(classNames).ToRbCollection(); }
    }

    public class GeckoHtmlElement : GeckoElement
    {
        internal GeckoHtmlElement(IElement element) : base(element) { }

        /// <summary>Nothing is shown, so focus changes nothing a caller can see.</summary>
        public void Focus() { }

        /// <summary>
        /// Does a click's default action: follows the enclosing link, submits the form of a submit
        /// control, or toggles a check box or radio button. Page scripts are not run.
        /// </summary>
        public void Click()
        {
            for (var e = Element; e != null; e = e.ParentElement)
                if ((e.LocalName == "a" || e.LocalName == "area") && e.HasAttribute("href"))
                {
                    OwnerDocument.Open(e.GetAttribute("href"), e.GetAttribute("target"), null);
                    return;
                }
            IHtmlFormElement form;
            var input = Element as IHtmlInputElement;
            if (input != null)
            {
                var type = input.Type.ToLowerInvariant();
                if (type == "checkbox") input.IsChecked = !input.IsChecked;
                else if (type == "radio") input.IsChecked = true;
                if (type != "submit" && type != "image") return;
                form = input.Form;
            }
            else
            {
                var button = Element as IHtmlButtonElement;
                if (button == null || (button.GetAttribute("type") ?? "submit").ToLowerInvariant() != "submit") return;
                form = button.Form;
            }
            if (form != null) ((GeckoFormElement)Wrap(form)).Submit(Element);
        }
    }

    public class GeckoAttribute
    {
        readonly IAttr attr;
        internal GeckoAttribute(IAttr attr) { this.attr = attr; }
        public string NodeValue { get { return attr.Value; } }
        public string TextContent { get { return attr.Value; } }
    }

    public class GeckoAttributeCollection
    {
        readonly IElement element;
        internal GeckoAttributeCollection(IElement element) { this.element = element; }
        public GeckoAttribute this[string name] { get { return Wrap(element.Attributes[name]); } }
        public GeckoAttribute this[int index] { get { return Wrap(element.Attributes[index]); } }
        static GeckoAttribute Wrap(IAttr a) { return a == null ? null : new GeckoAttribute(a); }
    }

    public class GeckoDomDocument : GeckoNode
    {
        internal readonly IHtmlDocument Dom;
        internal readonly Dictionary<IElement, GeckoDocument> FrameDocs = new Dictionary<IElement, GeckoDocument>();
        internal readonly Dictionary<IElement, GeckoWindow> FrameWindows = new Dictionary<IElement, GeckoWindow>();
        internal GeckoWindow Window;

        internal GeckoDomDocument(IHtmlDocument dom, Uri url) : base(dom)
        {
            Dom = dom;
            Url = url;
        }

        public Uri Url { get; private set; }
        public GeckoHtmlElement Body { get { return (GeckoHtmlElement)Wrap(Dom.Body); } }
        public GeckoHtmlElement DocumentElement { get { return (GeckoHtmlElement)Wrap(Dom.DocumentElement); } }

        /// <summary>The cookies a page script would see for this document's address (no HttpOnly ones).</summary>
        public string Cookie
        {
            get { return Url == null ? "" : CookieManager.ScriptCookies(Url); }
            set { if (Url != null) CookieManager.SetFromScript(Url, value); }
        }

        public GeckoElement GetElementById(string id) { return (GeckoElement)Wrap(Dom.GetElementById(id)); }
        public GeckoHtmlElement GetHtmlElementById(string id) { return (GeckoHtmlElement)Wrap(Dom.GetElementById(id)); }
        public GeckoElement GetElementByName(string name) { return GetElementsByName(name).FirstOrDefault(); }
        /// <summary>
        /// The matches are copied into a list at call time, unlike the DOM's getElementsByName
        /// result, which is live.
        /// </summary>
        public GeckoElementCollection GetElementsByName(string name) { return new GeckoElementCollection(Dom.GetElementsByName(name)); }
        public GeckoHtmlElement CreateElement(string tagName) { return (GeckoHtmlElement)Wrap(Dom.CreateElement(tagName)); }

        internal Uri Resolve(string href)
        {
            var baseHref = Dom.QuerySelector("base[href]")?.GetAttribute("href");
            Uri baseUri = Url, uri;
            if (baseHref != null && Uri.TryCreate(Url, baseHref, out uri)) baseUri = uri;
            return baseUri != null && Uri.TryCreate(baseUri, href.Trim(), out uri) || Uri.TryCreate(href.Trim(), UriKind.Absolute, out uri) ? uri : null;
        }

        /// <summary>Follows a link or a form target from this document; script and same-page links do nothing.</summary>
        internal void Open(string href, string target, MimeInputStream post)
        {
            if (href == null || href.StartsWith("#") || href.TrimStart().StartsWith("javascript:", StringComparison.OrdinalIgnoreCase)) return;
            var uri = Resolve(href);
            if (uri != null && Window != null) Window.Open(uri, target, Url == null ? null : Url.AbsoluteUri, post);
        }

        internal GeckoWindow FrameWindow(IElement frame)
        {
            GeckoWindow w;
            if (!FrameWindows.TryGetValue(frame, out w))
            {
                GeckoDocument d;
                FrameDocs.TryGetValue(frame, out d);
                FrameWindows[frame] = w = new GeckoWindow(Window == null ? null : Window.Browser, Window, (GeckoFrameElement)Wrap(frame));
                w.SetDocument(d ?? GeckoDocument.Parse("", new Uri("about:blank")));
            }
            return w;
        }
    }

    public class GeckoDocument : GeckoDomDocument
    {
        internal GeckoDocument(IHtmlDocument dom, Uri url) : base(dom, url) { }

        // AngleSharp registers the code-page encodings, whose answer for code page 0 asks Windows and
        // fails under Mono; this provider, asked first, answers 0 as the runtime itself does.
        static GeckoDocument() { Encoding.RegisterProvider(new DefaultCodePage()); }

        sealed class DefaultCodePage : EncodingProvider
        {
            public override Encoding GetEncoding(int codepage) { return codepage == 0 ? Encoding.Default : null; }
            public override Encoding GetEncoding(string name) { return null; }
        }

        internal static GeckoDocument Parse(string html, Uri url) { return new GeckoDocument(new HtmlParser().ParseDocument(html), url); }

        /// <summary>Parses a response body: HTML and XML as markup (charset from the header or the page), anything else as text.</summary>
        internal static GeckoDocument Parse(Stream body, string contentType, Uri url)
        {
            var media = (contentType ?? "").Split(';')[0].Trim().ToLowerInvariant();
            var charset = Regex.Match(contentType ?? "", @"charset=""?([^;""\s]+)", RegexOptions.IgnoreCase);
            Encoding encoding = null;
            if (charset.Success) try { encoding = Encoding.GetEncoding(charset.Groups[1].Value); } catch (ArgumentException) { }
            if (media == "" || media.Contains("html") || media.Contains("xml"))
                return encoding == null ? new GeckoDocument(new HtmlParser().ParseDocument(body), url) : Parse(new StreamReader(body, encoding).ReadToEnd(), url);
            var doc = Parse("<pre></pre>", url);
            doc.Dom.QuerySelector("pre").TextContent = new StreamReader(body, encoding ?? Encoding.UTF8).ReadToEnd();
            return doc;
        }
    }

    public class GeckoNodeCollection : IEnumerable<GeckoNode>
    {
        readonly List<GeckoNode> items;
        internal GeckoNodeCollection(IEnumerable<GeckoNode> nodes) { items = nodes.ToList(); }
        public int Length { get { return items.Count; } }
        public GeckoNode this[int index] { get { return items[index]; } }
        public IEnumerator<GeckoNode> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A list of elements with the queries the autosurf steps run on it (on the listed elements, not their descendants, except GetElementsByTagName).</summary>
    public class GeckoElementCollection : List<GeckoElement>, IDomHtmlCollection<GeckoElement>
    {
        internal GeckoElementCollection(IEnumerable<IElement> elements) : base(elements.Select(e => (GeckoElement)Wrap(e))) { }
        protected GeckoElementCollection(IEnumerable<GeckoElement> elements) : base(elements) { }

        public int Length { get { return Count; } }
        static GeckoNode Wrap(INode n) { return GeckoNode.Wrap(n); }
        GeckoElementRbCollection Where(Func<GeckoElement, bool> match) { return new GeckoElementRbCollection(this.AsEnumerable().Where(match)); }

        public GeckoElementRbCollection ToRbCollection() { return new GeckoElementRbCollection(this); }
        public GeckoElement GetElementById(string id) { return Find(e => e.Id == id); }
        public GeckoElement GetElementByName(string name) { return Find(e => e.GetAttribute("name") == name); }
        public GeckoElement GetElementByContainsText(string text) { return Find(e => e.TextContent.Contains(text)); }
        public GeckoElement GetElementByExactText(string text) { return Find(e => e.TextContent.Trim() == text); }
        public GeckoElementRbCollection GetElementsByAttribute(string name, string value) { return Where(e => e.GetAttribute(name) == value); }
        public GeckoElementRbCollection GetElementsByContainsAttribute(string name, string value) { return Where(e => (e.GetAttribute(name) ?? "").Contains(value)); }
        public GeckoElementRbCollection GetElementsByContainsText(string name, string value) { return GetElementsByContainsAttribute(name, value); }
        public GeckoElementRbCollection GetElementsByContainsText(string text) { return Where(e => e.TextContent.Contains(text)); }
        public GeckoElementRbCollection GetElementsByExactText(string text) { return Where(e => e.TextContent.Trim() == text); }
        public GeckoElementRbCollection GetElementsByTagName(string tagName) { return new GeckoElementRbCollection(this.SelectMany(e => e.GetElementsByTagName(tagName))); }
    }
}

namespace Gecko.WebIDL
{
    /// <summary>The inline style of an element, kept in its style attribute.</summary>
    public class GeckoStyle
    {
        readonly IElement element;
        internal GeckoStyle(IElement element) { this.element = element; }
        public string CssText { get { return element.GetAttribute("style") ?? ""; } set { element.SetAttribute("style", value); } }
    }
}

namespace Gecko.Collections
{
    public interface IDomHtmlCollection<T> : IEnumerable<T>
    {
        int Length { get; }
    }
}

namespace Gecko.ValnoLor
{
    public class GeckoElementRbCollection : GeckoElementCollection
    {
        internal GeckoElementRbCollection(IEnumerable<GeckoElement> elements) : base(elements) { }
    }
}
