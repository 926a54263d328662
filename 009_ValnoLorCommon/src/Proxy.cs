using System;
using System.Net;

namespace ValnoLor.Common
{
    /// <summary>
    /// The proxy all web requests of the program use.
    /// </summary>
    public static class Proxy
    {
        /// <summary>
        /// The system's proxy for web addresses as manual settings, or system settings when it goes
        /// direct.
        /// </summary>
        public static ProxySettings AutoDetect()
        {
            var target = new Uri("http://www.example.com/");
            Uri proxy = WebRequest.GetSystemWebProxy().GetProxy(target);
            if (proxy == null || proxy == target)
                return new ProxySettings(false);
            return new ProxySettings(true, proxy.Host, proxy.Port, false, string.Empty, string.Empty);
        }

        public static IWebProxy GetProxyFromSettings(ProxySettings settings)
        {
            if (settings == null || !settings.ManualProxySettings)
                return WebRequest.GetSystemWebProxy();
            var proxy = new WebProxy(settings.Host, settings.Port);
            if (settings.UseAuthentication)
                proxy.Credentials = new NetworkCredential(settings.Username, settings.Password);
            return proxy;
        }

        public static void Set(IWebProxy proxy)
        {
            WebRequest.DefaultWebProxy = proxy;
        }

        public static IWebProxy GetCurrent()
        {
            return WebRequest.DefaultWebProxy;
        }
    }
}
