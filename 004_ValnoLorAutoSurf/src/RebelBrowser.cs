/*
 * Extends the Gecko browser control with helpers the auto-surf steps use. It can evaluate script
 * in the current window and return the result, post form or raw bodies through navigation with
 * extra headers, and read a MIME input stream back as text. It can also set the body's inline
 * style and inject jQuery with its plugins into the page head. The dictionary overloads of
 * NavigateAndPost encode their data as form-urlencoded and all end in the raw-string overload,
 * which builds the MIME stream Gecko sends.
 */
using System;
using System.Collections.Generic;
using Gecko;
using Gecko.DOM;
using Gecko.IO;
using ValnoLor.AutoSurf.Properties;
using ValnoLor.Common;
using ValnoLor.Logging;

namespace ValnoLor.AutoSurf
{
    public class RebelBrowser : GeckoWebBrowser
    {
        /// <summary>
        /// Evaluates the code in a JS context bound to the current Window and returns its result as
        /// a string; the context is disposed as soon as evaluation finishes.
        /// </summary>
        public string ExecuteJS(string jsCode)
        {
            string retVal = "";
            using (AutoJSContext context = new AutoJSContext(Window))
            {
                
                context.EvaluateScript(jsCode, out retVal);
            }
            return retVal;
        }
        public void NavigateAndPost(string url, Dictionary<string, string> postData)
        {
            NavigateAndPost(url, string.Empty, postData);
        }

        public void NavigateAndPost(string url, string referer, Dictionary<string, string> postData)
        {
            NavigateAndPost(url, referer, StringHelper.StringToPostData(postData), null, "application/x-www-form-urlencoded");
        }

        public void NavigateAndPost(string url, string referer, Dictionary<string, string> postData, Dictionary<string, string> headers)
        {
            NavigateAndPost(url, referer, StringHelper.StringToPostData(postData), headers, "application/x-www-form-urlencoded");
        }

        /// <summary>
        /// Content-Type is added before the caller's headers. A null headers dictionary simply adds
        /// nothing.
        /// </summary>
        public void NavigateAndPost(string url, string referer, string postData, Dictionary<string, string> headers, string contentType)
        {
            var mimeStream = MimeInputStream.Create();
            mimeStream.SetData(postData);
            mimeStream.AddHeader("Content-Type", contentType);
            if (headers != null)
            {
                foreach (var header in headers)
                {
                    mimeStream.AddHeader(header.Key, header.Value);
                }
            }
            // Makes the stream emit a Content-Length header matching the body set above.
            mimeStream.AddContentLength = true;

            // The referer is passed through unchanged; the two-argument overload sends an empty
            // string.
            Navigate(url, GeckoLoadFlags.None, referer, mimeStream, null);

        }

        /// <summary>
        /// Returns the decoded body with leading and trailing whitespace trimmed.
        /// </summary>
        internal string ReadGeckoMIMEInputStreamAsUTF8(MimeInputStream stream)
        {
            int length = 2048;
            var data = new Byte[length];
            // Reads the stream in chunks of 2048 bytes until it is exhausted.
            var body = new System.IO.MemoryStream();
            int read;
            while ((read = stream.Read(data, 0, length)) > 0)
                body.Write(data, 0, read);

            // Only the bytes actually read are decoded.
            return System.Text.Encoding.UTF8.GetString(body.ToArray()).Trim();
        }

        /// <summary>
        /// Replaces the body's entire inline style text. Only when a debugger is attached is the
        /// style read back, throwing if the browser did not keep it exactly; otherwise the method
        /// always returns true.
        /// </summary>
        public bool InjectCssOnBody(string style)
        {
            Document.Body.Style.CssText = style;
            if (System.Diagnostics.Debugger.IsAttached && Document.Body.Style.CssText != style)
                throw new Exception("Style was not applied. Try again.");
            return true;
        }

        /// <summary>
        /// Appends one script element to the first head element. Returns false only if the element
        /// cannot be created.
        /// </summary>
        public bool InjectJQuery(string scriptAtPageLoad)
        {
            var head = Document.GetElementsByTagName("head")[0];
            GeckoElement jqueryScript;

            try
            {
                jqueryScript = Document.CreateElement("script");
            }
            catch (Exception ex)
            {
                LogEngine.Log("Error when creating jquery script element! " + ex.Message, LogLevel.Error);
                return false;
            }

            jqueryScript.SetAttribute("type", "text/javascript");
            // The script holds jQuery, the scrollTo and highlight plugins, a variable named by
            // JQuery.Shortcut set from jQuery.noConflict(), and then scriptAtPageLoad. noConflict
            // gives $ back to whatever the page had, so injected code reaches jQuery through the
            // shortcut variable.
            jqueryScript.TextContent = Resources.jquery_min + Resources.jquery_scrollTo_min + Resources.jquery_highlight_3 +
                                       string.Format("var {0} = jQuery.noConflict();", JQuery.Shortcut) +
                                       scriptAtPageLoad;

            head.AppendChild(jqueryScript);

            return true;
        }
    }
}
