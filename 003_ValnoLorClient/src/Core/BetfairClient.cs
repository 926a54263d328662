/*
 * Manages the client's Betfair session: it holds the session token, shows the login dialog, checks
 * with the account service whether the session is still alive, and logs out. LoginBetfairCheck
 * either calls Login directly or, when an old stored Betfair password is found, blanks it and asks
 * the user whether to turn on login at startup. Login and LoginBetfairCheck each set a flag that a
 * finally block clears, so a call made while one is running returns at once. LoggedIn caches the
 * KeepAlive answer for five seconds, and a failed status calls SetStateLoggedOut.
 * SetStateLoggedOut clears the token and cookies and sets DontLoginThisSession, so only a forced
 * Login prompts again.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using DevExpress.XtraEditors;
using ValnoLor.BetfairAPI;
using ValnoLor.Client.Forms;
using ValnoLor.AutoSurf;
using ValnoLor.Client.Service;
using ValnoLor.Client.Forms.SubForm;
using ValnoLor.Common;
using ValnoLor.Logging;
using Constants = ValnoLor.Common.Constants;
using ValnoLor.Client.Properties;

namespace ValnoLor.Client.Core {
    public class BetfairClient {
        #region Private

        /// <summary>
        /// Static, so it is shared by every BetfairClient instance and only one Login can run at a
        /// time across all of them.
        /// </summary>
        private static bool loggingIn = false;
        internal static string CookieProductToken = "ssoid";
        internal static string CookieLoggedIn = "loggedIn";
        /// <summary>
        /// Suffix used in ClearLoginCookies to build the cookie domain.
        /// </summary>
        private readonly string _domain;
        private bool loginBetfairCheck = false;

        /// <summary>
        /// Starting at MinValue makes the first LoggedIn read with a token always call KeepAlive.
        /// </summary>
        private DateTime lastLoggedInCheckTime = DateTime.MinValue;
        private bool lastLoggedInResult = false;
        #endregion

        #region Public

        public BetfairClient(string domain) {
            _domain = domain;
            SessionToken = "";
        }

        #region Session handling

        internal string SessionToken { get; set; }

        public bool DontLoginThisSession { get; set; }
        #endregion

        internal void LoginBetfairCheck() {
            if(loginBetfairCheck)
                return;
            loginBetfairCheck = true;
            try {
                if(Settings.Current.BetfairLoginAtStartup)
                    Login();
                else {
                    // There is some old crappy login stuff left
                    if(CheckAndRemoveOldBetfairSettings()) {
                        var msg = strings.MainForm_Betfair_notice;
                        var caption = strings.MainForm_Important_notice_about_Betfair;
                        var res = XtraMessageBox.Show(msg, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        if(res == DialogResult.Yes) {
                            EnableBetfairLoginAtStartup();
                            Login();
                        }
                    }
                }
            } finally {
                loginBetfairCheck = false;
            }
        }

        private void EnableBetfairLoginAtStartup() {
            Settings.Current.BetfairLoginAtStartup = true;
            Settings.Current.Save();
        }

        /// <summary>
        /// Returns true only for a stored Betfair login with a non-empty password; the user name is
        /// kept, the password is blanked and saved. A missing login returns false.
        /// </summary>
        private bool CheckAndRemoveOldBetfairSettings() {
            var login = LoginInfo.Instance.Current.GetLogin(Constants.BookmakerEnum.Betfair);
            if(login != null && login.Password.Length > 0) {
                LoginInfo.Instance.Current.SetLogin(Constants.BookmakerEnum.Betfair, login.UserName, "") ;
                Settings.Current.SaveLoginInfo();
                return true;
            }
            return false;
        }

        /// <summary>
        /// forceLogin skips the LoggedIn check and clears DontLoginThisSession, so a user who was
        /// logged out can still get the dialog.
        /// </summary>
        internal void Login(bool forceLogin = false) {
            if(loggingIn)
                return;
            loggingIn = true;
            try {
                if(!forceLogin && LoggedIn)
                    return;
                if(forceLogin)
                    DontLoginThisSession = false;
                if(DontLoginThisSession)
                    return;
                // The form receives this client; the result is judged afterwards by reading
                // LoggedIn, not by the dialog result.
                using(BetfairLoginForm lf = new BetfairLoginForm(this)) {
                    var d = lf.ShowDialog();
                    var loggedin = LoggedIn;
                    if(loggedin)
                        LoginStatusChanged = true;
                    else {
                        // A cancelled dialog that leaves the user logged out is expected and not
                        // logged as a warning.
                        if(d != DialogResult.Cancel)
                            Log.Print("Betfair.LoggedIn false when we just logged in", LogLevel.Warning);
                    }
                    // The UI is updated whatever the outcome, including after a cancel.
                    MainForm.Instance.ChangeBetfairUI(loggedin);
                }

            }
            finally {
                loggingIn = false;
            }
        }

        internal bool PerformLogin { get; set; }

        public bool LoginStatusChanged { get; set; }
        // Check if we are logged in and if its verified
        internal bool LoggedIn {
            get {
                if(SessionToken.Length > 0) {
                    // Example: reads at 0 s and 3 s make one KeepAlive call, and the second read
                    // returns the cached answer; a read at 6 s calls again.
                    if(DateTime.Now - lastLoggedInCheckTime < TimeSpan.FromSeconds(5))
                        // save a buzzload of GUI-Updates
                        return lastLoggedInResult;
                    // make sure we are logged in
                    Constants.BookmakerEnum client = Constants.BookmakerEnum.BetfairBetTrading;
                    KeepAliveResponse r;
                    try {
                        r = Account.KeepAlive(SessionToken, client);
                    }
                    catch(BetfairException e) {
                        // The check time is not updated here, so the next read calls KeepAlive
                        // again instead of using the cache.
                        Log.Print(String.Format("Betfair KeepAlive call failed. Exception: {0}", e), LogLevel.Warning);
                        // Just getting an error is ok
                        return false;
                    }
                    lastLoggedInCheckTime = DateTime.Now;
                    if(r.Status == KeepAliveStatus.OK) {
                        lastLoggedInResult = true;
                        return true;
                    }
                    Log.Print(String.Format("Was unexpectedly logged out of Betfair. Error: {0} Status: {1}", r.Error, r.Status), LogLevel.Warning);
                    // Marks that a new login is wanted; SetStateLoggedOut also sets
                    // DontLoginThisSession, so a plain Login call will not prompt.
                    PerformLogin = true;
                    SetStateLoggedOut();
                    lastLoggedInResult = false; ;
                    return false;
                } else {
                    lastLoggedInResult = false;
                    return false;
                }
            }
        }

        /// <summary>
        /// The default FailedClientSide result with an empty Value is returned when the service
        /// call throws. An error from getVendorClientId is not caught here.
        /// </summary>
        internal BetfairSubscriptionStatus GetSubscriptionStatus() {
            var subscriptionClient = ClientFactory.CreateActivationClient(this.SessionToken);
            String vendorClientId = subscriptionClient.getVendorClientId();

            BetfairSubscriptionStatus result = new BetfairSubscriptionStatus { Status = BetfairSubscriptionTokenStatus.FailedClientSide, Value = String.Empty };

            RebelService<IFeedService>.Use((rebelService) => {
                try {
                    BetfairSubscriptionStatus status = rebelService.GetBetfairSubscriptionStatus(MainForm.Instance.SessionInfo, vendorClientId);
                    result = status;
                } catch(Exception) {
                    MainForm.Instance.PrintStatus("GetSubscriptionStatus call failed");
                }
            });

            return result;
        }

        /// <summary>
        /// True only when the activation call returns SUCCESS.
        /// </summary>
        internal bool ActivateSubscriptionToken(String token) {
            var subscriptionClient = ClientFactory.CreateActivationClient(this.SessionToken);
            BetfairAPI.TO.Status status = subscriptionClient.activateApplicationSubscription(token);
            return status == BetfairAPI.TO.Status.SUCCESS;
        }

        internal void Logout() {
            bool loggedout = false;
            try {
                Constants.BookmakerEnum client = Constants.BookmakerEnum.BetfairBetTrading;

                LogoutResponse r = Account.Logout(SessionToken, client);
                // ALREADY_LOGGED_OUT also counts as success. For any other error, or an exception,
                // the local token stays and the UI is left showing logged in.
                if(r.Error == LogoutOrKeepAliveError.OK && r.Status == LogoutStatus.OK)
                    loggedout = true;
                else {
                    // OK. This just says we tried to log out and we where already logged out. Or else we tried to log out earlier and it failed -> Just continue and sign out.
                    if(r.Error == LogoutOrKeepAliveError.ALREADY_LOGGED_OUT)
                        loggedout = true;
                    else {
                        Log.Print(String.Format("Could not log out of Betfair. Error: {0} Status: {1}", r.Error, r.Status), LogLevel.Warning);
                        MainForm.Instance.PrintStatus("Could not log out of Betfair");
                    }
                }
            } catch(Exception e) {
                // Just getting an error when trying to log out is OK. We will try again next time the user tries to login.
                ExceptionHandler.HandleWsException(e);
            }
            if(loggedout)
                SetStateLoggedOut();
            MainForm.Instance.ChangeBetfairUI(!loggedout);
        }

        /// <summary>
        /// Sets DontLoginThisSession so later non-forced Login calls return without showing the
        /// dialog.
        /// </summary>
        internal void SetStateLoggedOut() {
            ClearLoginCookies();
            LoginStatusChanged = true;
            SessionToken = "";
            DontLoginThisSession = true;
            MainForm.Instance.ChangeBetfairUI(false);
        }

        public void ClearLoginCookies() {
            try {
                // clear the ssoid cookie
                var domain = ".betfair." + _domain;
                GeckoFxHelper.RemoveAllCookies(domain, CookieProductToken);
                GeckoFxHelper.RemoveAllCookies(domain, CookieLoggedIn);
            } catch(Exception ex) {
                // Just getting an error is ok
                Log.Print("Error when trying to clear Betfair login cookies. Hopefully they have disappeared. Error: " + ex.Message, LogLevel.Warning);
            }
        }
        #endregion

    }
}
