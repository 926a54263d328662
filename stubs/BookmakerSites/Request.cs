// Stand-in for the bookmakers' web sites: one HTTP/1.1 request as the browser sends it (absolute or
// origin form), with its cookies and form fields.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Web;

namespace BookmakerSites
{
    public class Request
    {
        public string Method, Scheme, Host, Path, Body = "";
        public int Port;
        public NameValueCollection Query = new NameValueCollection(), Form = new NameValueCollection();
        public readonly Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, string> Cookies = new Dictionary<string, string>();

        /// <summary>The request on the connection; null at its end.</summary>
        public static Request Read(Stream stream, string scheme)
        {
            var line = ReadLine(stream);
            if (string.IsNullOrEmpty(line)) return null;
            var parts = line.Split(' ');
            if (parts.Length != 3) return null;
            var r = new Request { Method = parts[0].ToUpperInvariant(), Scheme = scheme };
            for (var h = ReadLine(stream); !string.IsNullOrEmpty(h); h = ReadLine(stream))
            {
                int colon = h.IndexOf(':');
                if (colon > 0) r.Headers[h.Substring(0, colon).Trim()] = h.Substring(colon + 1).Trim();
            }
            string host;
            r.Headers.TryGetValue("Host", out host);
            if (r.Method == "CONNECT")
            {
                var hostPort = parts[1].Split(':');
                r.Host = hostPort[0].ToLowerInvariant();
                r.Port = hostPort.Length > 1 ? int.Parse(hostPort[1]) : 443;
                return r;
            }
            var target = parts[1];
            Uri uri;
            // An origin-form target (Mono reads "/path" as an absolute file address).
            if (target.StartsWith("/") || !Uri.TryCreate(target, UriKind.Absolute, out uri)) uri = new Uri(scheme + "://" + (host ?? "localhost") + target);
            r.Host = uri.Host.ToLowerInvariant();
            r.Path = uri.AbsolutePath;
            r.Query = HttpUtility.ParseQueryString(uri.Query);
            string length, cookie;
            // Only a Content-Length body is read; a chunked body, which HTTP/1.1 allows, is left
            // on the stream unread.
            if (r.Headers.TryGetValue("Content-Length", out length) && int.Parse(length) > 0)
            {
                var body = new byte[int.Parse(length)];
                for (int n = 0, read; n < body.Length; n += read)
                    if ((read = stream.Read(body, n, body.Length - n)) == 0) return null;
                r.Body = Encoding.UTF8.GetString(body);
                r.Form = HttpUtility.ParseQueryString(r.Body);
            }
            if (r.Headers.TryGetValue("Cookie", out cookie))
                foreach (var c in cookie.Split(';'))
                    if (c.Contains("=")) r.Cookies[c.Split('=')[0].Trim()] = c.Substring(c.IndexOf('=') + 1).Trim();
            return r;
        }

        private static string ReadLine(Stream stream)
        {
            var sb = new StringBuilder();
            for (int b = stream.ReadByte(); b >= 0; b = stream.ReadByte())
            {
                if (b == '\n') return sb.ToString().TrimEnd('\r');
                sb.Append((char)b);
            }
            return sb.Length == 0 ? null : sb.ToString();
        }
    }
}
