/*
 * Loads, edits and applies proxy settings. InitProxy autodetects when the stored host equals
 * AUTODETECT, otherwise it rebuilds settings from stored values. ConfigureProxySettings shows a
 * dialog and saves only on OK. Each path applies the result to both the Proxy helper and the
 * embedded GeckoFx browser.
 */
using ValnoLor.Common;
using ValnoLor.Client.Forms;
using System.Windows.Forms;
using ValnoLor.Client.Forms.Options;
using ValnoLor.Client.Properties;

namespace ValnoLor.Client.Core {
    class ClientProxy{

        public const string AUTODETECT = "autodetect";

        public static void ConfigureProxySettings() {
            var savedSettings = GetSavedProxySettings();
            var frm = new ProxyForm(savedSettings);
            // Cancelling the dialog leaves both the stored and the applied settings unchanged.
            var dres = frm.ShowDialog(MainForm.Instance);
            if (dres == DialogResult.OK) {
                SaveProxySettings(frm.Settings);
            }
        }

        public static ProxySettings InitProxy() {
            ProxySettings proxySettings = null;
            if(Settings.Current.ProxyHost == AUTODETECT) {
                proxySettings = Proxy.AutoDetect();
                // Saving autodetected manual settings replaces the AUTODETECT host, so later
                // starts use the stored values.
                if(proxySettings.ManualProxySettings)
                    MainForm.Instance.SaveProxySettings(proxySettings); // Make it manual so it does not autodetect the next time
            } else {
                proxySettings = GetSavedProxySettings();
            }
            // The settings are always applied, even when autodetection gave no manual proxy.
            Proxy.Set(Proxy.GetProxyFromSettings(proxySettings));
            GeckoFxHelper.SetProxy(proxySettings);
            return proxySettings;
        }

        private static void SaveProxySettings(ProxySettings settings) {
            MainForm.Instance.SaveProxySettings(settings);
            Proxy.Set(Proxy.GetProxyFromSettings(settings));
            GeckoFxHelper.SetProxy(settings);
        }

        internal static ProxySettings GetSavedProxySettings() {
            return new ProxySettings(
                Settings.Current.ProxyManual,
                Settings.Current.ProxyHost,
                Settings.Current.ProxyPort,
                Settings.Current.ProxyAuth,
                Settings.Current.ProxyUsername,
                Settings.Current.ProxyPassword
                );
        }
    }
}
