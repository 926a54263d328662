/*
 * Proxy.GetProxyFromSettings turns these settings into a web proxy: the system proxy when
 * ManualProxySettings is false, otherwise Host and Port.
 */
namespace ValnoLor.Common
{
    /// <summary>
    /// How to reach the internet: the system proxy, or a manual one with optional login.
    /// </summary>
    public class ProxySettings
    {
        /// <summary>
        /// Only the mode is set; Host, Username and Password stay null and Port zero, which are not
        /// read while ManualProxySettings is false.
        /// </summary>
        public ProxySettings(bool manualProxySettings)
        {
            ManualProxySettings = manualProxySettings;
        }

        public ProxySettings(bool manualProxySettings, string host, int port, bool useAuthentication, string username, string password)
            : this(manualProxySettings)
        {
            Host = host;
            Port = port;
            UseAuthentication = useAuthentication;
            Username = username;
            Password = password;
        }

        public bool ManualProxySettings { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
        public bool UseAuthentication { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
