// Stand-in for the bookmakers' web sites: a page or a redirect, written back on the connection.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BookmakerSites
{
    public class Response
    {
        public int Status = 200;
        public string Reason = "OK", Body = "";
        public readonly List<string> Headers = new List<string>();

        public static Response Page(int status, string title, string body)
        {
            return new Response
            {
                Status = status, Reason = status == 200 ? "OK" : status == 404 ? "Not Found" : "Bad Gateway",
                Body = "<!DOCTYPE html><html><head><title>" + title + "</title></head><body>" + body + "</body></html>",
            };
        }

        public static Response Redirect(string location)
        {
            var r = new Response { Status = 302, Reason = "Found" };
            r.Headers.Add("Location: " + location);
            return r;
        }

        public Response Cookie(string name, string value)
        {
            Headers.Add("Set-Cookie: " + name + "=" + value + "; Path=/; HttpOnly");
            return this;
        }

        public void WriteTo(Stream stream)
        {
            var body = Encoding.UTF8.GetBytes(Body);
            var head = new StringBuilder("HTTP/1.1 " + Status + " " + Reason + "\r\nContent-Type: text/html; charset=utf-8\r\n");
            foreach (var h in Headers) head.Append(h + "\r\n");
            head.Append("Content-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            SitesServer.Write(stream, head.ToString());
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }
    }
}
