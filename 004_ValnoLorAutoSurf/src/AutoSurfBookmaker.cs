/*
 * Drives a per-bookmaker automated browsing sequence as a chain of AutoSurfStep objects that a
 * subclass supplies through GetStep. AutoSurf prepares login details and warnings, then starts the
 * first step. Each later step runs at once, after a page load reported to
 * AutoSurfDocumentCompleted, or by polling on one-shot timers until its required condition holds;
 * timer callbacks are marshalled back to the browser's UI thread before a step runs. A step's
 * result either advances NextStep through GetNextStep or stops the chain by clearing
 * AutoSurfEnabled, and NextStep, AutoSurfEnabled and the saved AutoSurfInfo are the state these
 * paths share. Static helpers send log lines to one of three AutoSurf windows and compare odds and
 * handicap limits with the values captured at start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using ValnoLor.Bookmaker;
using System.Drawing;
using Gecko;
using ValnoLor.AutoSurf.Properties;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf
{
    /// <summary>
    /// Subclasses provide the step chain through GetStep and page highlighting through
    /// HighlightOddsRow; the virtual members let them override colours, labels, the post-test hook
    /// and whether an external browser is needed.
    /// </summary>
    public abstract class AutoSurfBookmaker 
    {
        /// <summary>
        /// Both delegates match their target methods' signatures, so InjectJQuery and PrepareCall
        /// can re-post themselves onto the browser's UI thread with BeginInvoke.
        /// </summary>
        private delegate void InjectJQueryDelegate(RebelBrowser webBrowser, string scriptAtPageLoad);
        private delegate void PrepareCallDelegate(AutoSurfStep nextStep, RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo);

        private readonly BookmakerBase _bookmaker = null;
        /// <summary>
        /// False by default; while it stays false, AutoSurf only navigates to the target URL (or
        /// does nothing for Betdaq) and runs no steps.
        /// </summary>
        public bool AutoSurfSupported = false;
        /// <summary>
        /// Gates AutoSurfDocumentCompleted: AutoSurfFailed clears it so page loads stop driving
        /// steps, and each AutoSurf call sets it again.
        /// </summary>
        public bool AutoSurfEnabled = true;
        #region status

        /// <summary>
        /// Null until Status is assigned; BookmakerNr and every instance Log overload read through
        /// it.
        /// </summary>
        private AutoSurfStatus m_Status = null;
        #endregion

        #region ctor

        public AutoSurfBookmaker(BookmakerBase  bookmaker)
        {
            _bookmaker = bookmaker;
        }
        #endregion

        #region bookmaker properties

        public string Name 
        { 
            get { return _bookmaker.DisplayName; }
        }
        public Constants.BookmakerEnum NameEnum
        {
            get { return _bookmaker.NameEnum; }
        }
        public bool SameBookieOk
        {
            // A bookmaker that is limiting is reported as not fine to use twice.
            get { return !_bookmaker.IsLimiting; }
        }
        public BookmakerBase Bookmaker
        {
            get { return _bookmaker; }
        }

        public virtual Color BackColor
        {
            get { return  Color.FromArgb(230, 230, 230); }
        }
        public virtual Color LayColor
        {
            get { return Color.FromArgb(230, 230, 230);}
        }
        public virtual string BackString
        {
            get { return ValnoLor.Common.Properties.strings.Stake; }
        }

        public virtual bool UsernameAndPasswordApplicable
        {
            get { return true; }
        }

        public virtual bool BrowseInExternalBrowser
        {
            get { return false; }
        }
        public virtual string GetExternalUrl(AutoSurfInfo autoSurfInfo)
        {
            // Prefers the URL carried in the AutoSurf info and falls back to the bookmaker's
            // default domain only when that URL's original string is empty.
            if (!string.IsNullOrEmpty(autoSurfInfo.Url.OriginalString))
                return autoSurfInfo.Url.OriginalString;

            return _bookmaker.DefaultDomainComplete;
        }

        public string ApplyDomain(string url, DomainInformation domainToUse)
        {
            // Any exception from the bookmaker's domain rewrite is logged and the incoming url is
            // handed back unchanged, so callers get a string rather than an exception.
            try
            {
                return Bookmaker.ApplyDomain(url, domainToUse);
            }
            catch(Exception ex)
            {
                LogEngine.Log(string.Format("Failed to apply domain for bookie {0}. Incoming url '{1}'. Trying to replace '{2}' with '{3}'. {4}",
                    Bookmaker.DisplayName,
                    string.IsNullOrEmpty(url) ? "null" : url, 
                    string.IsNullOrEmpty(Bookmaker.DefaultDomain.Domain) ? "null" : Bookmaker.DefaultDomain.Domain,
                    domainToUse == null ? "domainToUseNULL" : string.IsNullOrEmpty(domainToUse.Domain) ? "null" : domainToUse.Domain,
                    ex), LogLevel.Error);

                return url;
            }
        }

        /// <summary>
        /// Is run after the test has finished. Use this for test cleanup or similar, e.g. DanskeSpil (afterwards go to the Bet tab);
        /// </summary>
        public virtual void PostTest(RebelBrowser browser, AutoSurfInfo autoSurfInfo)
        {

        }
        #endregion


        #region ODDS highlight

        /// <summary>
        /// CSS colour names placed into generated highlight script; JQuery.HighlightOddsRow
        /// switches to the warning colours when success is false.
        /// </summary>
        public virtual string HighlightBackColor
        {
            get { return "lightgreen"; }
        }
        public virtual string HighlightBackColor2
        {
            get { return "lime"; }
        }
        public virtual string HighlightWarningBackColor
        {
            get { return "red"; }
        }
        public virtual string HighlightWarningBackColor2
        {
            get { return "darkred"; }
        }
        public virtual string HighlightForeColor
        {
            get { return "black"; }
        }

        /// <summary>
        /// This method is called when we detect that we are trying to log in but are already logged in.
        /// </summary>
        public virtual void AlreadyLoggedIn()
        {
            // Logs through BookmakerNr, so it needs Status to be set.
            Log(this.BookmakerNr, Properties.strings.AutoSurfBookmaker_Already_logged_in, LogLevel.Debug, true);
        }
        #endregion

        #region common methods
        /// <summary>
        /// Object to store and retreive user defined status
        /// </summary>
        public AutoSurfStatus Status
        {
            get
            {
                return m_Status;
            }
            set
            {
                m_Status = value;
            }
        }

        /// <summary>
        /// Returns the enclosed BookmakerNr from the status
        /// </summary>
        public int BookmakerNr
        {
            // Dereferences m_Status, so reading it before Status is assigned throws a
            // NullReferenceException.
            get { return m_Status.BookmakerNr; }
        }

        /// <summary>
        /// Start AutoSurf
        /// </summary>
        /// <param name="browser">The current browser used by AutoSurf</param>
        /// <param name="status">Status</param>
        /// <param name="autoSurfType">The current AutoSurf type</param>
        /// <param name="languageCode">The users language code</param>
        /// <param name="autoSurfInfo">Passes all the auto surf info we need this time round</param>
        public void AutoSurf(RebelBrowser browser, AutoSurfStatus status, AutoSurfType autoSurfType, AutoSurfInfo autoSurfInfo, string languageCode)
        {
            Localization.SetCurrentCultures(languageCode);
            if (BrowseInExternalBrowser)
                status.Log("This bookmaker is known to not work in the current browser version. Try enabling \"Use system browser\" in Options -> Bookmaker Setup");

            BookmakerLogin bookieLogin = LoginInfo.Get(status.Bookmaker);
            // A login request survives only when both a username and a password are stored;
            // otherwise DoLogin is downgraded to false.
            if (autoSurfInfo.DoLogin)
                autoSurfInfo.DoLogin = bookieLogin.UserName.Length > 0 && bookieLogin.Password.Length > 0;

            // Betdaq always logs in, whatever the stored credentials.
            if (status.Bookmaker == Constants.BookmakerEnum.Betdaq)
                autoSurfInfo.DoLogin = true;

            autoSurfInfo.Username = bookieLogin.UserName;
            autoSurfInfo.Password = bookieLogin.Password;

            // In test mode with a post test requested, only PostTest runs and no step is started.
            if (autoSurfInfo.TestMode && autoSurfInfo.RunPostTest)
            {
                status.Log("Running post test...", false);
                PostTest(browser, autoSurfInfo);
                status.Log("OK");
            }
            else if (!AutoSurfSupported)
            {

                // Unsupported bookmakers other than Betdaq are simply navigated to the target URL;
                // for Betdaq nothing happens here.
                if (Bookmaker.NameEnum != Constants.BookmakerEnum.Betdaq)
                {
                    status.Log(string.Format("AutoSurf not supported for {0}", Bookmakers.GetDisplayName(status.Bookmaker)), false);
                    browser.Navigate(autoSurfInfo.Url.OriginalString);
                }
            }
            else // we are all ok, try it!
            {
                // The missing-credentials notice is shown only for a regular surf where
                // credentials apply to this bookmaker.
                if ((autoSurfType == AutoSurfType.Regular) && (autoSurfInfo.DoLogin == false) && UsernameAndPasswordApplicable)
                {
                    status.Log(string.Format(Properties.strings.AutoSurfBookmaker_Username_and_password_not_entered, Bookmakers.GetDisplayName(status.Bookmaker)), false);
                }

                // Re-enabled here because an earlier failed step may have cleared it.
                AutoSurfEnabled = true;
                if (autoSurfInfo.Reversed) Log(autoSurfInfo.BookieNr, Properties.strings.AutoSurfBookmaker_Warning + ": " + Properties.strings.AutoSurfBookmaker_Warning_Odds_might_be_reversed, LogLevel.Warning);
                if (autoSurfInfo.Sport == Constants.SportEnum.BaseballUS)
                {
                    if (autoSurfInfo.GameInterruptionRule.Equals(""))
                        Log(autoSurfInfo.BookieNr, Properties.strings.AutoSurfBookmaker_Warning + ": " + Properties.strings.AutoSurfBookmaker_Warning_Baseball_rule_is_Listed, LogLevel.Warning);
                }

                // Any type other than Regular counts as user forced, so its first step runs at
                // once, bypassing both its StartType and its RequiredUrl check.
                bool runImmediately = false;
                if(autoSurfType != AutoSurfType.Regular)
                {
                    Log(autoSurfInfo.BookieNr, "User Forced AutoSurf", LogLevel.Info);
                    runImmediately = true;
                }

                // No page event triggered this call, so the last navigated URL stands in as the
                // current URL.
                RunNextStep(autoSurfType, browser, this.lastNavigatedUrl, runImmediately, autoSurfInfo);
            }
        }

        /// <summary>
        /// Starts empty and is updated from outside through LastNavigatedUrl; AutoSurf passes it as
        /// the URL for the first step.
        /// </summary>
        private string lastNavigatedUrl = String.Empty;

        public string LastNavigatedUrl
        {
            get { return lastNavigatedUrl; }
            set { lastNavigatedUrl = value; }
        }

        /// <summary>
        /// Maps each pending one-shot timer to the arguments its callback needs, since Elapsed
        /// carries none; guarded by m_timerLock because System.Timers.Timer raises Elapsed on
        /// thread-pool threads.
        /// </summary>
        private Dictionary<System.Timers.Timer, Tuple<AutoSurfStep, RebelBrowser, string, AutoSurfInfo>> m_TimerData = new Dictionary<System.Timers.Timer, Tuple<AutoSurfStep, RebelBrowser, string, AutoSurfInfo>>();
        private object m_timerLock = new object();

        /// <summary>
        /// Schedules one more condition check after the step's RetryIntervalMilliseconds; AutoReset
        /// false makes each timer fire once, so every retry creates a fresh timer. Example: with a
        /// 500 ms interval and a condition first true on the third check, three timers are created
        /// over about 1.5 seconds.
        /// </summary>
        private void PrepareDelayedWork(AutoSurfStep nextStep, RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
        {

            var timer = new System.Timers.Timer
                        {
                            Interval = nextStep.RetryIntervalMilliseconds, 
                            AutoReset = false
                        };

            timer.Elapsed += OnTimerElapsed;
            //Add Lock
            lock (m_timerLock)
            {
                // The entry is stored before Start so the Elapsed handler always finds its data.
                m_TimerData.Add(timer, new Tuple<AutoSurfStep, RebelBrowser, string, AutoSurfInfo>(nextStep, browser, currentUrl, autoSurfInfo));
            }
            //End Lock
            timer.Start();
        }

        /// <summary>
        /// Invoked on a background thread when the timer elapses
        /// </summary>
        /// <param name="sender">The timer that elapsed</param>
        /// <param name="ea">ElapsedEventArgs to determine what time the event should have been raised, not used</param>
        private void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs ea)
        {
            var timer = sender as System.Timers.Timer;
            timer.Stop();
            Tuple<AutoSurfStep, RebelBrowser, string, AutoSurfInfo> d;
            //Add Lock
            lock (m_timerLock)
            {
                // Read and removed under the lock, so the map holds only timers that are still
                // waiting.
                d = m_TimerData[timer];
                m_TimerData.Remove(timer);
            }
            //End Lock
            PrepareCall(d.Item1, d.Item2, d.Item3, d.Item4);
        }

        /// <summary>
        /// Called from a timer thread or through BeginInvoke; when the browser or its parent needs
        /// marshalling it re-posts itself and returns, so the condition check and step always run
        /// on the UI thread. A null or disposed browser ends the polling.
        /// </summary>
        private void PrepareCall(AutoSurfStep nextStep, RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
        {
            if (browser == null || browser.IsDisposed)
                return;

            if (browser.InvokeRequired || (browser.Parent != null&& browser.Parent.InvokeRequired))
            {
                browser.BeginInvoke(new PrepareCallDelegate(PrepareCall), nextStep, browser, currentUrl, autoSurfInfo);
            }
            else
            {
                // The step runs when its condition holds or when it reports that its wait timed
                // out; otherwise another timer is scheduled, so polling repeats until one of those
                // happens or the browser is gone.
                if (TryCallRequiredConditionMet(nextStep, browser, currentUrl, autoSurfInfo)
                    || nextStep.RequiredConditionTimedout)
                {
                    if (nextStep.RequiredConditionTimedout)
                        Log("Wait for next step timeout. Running anyway!");

                    // Passing true skips the RequiredUrl check, because the condition has already
                    // decided that the step should run.
                    RunIfRequiredUrl(browser, currentUrl, true, autoSurfInfo);
                }
                else
                {
                    PrepareDelayedWork(nextStep, browser, currentUrl, autoSurfInfo);
                }
            }
        }

        /// <summary>
        /// An exception from the step's condition counts as not met, so polling continues instead
        /// of breaking the chain.
        /// </summary>
        private bool TryCallRequiredConditionMet(AutoSurfStep nextStep, RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
        {
            try
            {
                return nextStep.RequiredConditionMet(browser, currentUrl, autoSurfInfo);
            }
            catch(Exception ex)
            {
                this.Log("RequiredCondition exception: " + ex.Message, LogLevel.Debug);
                return false;
            }
        }
        
        private AutoSurfStep m_NextStep = null;
        public AutoSurfStep NextStep
        {
            get { return m_NextStep; }
            set { m_NextStep = value; }
        }

        /// <summary>
        /// Called on each page load; only a current step of type RunAfterDocumentCompleted reacts,
        /// using the AutoSurfInfo saved by the last RunNextStep, and nothing happens while AutoSurf
        /// is disabled or no step is set.
        /// </summary>
        public void AutoSurfDocumentCompleted(RebelBrowser browser, string currentUrl)
        {
            if (AutoSurfEnabled && NextStep != null)
            {
                if (NextStep.StartType == StartType.RunAfterDocumentCompleted)
                {
                    RunIfRequiredUrl(browser, currentUrl, false, autoSurfInfoSaved);
                }
                else if (NextStep.StartType == StartType.DontRun)
                {
                    //do nothing
                }
                else if (NextStep.StartType == StartType.RunImmediately) //not used since always run immediately
                {
                    //do nothing
                }
                else if (NextStep.StartType == StartType.RunWhenConditionMet) //not possible since we are already called by a document completed event...
                {
                    //do nothing
                }
                else
                    Log("Don't know how to handle type " + NextStep.StartType.ToString());
            }
        }

        /// <summary>
        /// Set by RunNextStep so page-load events, which carry no AutoSurfInfo, can run the step
        /// with the data from the last start.
        /// </summary>
        private AutoSurfInfo autoSurfInfoSaved = null;

        /// <summary>
        /// Start a new step, running it only if requested or required
        /// </summary>
        public void RunNextStep(AutoSurfType type, RebelBrowser browser, string currentUrl, bool startImmediately, AutoSurfInfo autoSurfInfo)
        {
            // Asks the subclass for the first step of the requested chain and makes it current
            // before running it.
            NextStep = GetStep(type);
            RunNextStep(browser, currentUrl, startImmediately, autoSurfInfo);
        }

        /// <summary>
        /// Run the next step
        /// </summary>
        public void RunNextStep(RebelBrowser browser,  string currentUrl, bool runImmediately, AutoSurfInfo autoSurfInfo)
        {
            if (NextStep == null)
            {
                Log("No next step to run");
                return;
            }

            // A finished marker is never run: the chain resets to the Login step so the next
            // AutoSurf starts over, and nothing runs now.
            if (NextStep is AutoSurfFinished)
            {
                this.Log("AutoSurf Finished! Resetting. Click again to restart AutoSurf with Login.");
                NextStep = GetStep(AutoSurfType.Login);
                return;
            }

            // Saved before any run so later page-load triggers use the same info.
            this.autoSurfInfoSaved = autoSurfInfo;

            // Steps that are neither forced nor RunImmediately stay current and wait for a later
            // trigger.
            if (runImmediately || NextStep.StartType == StartType.RunImmediately)
            {
                RunIfRequiredUrl(browser, currentUrl, runImmediately, autoSurfInfo);              
            }
        }
        
        private void RunIfRequiredUrl(RebelBrowser browser, string currentUrl, bool runImmediately, AutoSurfInfo autoSurfInfo)
        {
            // The URL check applies only when the step was not forced; a step whose RequiredUrl
            // rejects the page is logged and left current for the next page.
            if (runImmediately || NextStep.RequiredUrl(currentUrl, browser, autoSurfInfo))
            {
                // jQuery and the step's startup script are injected before the step runs.
                if (NextStep.RequiresJQuery)
                {
                    InjectJQuery(browser, NextStep.JQueryStartupScript);
                }

                this.Log(NextStep.ToString() + "...", NextStep.LogLevelStatus);
                this.Log("Triggered by URL\t" + currentUrl , LogLevel.Debug);
                AutoSurfRun(currentUrl, browser, autoSurfInfo);
            }
            else
            {
                this.Log(NextStep.ToString() + " Ignoring\t" + currentUrl, LogLevel.Debug);
            }
        }

        /// <summary>
        /// Runs the current step and turns its result into the next state; any exception counts as
        /// Failed and is logged with the full exception text.
        /// </summary>
        internal void AutoSurfRun(string currentUrl, RebelBrowser browser,AutoSurfInfo autoSurfInfo )
        {
            var result = AutoSurfResult.Failed;
            try
            {
                // A DontRun step that still gets here stops an attached debugger.
                if (Debugger.IsAttached && NextStep.StartType == StartType.DontRun)
                    Debugger.Break();

                result = NextStep.Run(browser, currentUrl, autoSurfInfo);
            }
            catch (Exception e)
            {
                string error = NextStep.ToString() + " " + Properties.strings.AutoSurfBookmaker_FAILED;
                LogEngine.LogOldstyle("Client", string.Empty, autoSurfInfo.AutoSurfBookmaker.Name + " " + error + "\nComplete exception:\n" + e.ToString(), LogLevel.Error, true);
                if (Debugger.IsAttached)
                {
                    this.Log("(Debug) Complete exception: " + e.ToString());
                }
                result = AutoSurfResult.Failed;
            }
           
            #region Handle Result
            // Success advances without forcing the next step; SuccessRunNext advances and forces
            // it; any result other than the four handled leaves the state unchanged.
            if (result == AutoSurfResult.Success)
            {
                AutoSurfSuccess(browser, currentUrl, false, autoSurfInfo);
            }
            else if (result == AutoSurfResult.SuccessRunNext)
            {
                AutoSurfSuccess(browser, currentUrl, true, autoSurfInfo);
            }
            else if (result == AutoSurfResult.Failed)
            {
                AutoSurfFailed(NextStep.UserRetryStep);
            }
            else if (result == AutoSurfResult.FailedRetryAfterPageLoad)
            {
                // The first page-load failure only raises RetryCounter and leaves the step current
                // so it can run again; the next one ends the chain. Example: counter 0 becomes 1
                // with no log; a second failure at counter 1 logs without the count suffix, which
                // appears only above 1, and disables AutoSurf.
                if (NextStep.RetryCounter > 0)
                {
                    this.Log("Failed after retrying " + (NextStep.RetryCounter > 1 ? NextStep.ToString() + " " + NextStep.RetryCounter.ToString() + " times" : ""));
                    AutoSurfFailed(NextStep.UserRetryStep);
                }
                else
                {
                    NextStep.RetryCounter++;
                }
            }
            #endregion
        }
        /// <summary>
        /// Advances NextStep to the step's successor and decides how it starts: forced or
        /// RunImmediately steps go through RunNextStep at once, RunWhenConditionMet steps start
        /// timer polling, and the rest wait for a page load.
        /// </summary>
        private void AutoSurfSuccess(RebelBrowser browser, string currentUrl, bool runImmediately, AutoSurfInfo autoSurfInfo)
        {
            this.Log(NextStep.ToString() + " " + Properties.strings.AutoSurfBookmaker_Success, LogLevel.Debug);

            NextStep = NextStep.GetNextStep(autoSurfInfo);

            if (runImmediately || NextStep.StartType == StartType.RunImmediately)
            {
                // Going through RunNextStep means a finished marker resets the chain rather than
                // running.
                RunNextStep(browser, currentUrl, true, autoSurfInfo);
            }
            else if (NextStep.StartType == StartType.RunWhenConditionMet)
            {
                PrepareDelayedWork(NextStep, browser, currentUrl, autoSurfInfo);
            }         
        }

        /// <summary>
        /// The step's UserRetryStep picks the retry hint shown to the user: Selection asks to click
        /// the event name, CustomId the participant name, anything else the A button.
        /// </summary>
        private void AutoSurfFailed(AutoSurfType type)
        {
            string clickAn;
            switch (type)
            {
                case AutoSurfType.Selection:
                    clickAn = Properties.strings.AutoSurfBookmaker_Click_event_name_to_retry_;
                    break;
                case AutoSurfType.CustomId:
                    clickAn = Properties.strings.AutoSurfBookmaker_Click_participant_name_to_retry_;
                    break;
                default:
                    clickAn = Properties.strings.AutoSurfBookmaker_Click__A__button_to_retry_;
                    break;
            }
            this.Log(NextStep.ToString() + " " + Properties.strings.AutoSurfBookmaker_FAILED + "." + Environment.NewLine + clickAn, LogLevel.Notice);
                    
            // Disabling stops page loads from driving further steps until AutoSurf is called
            // again.
            AutoSurfEnabled = false;
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Uses the same marshalling as PrepareCall: off the UI thread it re-posts itself with
        /// BeginInvoke, and a null or disposed browser is ignored.
        /// </summary>
        internal void InjectJQuery(RebelBrowser webBrowser, string scriptAtPageLoad)
        {
            if (webBrowser == null || webBrowser.IsDisposed)
                return;
            

            if (webBrowser.InvokeRequired || (webBrowser.Parent != null && webBrowser.Parent.InvokeRequired))
            {
                webBrowser.BeginInvoke(new InjectJQueryDelegate(InjectJQuery), webBrowser, scriptAtPageLoad);
            }
            else
            {
                bool injected = webBrowser.InjectJQuery(scriptAtPageLoad);
                if (injected)
                    Log("jQuery injected", LogLevel.Debug);
                else
                    Log("jQuery injection failed", LogLevel.Warning);
            }
        }

        /// <summary>
        /// Loads the cookies cached this session for the bookmaker.
        /// </summary>
        /// <param name="browser">The browser used</param>
        /// <param name="url">The URL to go to (login page URL generally)</param>
        /// <param name="domainUrl">The domain URL so that the cookies can be sent with the webpage request in the future.</param>
        protected void GotoLoginPageAndSendLoggedInCookies(RebelBrowser browser, string url, string domainUrl)
        {            
            string cookies = CookieCache.Load(NameEnum);
        }

        /// <summary>
        /// Instance overloads default to Info level without a new line and send the message to this
        /// bookmaker's window through BookmakerNr.
        /// </summary>
        private void Log(string msg)
        {
            this.Log(msg, LogLevel.Info, false);
        }
        private void Log(string msg, LogLevel level)
        {
            this.Log(msg, level, false);
        }
        private void Log(string msg, LogLevel level, bool newLine)
        {

            Log(BookmakerNr, msg, level, newLine);
        }
        #endregion

        /// <summary>
        /// Logs to the autosurf window
        /// </summary>
        public static void Log(int bookieNr, string msg)
        {
            Log(bookieNr, msg, LogLevel.Notice);
        }

        /// <summary>
        /// Logs to the autosurf window
        /// </summary>
        public static void Log(int bookieNr, string msg, LogLevel level)
        {
            Log(bookieNr, msg, level, false);
        }

        /// <summary>
        /// Logs to the autosurf window
        /// </summary>
        public static void Log(int bookieNr, string msg, LogLevel level, bool newLine)
        {
            // Picks the window by number: 1 goes to AutoSurf2, 2 to AutoSurf3, and 0 or any other
            // number to AutoSurf1.
            string typeName = "AutoSurf1";
            if (bookieNr == 1)
                typeName = "AutoSurf2";
            if (bookieNr == 2)
                typeName = "AutoSurf3";

            LogEngine.LogOldstyle(typeName, string.Empty, msg, level, newLine);
        }

        /// <summary>
        /// Check if the odds were changed after start
        /// </summary>
        /// <param name="currentOdds">Current odds</param>
        /// <param name="autoSurfInfo">The auto surf info holding the odds before</param>
        /// <returns>OddsComparisonEnum</returns>
        public static Constants.OddsComparisonEnum VerifyOdds(decimal currentOdds, AutoSurfInfo autoSurfInfo)
        {
            // Zero means the page odds could not be read, so nothing is compared and NotVerified
            // is returned.
            if (currentOdds != 0)
            {
                // Both values are compared as strings in the bookmaker's odds format, so
                // differences hidden by that format count as unchanged; with a two-decimal format,
                // 2.001 and 2.004 both give 2.00 and are Verified.
                string odds = currentOdds.ToString(autoSurfInfo.AutoSurfBookmaker.Bookmaker.OddsFormat);
                string oddsBefore = autoSurfInfo.Odds.ToString(autoSurfInfo.AutoSurfBookmaker.Bookmaker.OddsFormat);

                if (odds == oddsBefore) // still the same
                {
                    AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, string.Format(Properties.strings.AutoSurfBookmaker_Odds_still__0_, autoSurfInfo.Odds.ToString(autoSurfInfo.AutoSurfBookmaker.Bookmaker.OddsFormat)), LogLevel.Notice); // still the same
                    return Constants.OddsComparisonEnum.Verified;
                }
                else
                {
                    string log;
                    // AsianHandicap and EuropeanHandicap share a message with the handicap value,
                    // OverUnder has its own with the limit, and any other type gets the plain
                    // message.
                    switch (autoSurfInfo.OddsType)
                    {
                        case "AsianHandicap":
                        case "EuropeanHandicap":
                            log = string.Format(Properties.strings.AutoSurfBookmaker_Odds_for_handicap___0___have_changed_from__1__to__2_, autoSurfInfo.ParticipantHandicap, oddsBefore, odds);
                            break;
                        case "OverUnder":
                            log = string.Format(Properties.strings.AutoSurfBookmaker_Odds_for_over_under___0___have_changed_from__1__to__2_, autoSurfInfo.ParticipantHandicap, oddsBefore, odds);
                            break;
                        default:
                            log = string.Format(Properties.strings.AutoSurfBookmaker_Odds_have_changed_from__0__to__1_, oddsBefore, odds);
                            break;
                    }

                    // Lower odds on a back bet or higher odds on a lay bet are worse and return
                    // ChangedWarning; for example backing at 2.10 with the page now showing 2.05
                    // warns, while 2.20 returns ChangedOk.
                    if ((autoSurfInfo.IsBack && currentOdds < autoSurfInfo.Odds)  // worse odds
                        || (!autoSurfInfo.IsBack && currentOdds > autoSurfInfo.Odds))
                    {         
                        AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, log, LogLevel.Warning);
                        return Constants.OddsComparisonEnum.ChangedWarning;
                    }
                    else //better odds
                    {
                        AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, log, LogLevel.Debug);
                        return Constants.OddsComparisonEnum.ChangedOk;
                    }
                }
            }
            else
            {
                AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, "Odds are zero, won't verify..", LogLevel.Warning);
                return Constants.OddsComparisonEnum.NotVerified; //could not verify since we cant read odds from page
            }
        }

        public static bool VerifyLimit(decimal currentLimit, AutoSurfInfo autoSurfInfo)
        {
            // Only AsianHandicap and OverUnder have a limit to check; every other type,
            // EuropeanHandicap included, passes.
            if (autoSurfInfo.OddsType != "AsianHandicap" 
                && autoSurfInfo.OddsType != "OverUnder")
                return true;

            // Compares with the normalised handicap but logs the original ParticipantHandicap text
            // as the old value.
            if (currentLimit != autoSurfInfo.ParticipantHandicapNorm)
            {
                string log = "";
                if (autoSurfInfo.OddsType == "AsianHandicap")
                    log = string.Format(Properties.strings.AutoSurfBookmaker_Handicap_has_changed_from__0__to__1_, autoSurfInfo.ParticipantHandicap, currentLimit);
                else if (autoSurfInfo.OddsType == "OverUnder")
                    log = string.Format(Properties.strings.AutoSurfBookmaker_Limit_has_changed_from__0__to__1_, autoSurfInfo.ParticipantHandicap, currentLimit);

                AutoSurfBookmaker.Log(autoSurfInfo.BookieNr, log, LogLevel.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Subclasses mark the selected odds row on the page, with success choosing normal or
        /// warning colours.
        /// </summary>
        public abstract void HighlightOddsRow(RebelBrowser browser, AutoSurfInfo autoSurfInfo, bool success);
        /// <summary>
        /// Supplies the first step of the chain for each AutoSurf type; RunNextStep and the
        /// finished-reset path depend on it.
        /// </summary>
        public abstract AutoSurfStep GetStep(AutoSurfType autoSurfType);
    }
}
