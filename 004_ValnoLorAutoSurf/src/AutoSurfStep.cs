/*
 * Base for one step in a chain of auto-surf steps. Subclasses decide when a step starts, which
 * URLs it needs, how it runs against the browser and which step follows. Defaults here say no
 * jQuery is needed, the required condition is always met and a retry goes back to Surf_Login.
 * Retry and timeout settings are held as plain properties.
 */
using System;
using ValnoLor.Logging;
using ValnoLor.Common;

namespace ValnoLor.AutoSurf
{
    public abstract class AutoSurfStep: IAutoSurfStep
    {
        protected AutoSurfStep() { }
        public virtual string ToString()
        {
            return GetType().Name;
        }
        public abstract StartType StartType { get; }
        public abstract bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo);
        public abstract AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo);
        public abstract AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo);

        public virtual bool RequiresJQuery
        {
            get { return false; }
        }

        public virtual string JQueryStartupScript
        {
            get { return string.Empty; }
        }


        public virtual bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo)
        {
            return true;
        }

        /// <summary>
        /// Set once when the step object is created, and RequiredConditionTimedout measures from
        /// here. With the default 30 seconds it turns true only after more than 30 seconds, so at
        /// 30.5 but not at exactly 30.
        /// </summary>
        public DateTime Initiated = DateTime.Now;

        public bool RequiredConditionTimedout
        {
            get { return DateTime.Now.Subtract(Initiated).TotalSeconds > RequiredContitionTimeoutSeconds; } 
        }

        public virtual AutoSurfType UserRetryStep
        {
            get
            {
                return AutoSurfType.Surf_Login;
            }
        }
        int _retryCounter = 0;
        int _retryIntervalMilliseconds = 500;
        int _requiredContitionTimeoutSeconds = 30;

        public int RetryCounter { get { return _retryCounter; } set { _retryCounter = value; } }
        public int RetryIntervalMilliseconds { get { return _retryIntervalMilliseconds; } set { _retryIntervalMilliseconds = value; } }
        public int RequiredContitionTimeoutSeconds { get { return _requiredContitionTimeoutSeconds; } set { _requiredContitionTimeoutSeconds = value; } }
        public virtual LogLevel LogLevelStatus { get { return LogLevel.Debug; } }
    }
}
