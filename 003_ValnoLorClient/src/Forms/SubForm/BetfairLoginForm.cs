/*
 * Runs the Betfair login in an embedded Gecko browser pointed at Betfair's SSO login page,
 * pre-filling the stored username. On each navigation it reads the page cookies. Once both the
 * loggedIn cookie and the product-token cookie are present, it stores the token on the
 * BetfairClient and confirms it with KeepAlive. It then caches the cookies, checks or activates
 * the subscription token and closes with DialogResult.OK. Failure paths close with Abort, mark the
 * client logged out and set DontLoginThisSession. StartLogin turns the Gecko proxy off before
 * navigating, and closing always restores the saved proxy settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ValnoLor.AutoSurf;
using ValnoLor.Client.Core;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using ValnoLor.BetfairAPI;
using ValnoLor.Client.Properties;
using DevExpress.XtraEditors;
using Gecko;
using Gecko.Events;
using ValnoLor.Client.Service;
using ValnoLor.Client.Forms.Options;

namespace ValnoLor.Client.Forms.SubForm
{    
    /// <summary>
    /// User will login to Betfair via the Betfair website normally.
    /// Cookies will automatically be kept after login.
    /// </summary>
    public class BetfairLoginForm : DevExpress.XtraEditors.XtraForm
    {                  
        /// <summary>
        /// Its navigation handlers are attached in EventSetup and removed in EventTeardown when the
        /// form closes.
        /// </summary>
        private ValnoLor.AutoSurf.RebelBrowser webBrowser;
        private ValnoLor.Common.Controls.SpinningProgress spinningProgress1;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnRetry;
        private DevExpress.XtraEditors.TextEdit txtURL;
        private DevExpress.XtraEditors.SimpleButton btnOptions;
        private DevExpress.XtraEditors.SimpleButton btnHelp;

        /// <summary>
        /// Receives the session token on success and the DontLoginThisSession flag when the login
        /// is declined or fails.
        /// </summary>
        private BetfairClient betfair = null;
        private System.ComponentModel.IContainer components = null;

        public BetfairLoginForm(BetfairClient client)
        {
            // Assigned before EventSetup and ClearLoginCookies, both of which depend on the
            // controls or the client being ready.
            betfair = client;

            InitializeComponent();

            this.Icon = ResourcesHelper.BetfairIcon;

            // The URL box is still updated on every navigation. Only its visibility depends on
            // debug mode.
            this.txtURL.Visible = MainForm.Instance.DebugMode;            

            EventSetup();
            client.ClearLoginCookies();
        }

        private void BetfairLoginForm_Load(object sender, EventArgs e)
        {        
            // The Load event starts the flow. StartLogin is also the Retry button's entry point.
            StartLogin();
        }

        /// <summary>Get domain part from URL in settings from server e.g. http://www.betfair.se/sweden/welcome.do will return se</summary>
        public static string GetDomainFromSettings()
        {
            try
            {
                DomainInformation di = Settings.Current.BookmakerSettings.GetDomain(BookmakerEnum.Betfair);
                return di.Domain.Substring(di.Domain.LastIndexOf(".") + 1);
            }
            catch (Exception ex)
            {
                LogEngine.Log(string.Format("Failed to get domain for Betfair from settings. {0}", ex), LogLevel.Error);
            }

            // Reached only when the settings lookup or the substring throws. The error is logged
            // first.
            return "com"; // default;
        }

        private void StartLogin()
        {            
            // Makes the window visible before the proxy dialog can appear. Calling Show on a form
            // that is already shown does nothing.
            this.Show();
            bool hasProxyConsent = ProxyWarning();

            if (!hasProxyConsent)
            {
                // Nothing is navigated in this branch. The client is set logged out, the form
                // closes with Abort, and then further login prompts for this session are
                // suppressed.
                AbortLoginAndCloseWindow();
                betfair.DontLoginThisSession = true;
            }
            else
            {
                // BetfairSiteUrl is a format string: {0} takes the subdomain ("www" here,
                // "identitysso" below) and {1} takes the top-level domain from
                // GetDomainFromSettings.
                string betfairUrl = string.Format(Settings.Current.BetfairSiteUrl, "www", GetDomainFromSettings());
                // Already percent-encoded, and appended unchanged as the regurl parameter.
                string betfairOOB = "http%3A%2F%2Fads.betfair.com%2Fredirect.aspx%3Fpid%3D10955%26bid%3D10484";
                // The product parameter carries the live app key. The url parameter carries
                // betfairUrl unencoded.
                string url = string.Format(Settings.Current.BetfairSiteUrl, "identitysso", GetDomainFromSettings()) + "/view/login?product=" + Account.AppKeyLive + "&url=" + betfairUrl + "&regurl=" + betfairOOB;

                // use winapi proxy in order to bypass any proxy specified in GeckoFx settings
                GeckoFxHelper.DisableProxy();
                webBrowser.Navigate(url);
            }
        }

        private bool ProxyWarning()
        {
            // Only a manual proxy with a real host can trigger the warning. "autodetect" and
            // non-manual settings return true without asking.
            if (Settings.Current.ProxyManual && Settings.Current.ProxyHost != "autodetect")
            {
                // Consent is remembered per host. After OK, the host is saved and the user is not
                // asked again until ProxyHost changes. Cancel saves nothing, so the next attempt
                // asks again.
                if (Settings.Current.ProxyHost != Settings.Current.BetfairProxyWarningForHost)
                {
                    DialogResult consent = XtraMessageBox.Show(strings.BetfairLoginForm_Proxy_not_allowed, strings.BetfairLoginForm_Proxy_not_allowed_caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    if (consent == DialogResult.OK)
                    {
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

            return true;
        }


        private void txtURL_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {                
                // Enter navigates to whatever was typed, which lets the visible debug URL box
                // drive the browser by hand.
                this.webBrowser.Navigate(this.txtURL.Text);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is Cancel, and the flag stops further login prompts this
            // session.
            betfair.DontLoginThisSession = true;
            this.Close();
        }

        private void btnRetry_Click(object sender, EventArgs e)
        {            
            // Reruns the proxy check and the navigation to the login page from the start.
            StartLogin();
        }

        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The inner catch only logs teardown errors. The finally block restores the proxy
                // even if teardown or logging throws.
                try
                {
                    this.spinningProgress1.Stop();
                    // Teardown is skipped if the browser is already null or disposed.
                    if (!FormHelper.ControlIsNullOrDisposed(this.webBrowser))
                    {
                        this.webBrowser.Stop();
                        // The handlers are detached before the about:blank navigation, so that
                        // navigation no longer reaches webBrowser_Navigating and its cookie check.
                        EventTeardown();
                        this.webBrowser.Navigate("about:blank");
                        this.webBrowser.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    Client.Core.Log.Print("Error when disposing webBrowserControl in BetfairLoginForm: " + ex.ToString(), LogLevel.Error);
                }
            }
            finally
            {
                // Undoes the GeckoFxHelper.DisableProxy call in StartLogin on every close path,
                // whether the result is OK, Abort or Cancel.
                ProxySettings savedProxySettings = ClientProxy.GetSavedProxySettings();
                GeckoFxHelper.SetProxy(savedProxySettings);                
            }
        }


        private void webBrowser_Navigating(object sender, GeckoNavigatingEventArgs e)
        {
            // Started on every navigation and stopped in webBrowser_DocumentCompleted.
            this.spinningProgress1.Start();

            string url = e.Uri.AbsoluteUri;

            this.txtURL.Text = url;

            // Any URL containing "/registration" enlarges the window to 1100 by 830.
            if (url.Contains("/registration"))
                this.Size = new Size(1100, 830); // more space for signup form

            // The check runs as each navigation begins, reading the cookie string of the
            // navigating window's current document.
            CheckForLoginCookie(url, e.DomWindow.Document.Cookie);
        }

        private void CheckForLoginCookie(string url, string cookies)
        {
            // This is a substring test, and the domain is looked up again on each call. With
            // "com", any URL containing "betfair.com" qualifies.
            if (url.Contains("betfair." + GetDomainFromSettings()))
            {
                // Any occurrence of "loggedIn", even "loggedIn=false", leads into
                // HandleBetfairCookie, which decides from the cookie's value.
                if (cookies.Contains("loggedIn"))
                    HandleBetfairCookie(cookies);
            }
        }

        private void webBrowser_Navigated(object sender, GeckoNavigatedEventArgs e)
        {
            GeckoWebBrowser web = (GeckoWebBrowser)sender;
            // The sender is cast to the Gecko browser to read the URL it actually landed on.
            this.txtURL.Text = web.Url.AbsoluteUri;
        }

        private void webBrowser_DocumentCompleted(object sender, GeckoDocumentCompletedEventArgs e)
        {
            this.spinningProgress1.Stop();
            string url = e.Uri.AbsoluteUri;
            this.txtURL.Text = url;

            if (url.Contains("/view/login")) // setup to be able to login with valnolor info
            {
                string bodycss = "overflow: hidden ! important;";
                // Runs on every completed load of the login page, turning off body scrolling
                // before the username is filled.
                this.webBrowser.InjectCssOnBody(bodycss);
                FillUsername();
            }
        }

        private void FillUsername()
        {
            BookmakerLogin info = LoginInfo.Instance.Current.GetLogin(BookmakerEnum.Betfair);
            // Skipped when there is no stored Betfair login or the stored username is empty.
            if (info != null && info.UserName.Length > 0)
            {
                // set username
                string userName = info.UserName.Replace("\\", "\\\\").Replace("'", "\\'");
                // The backslashes were doubled before the quotes were escaped, so the name stays a
                // valid single-quoted JavaScript string. For example, O'Brien becomes O\'Brien.
                // Reversing the two steps would double the backslash just added.
                var code = JQuery.GetCode("input[id=username]", String.Format("val('{0}')", userName));
                this.webBrowser.Navigate(code);

                // set focus to password in order to speed up login by user
                webBrowser.Focus();
                // Putting focus on the password box means the user only has to type the password.
                string jq = "$rb('input#password').focus().click()";
                this.webBrowser.InjectJQuery(jq);
            }
        }

        /// <summary>
        /// Splitting on both ';' and space with RemoveEmptyEntries turns "loggedIn=true;
        /// ExchangeAccount=false" into two raw "name=value" entries.
        /// </summary>
        private void HandleBetfairCookie(string cookies)
        {
            // Collection of raw cookie values e.g. loggedIn=false;ExchangeAccount=false;bfv2=...
            string[] cookieCollection = cookies.Split(new char[] { ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string loggedIn = "";
            string productToken = "";

            foreach (string rawCookie in cookieCollection)
            {
                // These are prefix matches, so a later matching cookie overwrites an earlier one.
                // The helper is given the raw cookie and "=" to extract the value.
                if (rawCookie.StartsWith(BetfairClient.CookieProductToken))
                {
                    productToken = StringHelper.TrimStringBeforeAndIncluding(rawCookie, "=");
                }

                if (rawCookie.StartsWith(BetfairClient.CookieLoggedIn))
                    loggedIn = StringHelper.TrimStringBeforeAndIncluding(rawCookie, "=");
            }

            // When either value is missing, only the cookie names are logged (the text before
            // '='), not their values. The method then returns without closing, so the user can
            // retry.
            if(string.IsNullOrEmpty(loggedIn) || string.IsNullOrEmpty(productToken))
            {
                XtraMessageBox.Show(ValnoLor.Client.Properties.strings.BetfairLoginForm_Failed_to_login_on_Betfair__retry_or_contact_support_, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                string[] cookieNames = Array.ConvertAll(cookieCollection, rawCookie => rawCookie.Split('=')[0]);
                LogEngine.Log("Failed to login to Betfair. Cookies: " + string.Join(";", cookieNames), LogLevel.Error);
                return;
            }

            bool success = false;

            // Success
            if (loggedIn.ToLower() == "true")
            {
                // The token is stored on the client before KeepAlive, so it stays set even when
                // KeepAlive fails.
                betfair.SessionToken = productToken;               
                KeepAliveResponse resp = Account.KeepAlive(productToken, BookmakerEnum.BetfairExchange);
                if(resp.Status == KeepAliveStatus.Success)
                {                    
                    success = true;
                }
                else
                {
                    Log.Print("Betfair KeepAlive failed just after logging in successfully!", LogLevel.Error); 
                    success = false;
                }
            }

            if (success)
            {
                // The cookies are cached only after KeepAlive has confirmed the token.
                CookieCache.Save(BookmakerEnum.Betfair, cookies);

                // Betfair logged in now subscription token available and must be activated
                bool success2 = false;
                // Ok succeeds at once. NeedsActivation succeeds only if activation works.
                // LoginRequired and every other status fail, with the status logged.
                BetfairSubscriptionStatus status = betfair.GetSubscriptionStatus();
                if (status.Status == BetfairSubscriptionTokenStatus.Ok)
                {
                    MainForm.Instance.PrintStatusDebug("Active subscription token found");
                    success2 = true;
                }
                else if (status.Status == BetfairSubscriptionTokenStatus.NeedsActivation)
                {
                    MainForm.Instance.PrintStatus("Subscription token needs activation");
                    if (betfair.ActivateSubscriptionToken(status.Value))
                    {
                        MainForm.Instance.PrintStatusDebug("Subscription token successfully activated");
                        success2 = true;
                    }
                    else
                        MainForm.Instance.PrintStatusDebug("Failed to activate subscription token");
                }

                if(status.Status == BetfairSubscriptionTokenStatus.LoginRequired)
                {
                    string msg = "You need to log in to ValnoLor first, cannot run paused. (Login succeeded on Betfair, but no session in ValnoLor feed).";
                    // The message box appears only under an attached debugger. Otherwise the text
                    // only goes to the debug status line.
                    if(System.Diagnostics.Debugger.IsAttached)
                        MainForm.Instance.ShowMessageBox(msg, "Login first", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    MainForm.Instance.PrintStatusDebug(msg);                    
                }
                else if(status.Status != BetfairSubscriptionTokenStatus.Ok)
                {
                    MainForm.Instance.PrintStatusDebug("GetSubscriptionStatus failed: Status = " + status.Status.ToString());
                }

                if (success2)
                {
                    MainForm.Instance.PrintStatus(ValnoLor.Client.Properties.strings.BetfairLoginForm_Successfully_logged_in_to_Betfair);
                    SuccessAndClose();
                    // Returning here skips the failure message and the Abort close below.
                    return; // all went well
                }
                
            }

            // One ore more steps failed
            XtraMessageBox.Show(ValnoLor.Client.Properties.strings.BetfairLoginForm_Failed_to_login, ValnoLor.Client.Properties.strings.BetfairLoginForm_Failed_to_login_on_Betfair, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Reached when loggedIn was not "true", KeepAlive failed, or the subscription token
            // was neither Ok nor activated.
            betfair.DontLoginThisSession = true; // stop asking in this session
            AbortLoginAndCloseWindow();
        }

        private void SuccessAndClose()
        {
            // OK tells the caller that the token is set and the subscription is active.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void AbortLoginAndCloseWindow()
        {                        
            this.betfair.SetStateLoggedOut();            
            this.DialogResult = DialogResult.Abort; // this will make the login retry
            this.Close();
        }

        void webBrowser_CreateWindow(object sender, GeckoCreateWindowEventArgs e)
        {            
            // Pop-up windows and new tabs are loaded into this same browser, so the login flow and
            // its cookie checks stay in one control.
            e.WebBrowser = this.webBrowser;
        }

        void webBrowser_CreateTab(object sender, GeckoCreateTabEventArgs e)
        {
            e.WebBrowser = this.webBrowser;
        }

        private void btnOptions_Click(object sender, EventArgs e)
        {
            MainForm.Instance.ShowOptions(ValnoLor.Client.Forms.Options.OptionsFormNew.OptionPageEnum.BookmakerSetupBetfair);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            OpenWebPage.OpenWebPageAsync(URLs.BetfairLoginAtStartup(Program.ApplicationCode), false, false);
        }

        private void EventSetup()
        {
            // Removal in EventTeardown works with new delegate instances because delegates for the
            // same instance and method compare equal.
            this.webBrowser.Navigating += new EventHandler<Gecko.Events.GeckoNavigatingEventArgs>(webBrowser_Navigating);
            this.webBrowser.Navigated += new EventHandler<Gecko.GeckoNavigatedEventArgs>(webBrowser_Navigated);
            this.webBrowser.DocumentCompleted += new EventHandler<Gecko.Events.GeckoDocumentCompletedEventArgs>(webBrowser_DocumentCompleted);
            this.webBrowser.CreateWindow += new EventHandler<GeckoCreateWindowEventArgs>(webBrowser_CreateWindow);
            this.webBrowser.CreateTab += new EventHandler<GeckoCreateTabEventArgs>(webBrowser_CreateTab);            
        }

        private void EventTeardown()
        {
            this.webBrowser.Navigating -= new EventHandler<Gecko.Events.GeckoNavigatingEventArgs>(webBrowser_Navigating);
            this.webBrowser.Navigated -= new EventHandler<Gecko.GeckoNavigatedEventArgs>(webBrowser_Navigated);
            this.webBrowser.DocumentCompleted -= new EventHandler<Gecko.Events.GeckoDocumentCompletedEventArgs>(webBrowser_DocumentCompleted);
            this.webBrowser.CreateWindow -= new EventHandler<GeckoCreateWindowEventArgs>(webBrowser_CreateWindow);
            this.webBrowser.CreateTab -= new EventHandler<GeckoCreateTabEventArgs>(webBrowser_CreateTab);            
        }

        /// <summary>
        /// This handler is attached in InitializeComponent, not EventSetup, so it stays attached
        /// after EventTeardown. It shows the browser once a document completes.
        /// </summary>
        private void webBrowser_DocumentCompleted_1(object sender, GeckoDocumentCompletedEventArgs e)
        {
            this.webBrowser.Visible = true;
        }

        #region InitializeComponent
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (this.components != null) )
            {
                this.components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BetfairLoginForm));
            this.webBrowser = new ValnoLor.AutoSurf.RebelBrowser();
            this.spinningProgress1 = new ValnoLor.Common.Controls.SpinningProgress();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnRetry = new DevExpress.XtraEditors.SimpleButton();
            this.txtURL = new DevExpress.XtraEditors.TextEdit();
            this.btnOptions = new DevExpress.XtraEditors.SimpleButton();
            this.btnHelp = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtURL.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            resources.ApplyResources(this.webBrowser, "webBrowser");            
            this.webBrowser.CausesValidation = false;
            this.webBrowser.FrameEventsPropagateToMainWindow = false;            
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.TabStop = false;
            this.webBrowser.UseHttpActivityObserver = false;
            this.webBrowser.DocumentCompleted += new System.EventHandler<Gecko.Events.GeckoDocumentCompletedEventArgs>(this.webBrowser_DocumentCompleted_1);
            // 
            // spinningProgress1
            // 
            resources.ApplyResources(this.spinningProgress1, "spinningProgress1");
            this.spinningProgress1.AutoIncrement = false;
            this.spinningProgress1.AutoIncrementFrequency = 100;
            this.spinningProgress1.Name = "spinningProgress1";
            this.spinningProgress1.TransistionSegment = 0;
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnRetry
            // 
            resources.ApplyResources(this.btnRetry, "btnRetry");
            this.btnRetry.Name = "btnRetry";
            this.btnRetry.Click += new System.EventHandler(this.btnRetry_Click);
            // 
            // txtURL
            // 
            resources.ApplyResources(this.txtURL, "txtURL");            
            this.txtURL.Name = "txtURL";
            this.txtURL.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("txtURL.Properties.Appearance.BackColor")));
            this.txtURL.Properties.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("txtURL.Properties.Appearance.ForeColor")));
            this.txtURL.Properties.Appearance.Options.UseBackColor = true;
            this.txtURL.Properties.Appearance.Options.UseForeColor = true;
            this.txtURL.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtURL_KeyDown);
            // 
            // btnOptions
            // 
            resources.ApplyResources(this.btnOptions, "btnOptions");
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // BetfairLoginForm
            // 
            this.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("BetfairLoginForm.Appearance.BackColor")));
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnOptions);
            this.Controls.Add(this.spinningProgress1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRetry);
            this.Controls.Add(this.txtURL);
            this.Controls.Add(this.webBrowser);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BetfairLoginForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_FormClosing);
            this.Load += new System.EventHandler(this.BetfairLoginForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtURL.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
