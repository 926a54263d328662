/*
 * Runs the Betfair web login inside an embedded Gecko browser and turns the resulting cookies into
 * a session for the BetfairClient passed in. On load, StartLogin may first warn about a manual
 * proxy, then disables the browser proxy and opens the login page for the configured Betfair
 * domain; closing the form restores the proxy. Navigation events update the address box and
 * spinner and prefill the username on the login view. Once a betfair.com page carries a loggedIn
 * cookie, HandleBetfairCookie checks the session and the subscription token. The form closes with
 * OK on success, Abort on failure or a declined proxy warning, and Cancel from Close.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Gecko;
using Gecko.Events;

using log4net;
using ValnoLor.AutoSurf;
using ValnoLor.BetfairAPI;
using ValnoLor.Client.Core;
using ValnoLor.Client.Forms.Options;
using ValnoLor.Client.Properties;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using DevExpress.XtraEditors;
using ValnoLor.Client.Service;

namespace ValnoLor.Client.Forms.SubForm
{
    public partial class BetfairLoginForm : XtraForm
    {
        /// <summary>
        /// Set by the constructor; this form writes its SessionToken and DontLoginThisSession flag,
        /// and moves it to logged out on abort.
        /// </summary>
        private BetfairClient betfair = null;

        public BetfairLoginForm(BetfairClient client)
        {
            betfair = client;

            InitializeComponent();

            Icon = Properties.ResourcesHelper.BetfairIcon;

            // The address box is shown only in debug mode; pressing Enter in it navigates to the
            // typed address.
            txtURL.Visible = MainForm.Instance.DebugMode;

            // Handlers are attached here and detached in Form_FormClosing before the browser is
            // disposed.
            EventSetup();
            // Earlier login cookies are cleared before the first page loads, so
            // CheckForLoginCookie only reacts to a login made in this form.
            client.ClearLoginCookies();
        }

        private void BetfairLoginForm_Load(object sender, EventArgs e)
        {
            StartLogin();
        }

        /// <summary>
        /// Also called by Retry, which reloads a fresh login page and repeats the proxy check.
        /// </summary>
        private void StartLogin()
        {
            // The form is shown first, so the proxy prompt appears with the form already on
            // screen.
            Show();

            // A declined proxy warning aborts: the client is marked logged out, the form closes
            // with Abort, and login is blocked for this session.
            bool showForm = ProxyWarning();
            if (!showForm)
            {
                AbortLoginAndCloseWindow();
                betfair.DontLoginThisSession = true;
            }
            else
            {
                string product = "YOUR_BETFAIR_PRODUCT_ID";
                string productUrl = "https://www.betfair.com";
                string regurl = "http%3A%2F%2Fads.betfair.com%2Fredirect.aspx%3Fpid%3DYOUR_PARTNER_ID%26bid%3DYOUR_BANNER_ID";

                // The default login host is used unless the configured Betfair domain is the
                // Spanish, Italian or Romanian site, each of which has its own login host; any
                // other domain keeps the default.
                string url = string.Format("https://identitysso.betfair.com/view/login?product={0}&url={1}&regurl={2}", product, productUrl, regurl);
                DomainInformation domain = Properties.Settings.Current.BookmakerSettings.GetDomain(BookmakerEnum.Betfair);
                if (domain.Domain == "www.betfair.es")
                    url = string.Format("https://identitysso.betfair.es/view/login?product={0}&url={1}&regurl={2}", product, productUrl, regurl);
                else if (domain.Domain == "www.betfair.it")
                    url = string.Format("https://identitysso.betfair.it/view/login?product={0}&url={1}&regurl={2}", product, productUrl, regurl);
                else if (domain.Domain == "www.betfair.ro")
                    url = string.Format("https://identitysso.betfair.ro/view/login?product={0}&url={1}&regurl={2}", product, productUrl, regurl);

                // The browser proxy is turned off for the login and turned back on by
                // GeckoFxHelper.SetProxy when the form closes.
                GeckoFxHelper.DisableProxy();
                webBrowser.Navigate(url);
            }
        }

        /// <summary>
        /// Returns false only when four conditions hold: a manual proxy is set, the host is not
        /// autodetect, the host differs from the one the user already accepted, and the user picks
        /// Cancel. Every other case returns true.
        /// </summary>
        private bool ProxyWarning()
        {
            if (Settings.Current.ProxyManual)
            {
                if (Settings.Current.ProxyHost != "autodetect")
                {
                    if (Settings.Current.ProxyHost != Settings.Current.BetfairProxyWarningForHost)
                    {
                        DialogResult res = DevExpress.XtraEditors.XtraMessageBox.Show(
                            ValnoLor.Client.Properties.strings.BetfairLoginForm_Proxy_not_allowed, ValnoLor.Client.Properties.strings.BetfairLoginForm_Proxy_not_allowed_caption,
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk,
                            MessageBoxDefaultButton.Button1);
                        if (res == DialogResult.OK)
                        {
                            // Remembering the accepted host means the warning is not shown again
                            // until the proxy host changes.
                            Settings.Current.BetfairProxyWarningForHost = Settings.Current.ProxyHost;
                            Settings.Current.Save();
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        private void txtURL_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                webBrowser.Navigate(txtURL.Text);
            }
        }

        /// <summary>
        /// The Close button also carries DialogResult Cancel, so the caller sees Cancel with login
        /// blocked for this session.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            betfair.DontLoginThisSession = true;
            Close();
        }

        private void btnRetry_Click(object sender, EventArgs e)
        {
            StartLogin();
        }

        /// <summary>
        /// Teardown order: stop the page, detach the handlers so no event reaches a closing form,
        /// load a blank page, then dispose the browser. Failures are only logged, and the finally
        /// block restores the proxy whatever happens.
        /// </summary>
        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                spinningProgress1.Stop();

                if (!FormHelper.ControlIsNullOrDisposed(webBrowser))
                {
                    webBrowser.Stop();
                    EventTeardown();
                    webBrowser.Navigate("about:blank");
                    webBrowser.Dispose();
                }
            }
            catch (Exception ex)
            {
                Log.Print("Error when disposing webBrowserControl in BetfairLoginForm: " + ex.ToString(), LogLevel.Error);
            }
            finally
            {
                GeckoFxHelper.SetProxy();
            }
        }

        private void webBrowser_Navigating(object sender, GeckoNavigatingEventArgs e)
        {
            spinningProgress1.Start();

            string url = e.Uri.AbsoluteUri;
            txtURL.Text = url;

            // Registration pages need more room, so the form grows to 1100 by 830.
            if (url.Contains("/registration"))
                Size = new System.Drawing.Size(1100, 830);

            // Cookies are read from the current document at each navigation, which is how a
            // completed login is detected.
            CheckForLoginCookie(url, e.DomWindow.Document.Cookie);
        }

        /// <summary>
        /// HandleBetfairCookie runs only when the URL contains betfair.com and the cookie string
        /// contains loggedIn. Anything else is ignored and the page stays open.
        /// </summary>
        private void CheckForLoginCookie(string url, string cookies)
        {
            if (url.Contains("betfair.com"))
            {
                if (cookies.Contains("loggedIn"))
                    HandleBetfairCookie(cookies);
            }
        }

        private void webBrowser_Navigated(object sender, GeckoNavigatedEventArgs e)
        {
            GeckoWebBrowser web = (GeckoWebBrowser)sender;

            txtURL.Text = web.Url.AbsoluteUri;
        }

        private void webBrowser_DocumentCompleted(object sender, GeckoDocumentCompletedEventArgs e)
        {
            spinningProgress1.Stop();

            string url = e.Uri.AbsoluteUri;
            txtURL.Text = url;

            // Only the login view gets the CSS change and the username prefill; other pages are
            // left as they load.
            if (url.Contains("/view/login"))
            {
                // Hide the right AD. Kinda a hack but kinda works.
                string injectCss = "overflow: hidden ! important;";
                webBrowser.InjectCssOnBody(injectCss);

                FillUsername();
            }
        }

        /// <summary>
        /// Does nothing when no Betfair login is stored or its user name is empty.
        /// </summary>
        private void FillUsername()
        {
            BookmakerLogin login = LoginInfo.Instance.Current.GetLogin(BookmakerEnum.Betfair);
            if (login != null && login.UserName.Length > 0)
            {
                // Backslashes are doubled first and quotes escaped second, so the name fits inside
                // the single-quoted val argument. For example, O'Neil becomes O\'Neil and a\b
                // becomes a\\b. Reversing the order would double the backslash added before each
                // quote.
                string userName = login.UserName.Replace("\\", "\\\\").Replace("'", "\\'");
                string code = JQuery.GetCode("input[id=username]", string.Format("val('{0}')", userName));
                // The jQuery snippet is run by navigating the browser to it. Focus then moves to
                // the browser and on to the password field, so the user only has to type the
                // password.
                webBrowser.Navigate(code);
                this.webBrowser.Focus();

                string p2 = "$rb('input#password').focus().click()";
                webBrowser.InjectJQuery(p2);
            }
        }


        /// <summary>
        /// Extracts the session and loggedIn tokens, confirms the session, then checks the
        /// subscription token, and only full success closes with OK. A missing token shows an error
        /// and keeps the form open for Retry. Any other failure shows a message, blocks login for
        /// this session and aborts.
        /// </summary>
        private void HandleBetfairCookie(string cookies)
        {
            // Splitting on both ';' and space drops the separator spaces, so "a=1; b=2" gives
            // "a=1" and "b=2". If a cookie name appears more than once, the later value wins.
            string[] parts = cookies.Split(new char[] { ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);

            string loggedInToken = "";
            string sessionToken = "";
            foreach (string keyValue in parts)
            {
                if (keyValue.StartsWith(BetfairClient.CookieProductToken))
                {
                    sessionToken = StringHelper.TrimStringBeforeAndIncluding(keyValue, "=");
                }
                if (keyValue.StartsWith(BetfairClient.CookieLoggedIn))
                    loggedInToken = StringHelper.TrimStringBeforeAndIncluding(keyValue, "=");
            }

            if (string.IsNullOrEmpty(loggedInToken) || string.IsNullOrEmpty(sessionToken))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(ValnoLor.Client.Properties.strings.BetfairLoginForm_Failed_to_login_on_Betfair__retry_or_contact_support_, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            
            
            // Login
            bool success = false;
            // Any value other than true, ignoring case, leaves success false and falls through to
            // the failure path.
            if (loggedInToken.ToLower() == "true")
            {
                // The token is stored before KeepAlive runs, so it is set on the client even when
                // the check fails.
                betfair.SessionToken = sessionToken;

                KeepAliveResponse kar = Account.KeepAlive(sessionToken);

                if (kar.Status == KeepAliveStatus.Success)
                {
                    success = true;
                }
                else
                {
                    Log.Print("Betfair KeepAlive failed just after logging in!", LogLevel.Error);
                    success = false;
                }
            }

            if (success)
            {
                // Save cookies
                CookieCache.Save(BookmakerEnum.Betfair, cookies);

                // Check/Register subscription token
                bool ok = false;
                
                // Ok is accepted as is, and NeedsActivation is activated with the returned Value.
                // Every other status only gets a debug message, so ok stays false unless one of
                // the first two succeeds.
                BetfairSubscriptionStatus status = betfair.GetSubscriptionStatus();
                if (status.Status == BetfairSubscriptionTokenStatus.Ok)
                {
                    // Good
                    MainForm.Instance.PrintStatusDebug("Active subscription token found");
                    ok = true;
                }
                else if (status.Status == BetfairSubscriptionTokenStatus.NeedsActivation)
                {
                    MainForm.Instance.PrintStatus("Subscription token needs activation");
                    bool activated = betfair.ActivateSubscriptionToken(status.Value);
                    if (activated)
                    {
                        MainForm.Instance.PrintStatusDebug("Subscription token successfully activated");
                        ok = true;
                    }
                    else
                    {
                        MainForm.Instance.PrintStatusDebug("Failed to activate subscription token");
                    }                
                }
                else
                {
                    MainForm.Instance.PrintStatusDebug("GetSubscriptionStatus failed: Status = " + status.Status);
                }
                
                if (ok)
                {
                    MainForm.Instance.PrintStatus(ValnoLor.Client.Properties.strings.BetfairLoginForm_Successfully_logged_in_to_Betfair);
                    SuccessAndClose();
                    return;
                }
            }

            // Reached when loggedIn is not true, when KeepAlive fails, or when the subscription
            // step fails.
            DevExpress.XtraEditors.XtraMessageBox.Show(
                ValnoLor.Client.Properties.strings.BetfairLoginForm_Failed_to_login, ValnoLor.Client.Properties.strings.BetfairLoginForm_Failed_to_login_on_Betfair,
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            
            betfair.DontLoginThisSession = true;
            AbortLoginAndCloseWindow();
        }

        private void SuccessAndClose()
        {
            // OK marks success for the caller, as opposed to Abort from AbortLoginAndCloseWindow
            // and Cancel from the Close button.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void AbortLoginAndCloseWindow()
        {
            // Used both for a declined proxy warning and for a failed login.
            betfair.SetStateLoggedOut();
            DialogResult = DialogResult.Abort;
            Close();
        }

        /// <summary>
        /// Pop-up windows and new tabs are loaded into this same browser, so the whole login flow
        /// stays inside the form.
        /// </summary>
        private void webBrowser_CreateWindow(object sender, GeckoCreateWindowEventArgs e)
        {
            e.WebBrowser = webBrowser;
        }
        private void webBrowser_CreateTab(object sender, GeckoCreateTabEventArgs e)
        {
            e.WebBrowser = webBrowser;
        }

        private void btnOptions_Click(object sender, EventArgs e)
        {
            // Opens the options on the Betfair bookmaker setup page. A changed Betfair domain is
            // picked up on the next Retry, since StartLogin reads it each time.
            MainForm.Instance.ShowOptions(OptionsFormNew.OptionPageEnum.BookmakerSetupBetfair);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            OpenWebPage.OpenWebPageAsync(URLs.BetfairLoginAtStartup(Program.ApplicationCode), false, false);
        }


        #region Events
        private void EventSetup()
        {
            webBrowser.Navigating +=new EventHandler<GeckoNavigatingEventArgs>(webBrowser_Navigating);
            webBrowser.Navigated +=new EventHandler<GeckoNavigatedEventArgs>(webBrowser_Navigated);
            webBrowser.DocumentCompleted +=new EventHandler<GeckoDocumentCompletedEventArgs>(webBrowser_DocumentCompleted);
            webBrowser.CreateWindow +=new EventHandler<GeckoCreateWindowEventArgs>(webBrowser_CreateWindow);
            webBrowser.CreateTab += new EventHandler<GeckoCreateTabEventArgs>(webBrowser_CreateTab);
        }

        void EventTeardown()
        {
            webBrowser.Navigating -= new EventHandler<GeckoNavigatingEventArgs>(webBrowser_Navigating);
            webBrowser.Navigated -= new EventHandler<GeckoNavigatedEventArgs>(webBrowser_Navigated);
            webBrowser.DocumentCompleted -= new EventHandler<GeckoDocumentCompletedEventArgs>(webBrowser_DocumentCompleted);
            webBrowser.CreateWindow -= new EventHandler<GeckoCreateWindowEventArgs>(webBrowser_CreateWindow);
            webBrowser.CreateTab -= new EventHandler<GeckoCreateTabEventArgs>(webBrowser_CreateTab);
        }
        #endregion

        /// <summary>
        /// Wired by the designer in addition to webBrowser_DocumentCompleted, so both run when a
        /// document completes. This one makes the browser visible.
        /// </summary>
        private void webBrowser_DocumentCompleted_1(object sender, GeckoDocumentCompletedEventArgs e)
        {
            webBrowser.Visible = true;
        }
    }
}
