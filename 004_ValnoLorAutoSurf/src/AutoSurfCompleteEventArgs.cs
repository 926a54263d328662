/*
 * Carries an AutoSurfStatus and an AutoSurfInfo as event data; both stay settable after
 * construction through plain read/write properties.
 */
using System;

namespace ValnoLor.AutoSurf
{
    public class AutoSurfCompleteEventArgs : EventArgs
    {
        private AutoSurfStatus _autoSurfStatus;
        private AutoSurfInfo _autoSurfInfo;

        /// <summary>
        /// Stores both arguments as given, with no null checks, so either property may be null.
        /// </summary>
        public AutoSurfCompleteEventArgs(AutoSurfStatus autoSurfStatus, AutoSurfInfo autoSurfInfo)
        {
            AutoSurfStatus = autoSurfStatus;
            AutoSurfInfo = autoSurfInfo;
        }

        public AutoSurfStatus AutoSurfStatus
        {
            get { return _autoSurfStatus; }
            set { _autoSurfStatus = value; }
        }

        public AutoSurfInfo AutoSurfInfo
        {
            get { return _autoSurfInfo; }
            set { _autoSurfInfo = value; }
        }
    }
}
