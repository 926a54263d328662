// Stands in for the program's update server: answers the version check of 007's AutoUpdate
// (a POST of Version, ApplicationCode, CustomerType, Username) and serves the files of a folder
// (version files, installers, web pages) over http on this machine.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace UpdateServer
{
    public sealed class UpdateServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string folder, prefix;

        public UpdateServer(string prefix, string folder)
        {
            this.prefix = prefix.EndsWith("/") ? prefix : prefix + "/";
            this.folder = folder;
            listener.Prefixes.Add(this.prefix);
            listener.Start();
            new Thread(Loop) { IsBackground = true, Name = "UpdateServer" }.Start();
        }

        public string Prefix { get { return prefix; } }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(c));
            }
        }

        void Serve(HttpListenerContext c)
        {
            try
            {
                string name = Uri.UnescapeDataString(c.Request.Url.AbsolutePath.Substring(new Uri(prefix).AbsolutePath.Length));
                byte[] body;
                if (c.Request.HttpMethod == "POST")
                {
                    using (var reader = new StreamReader(c.Request.InputStream, Encoding.UTF8))
                        body = Encoding.UTF8.GetBytes(Check(name, HttpUtility.ParseQueryString(reader.ReadToEnd())));
                }
                else
                {
                    string file = Path.GetFullPath(Path.Combine(folder, name));
                    if (Directory.Exists(file)) // a folder answers with the names of its files
                        body = Encoding.UTF8.GetBytes(string.Join("\n", Directory.GetFiles(file).Select(Path.GetFileName)));
                    else if (File.Exists(file)) body = File.ReadAllBytes(file);
                    else { c.Response.StatusCode = 404; c.Response.Close(); return; }
                }
                Console.WriteLine("{0} {1} -> {2} bytes", c.Request.HttpMethod, c.Request.Url, body.Length);
                c.Response.ContentLength64 = body.Length;
                c.Response.OutputStream.Write(body, 0, body.Length);
                c.Response.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("error: " + ex.Message);
                try { c.Response.Abort(); } catch (Exception) { }
            }
        }

        /// <summary>
        /// Empty when the asker runs the latest version in &lt;ApplicationCode&gt;Version.txt of the
        /// asked folder, else {"Url","Version"} of that version's installer there (*-&lt;version&gt;.exe).
        /// </summary>
        string Check(string path, System.Collections.Specialized.NameValueCollection form)
        {
            string dir = Path.Combine(folder, path), versionFile = Path.Combine(dir, form["ApplicationCode"] + "Version.txt");
            if (!File.Exists(versionFile)) return "";
            string latest = File.ReadAllText(versionFile).Trim();
            System.Version asked;
            if (System.Version.TryParse(form["Version"], out asked) && new System.Version(latest) <= asked) return "";
            string setup = Directory.GetFiles(dir, "*-" + latest + ".exe").Select(Path.GetFileName).FirstOrDefault();
            if (setup == null) return "";
            return "{\"Url\":\"" + prefix + path + Uri.EscapeDataString(setup) + "\",\"Version\":\"" + latest + "\"}";
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
