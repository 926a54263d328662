// Stand-in for the bookmakers' web sites: an HTTP proxy on 127.0.0.1 that answers itself for the sites
// it knows. Plain http comes as absolute-form requests; https comes as CONNECT, after which the tunnel is
// ended here with the certificate setup-cert.sh made for the sites' host names (sites.pfx); CONNECT to
// any other host is a plain tunnel to it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace BookmakerSites
{
    public sealed class SitesServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly Dictionary<string, Site> sites;
        private readonly string certFile;
        private X509Certificate2 cert;

        /// <summary>accounts: bookmaker name (as in the odds file) → "user:password". Port 0 takes a free one.</summary>
        public SitesServer(string oddsFile, IDictionary<string, string> accounts, int port = 0, string certFile = null, string ratesFile = null)
        {
            OddsFile = oddsFile;
            RatesFile = ratesFile;
            this.certFile = certFile ?? DefaultCertFile;
            Func<string, string> account = b => accounts != null && accounts.ContainsKey(b) ? accounts[b] : null;
            sites = new Site[] { new Gamebookers(account("Gamebookers")), new Bet18(account("_18bet")), new ExchangeRates(() => RatesFile) }.ToDictionary(s => s.Host);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.BeginAcceptTcpClient(Accept, null);
        }

        public static string DefaultCertFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "valnolor-bookmakersites", "sites.pfx"); }
        }

        public int Port { get; private set; }

        /// <summary>The odds the pages show; read again for every page, so a changed file shows at once.</summary>
        public string OddsFile { get; set; }

        /// <summary>The exchange rates the rate site serves; none without a file.</summary>
        public string RatesFile { get; set; }

        private void Accept(IAsyncResult ar)
        {
            TcpClient client;
            try { client = listener.EndAcceptTcpClient(ar); }
            catch (ObjectDisposedException) { return; }
            catch (SocketException) { return; }
            listener.BeginAcceptTcpClient(Accept, null);
            Task.Run(() => Serve(client));
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    var request = Request.Read(stream, "http");
                    if (request == null) return;
                    if (request.Method == "CONNECT" && !sites.ContainsKey(request.Host))
                    {
                        // Any other https address: a plain tunnel to it, as a proxy does.
                        using (var remote = new TcpClient(request.Host, request.Port))
                        {
                            Write(stream, "HTTP/1.1 200 Connection established\r\n\r\n");
                            var other = remote.GetStream();
                            Task.WaitAny(stream.CopyToAsync(other), other.CopyToAsync(stream));
                        }
                        return;
                    }
                    if (request.Method == "CONNECT")
                    {
                        Write(stream, "HTTP/1.1 200 Connection established\r\n\r\n");
                        var ssl = new SslStream(stream, false);
                        ssl.AuthenticateAsServer(Certificate, false, SslProtocols.Tls12, false);
                        stream = ssl;
                        if ((request = Request.Read(stream, "https")) == null) return;
                    }
                    // One request a connection (Connection: close), so no idle connection holds one of the
                    // client's few connections to its proxy.
                    Site site;
                    var response = sites.TryGetValue(request.Host, out site) ? site.Handle(request, OddsLine.Read(OddsFile, request.Host))
                        : Response.Page(502, "No such site", "<p>This stand-in serves " + string.Join(", ", sites.Keys) + " only.</p>");
                    response.WriteTo(stream);
                }
                catch (IOException) { }
                catch (SocketException) { }
                catch (AuthenticationException) { }
            }
        }

        private X509Certificate2 Certificate
        {
            get { return cert ?? (cert = new X509Certificate2(certFile, "", X509KeyStorageFlags.Exportable)); }
        }

        internal static void Write(Stream stream, string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
