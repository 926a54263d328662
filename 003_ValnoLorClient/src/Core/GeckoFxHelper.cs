using System;
using System.IO;
using Gecko;
using ValnoLor.Common;

namespace ValnoLor.Client.Core
{
    /// <summary>
    /// Settings of the embedded browser engine: its proxy, cookies and disk cache.
    /// </summary>
    public static class GeckoFxHelper
    {
        /// <summary>
        /// A manual proxy is used for http and https; otherwise the browser goes direct.
        /// </summary>
        public static void SetProxy(ProxySettings settings)
        {
            if (settings == null || !settings.ManualProxySettings)
            {
                DisableProxy();
                return;
            }
            GeckoPreferences.User["network.proxy.http"] = settings.Host;
            GeckoPreferences.User["network.proxy.http_port"] = settings.Port;
            GeckoPreferences.User["network.proxy.ssl"] = settings.Host;
            GeckoPreferences.User["network.proxy.ssl_port"] = settings.Port;
            GeckoPreferences.User["network.proxy.type"] = 1;
        }

        public static void DisableProxy()
        {
            GeckoPreferences.User["network.proxy.type"] = 0;
        }

        public static void RemoveAllCookies()
        {
            CookieManager.RemoveAll();
        }

        public static void RemoveAllCookies(string domain, string name)
        {
            CookieManager.Remove(domain, name, "/");
        }

        /// <summary>
        /// Deletes the browser's disk cache of the application; false when its files are in use.
        /// </summary>
        public static bool ClearCache(string applicationCode)
        {
            string cache = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), applicationCode, "Cache");
            try
            {
                if (Directory.Exists(cache)) Directory.Delete(cache, true);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
