using ValnoLor.Common;
using ValnoLor.Logging;
using System;

namespace ValnoLor.AutoSurf
{
    /// <summary>
    /// The base class which all AutoSurf steps derive from.
    /// </summary>
    public abstract class AutoSurfStep : IAutoSurfStep
    {
        /// <summary>
        /// Set when the step object is created; the required-condition timeout is measured from
        /// this moment, so a step reused for a retry keeps its first start time.
        /// </summary>
        public DateTime Initiated = DateTime.Now;

        private int _retryCounter = 0;
        private int _retryIntervalMilliseconds = 500;
        private int _requiredContitionTimeoutSeconds = 30;

        public abstract StartType StartType { get; }
        public abstract bool RequiredUrl(string url, RebelBrowser browser, AutoSurfInfo autoSurfInfo);
        public abstract AutoSurfResult Run(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo);
        public abstract AutoSurfStep GetNextStep(AutoSurfInfo autoSurfInfo);
   
        /// <summary>
        /// Declared virtual instead of override, so it hides object.ToString; a call through an
        /// object reference does not reach this method or the versions that override it.
        /// </summary>
        public virtual string ToString()
        {
            return GetType().Name;
        }

        public virtual bool RequiresJQuery { get { return false; } }
        public virtual string JQueryStartupScript { get { return string.Empty; } }
        /// <summary>
        /// The default true means a step with no prerequisite never waits.
        /// </summary>
        public virtual bool RequiredConditionMet(RebelBrowser browser, string currentUrl, AutoSurfInfo autoSurfInfo) { return true; }
        public bool RequiredConditionTimedout
        {
            get
            {
                // Strictly greater: with the default 30, the condition times out only once more
                // than 30 seconds have passed since Initiated.
                return DateTime.Now.Subtract(Initiated).TotalSeconds > RequiredContitionTimeoutSeconds;
            }
        }

        /// <summary>
        /// Only used when surfing by user interaction. 
        /// Determines which button the user will have turned red when running this step.
        /// Could in theory be any of the values in the AutoSurfType enum.
        /// </summary>
        public virtual AutoSurfType UserRetryStep { get { return AutoSurfType.Login; } }

        /// <summary>
        /// When switching or loading a new document. The AutoSurf queries the document.readyState until "loaded".
        /// If a step fails thorugh exception, the AutoSurf can retry running it any number of times.
        /// Ex: if a page has not finished loading when we try to locate a javascript
        /// </summary>
        public int RetryCounter
        {
            get { return _retryCounter; }
            set { _retryCounter = value; }
        }

        /// <summary>
        /// When wating for a document to load or a AutoSurf can't find something (like a JavaScript)
        /// The status of the AutoSurf will be set to Retry. There is a short sleep inbetween retry runs.
        /// </summary>
        public int RetryIntervalMilliseconds
        {
            get { return _retryIntervalMilliseconds; }
            set { _retryIntervalMilliseconds = value; }
        }

        /// <summary>
        /// When required "stuff" are not met (like a JavaScript)
        /// ex: Complete replace doesnt work with JQuery so we need to check for it before loading the page using GeckoFX
        /// </summary>
        public int RequiredContitionTimeoutSeconds
        {
            get { return _requiredContitionTimeoutSeconds; }
            set { _requiredContitionTimeoutSeconds = value; }
        }

        public virtual LogLevel LogLevelStatus { get { return LogLevel.Debug; } }
    }
}
