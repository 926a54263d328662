/*
 * Tracks how far an auto-surf run for one bookmaker slot has got through five stages: login,
 * sport, event, participant and odds. InitAutoSurfStatus, also run by the constructor, resets
 * every stage to NotActive and marks as NotRun those the requested type covers.
 * MarkAutoSurfComplete and UpdateCurrentSurfStatus then change one stage at a time. Progress lines
 * go to a log chosen by the slot number, and AutoSurfCompleteEventArgs carries a status together
 * with its AutoSurfInfo.
 */
using System;
using System.Windows.Forms;
using ValnoLor.Common;
using ValnoLor.Logging;

namespace ValnoLor.AutoSurf
{
    public class AutoSurfStatus
    {
        public enum SurfStatus{NotActive, NotRun, Ok,Failed}
        /// <summary>
        /// Prefix of the completion log line; MarkAutoSurfComplete joins it with the type and the
        /// success flag using '|'.
        /// </summary>
        public static string AUTOSURF_COMPLETE = "[AutoSurf Complete]";
        public int BookmakerNr = 0;
        public Constants.BookmakerEnum Bookmaker = Constants.BookmakerEnum.Unknown;
        /// <summary>
        /// Not set by the constructor. UpdateCurrentSurfStatus acts on this stage, and while it
        /// stays Surf_All that call changes nothing.
        /// </summary>
        public AutoSurfType CurrentAutoSurf = AutoSurfType.Surf_All;
        public string ErrorMessage = string.Empty;
        /// <summary>
        /// Only bookmaker numbers 0, 1 and 2 get a name, AutoSurf1 to AutoSurf3; any other number
        /// leaves it null when Log passes it on.
        /// </summary>
        private string logName;
        
        public SurfStatus StatusLogin;
        public SurfStatus StatusSport;
        public SurfStatus StatusEvent;
        public SurfStatus StatusParticipant;
        public SurfStatus StatusOdds;

        public AutoSurfStatus(int bookmakerNr, AutoSurfType autoSurfType)
        {
            BookmakerNr = bookmakerNr;
            if (BookmakerNr == 0) logName = "AutoSurf1";
            if (BookmakerNr == 1) logName = "AutoSurf2";
            if (BookmakerNr == 2) logName = "AutoSurf3";

            InitAutoSurfStatus(autoSurfType);
        }

        public void Log(string msg)
        {
            Log(msg, true);
        }

        public void Log(string msg, bool newLine)
        {
            Log(msg, LogLevel.Info, newLine);
        }

        public void Log(string msg, LogLevel level, bool newLine)
        {
            // Every Log overload ends here; the shorter overloads default to level Info and a new
            // line.
            LogEngine.LogOldstyle( logName, string.Empty, msg, level, newLine);
        }

        public void MarkAutoSurfComplete(AutoSurfType autoSurfType, bool success)
        {
            // Writes for example "[AutoSurf Complete]|Surf_Odds|Success:False" and then sets that
            // stage to Ok even when success is false; the flag only reaches the log. Surf_All and
            // other types match no case and are only logged.
            Log(AUTOSURF_COMPLETE + "|" + autoSurfType.ToString() + "|Success:" + success.ToString());

            switch (autoSurfType)
            {
                case AutoSurfType.Surf_Login:
                    StatusLogin = SurfStatus.Ok;
                    break;
                case AutoSurfType.Surf_Sport:
                    StatusSport = SurfStatus.Ok;
                    break;
                case AutoSurfType.Surf_Event:
                    StatusEvent = SurfStatus.Ok;
                    break;
                case AutoSurfType.Surf_Participant:
                    StatusParticipant = SurfStatus.Ok;
                    break;
                case AutoSurfType.Surf_Odds:
                    StatusOdds = SurfStatus.Ok;
                    break;
            }
        }

        public void MarkAutoSurfComplete(AutoSurfType autoSurfType)
        {
            MarkAutoSurfComplete(autoSurfType, true);
        }

        public void InitAutoSurfStatus(AutoSurfType autoSurfType)
        {
            StatusLogin = SurfStatus.NotActive;
            StatusSport = SurfStatus.NotActive;
            StatusEvent = SurfStatus.NotActive;
            StatusParticipant = SurfStatus.NotActive;
            StatusOdds = SurfStatus.NotActive;

            // Example: Surf_Event leaves StatusEvent as NotRun and the other four NotActive, while
            // Surf_All sets all five to NotRun.
            if (autoSurfType == AutoSurfType.Surf_All || autoSurfType == AutoSurfType.Surf_Login) StatusLogin = SurfStatus.NotRun;
            if (autoSurfType == AutoSurfType.Surf_All || autoSurfType == AutoSurfType.Surf_Sport) StatusSport = SurfStatus.NotRun;
            if (autoSurfType == AutoSurfType.Surf_All || autoSurfType == AutoSurfType.Surf_Event) StatusEvent = SurfStatus.NotRun;
            if (autoSurfType == AutoSurfType.Surf_All || autoSurfType == AutoSurfType.Surf_Participant) StatusParticipant = SurfStatus.NotRun;
            if (autoSurfType == AutoSurfType.Surf_All || autoSurfType == AutoSurfType.Surf_Odds) StatusOdds = SurfStatus.NotRun;
        }
        public void UpdateCurrentSurfStatus(SurfStatus newStatus)
        {
            switch (CurrentAutoSurf)
            {
                case AutoSurfType.Surf_Login:
                    StatusLogin = newStatus;
                    break;
                case AutoSurfType.Surf_Sport:
                    StatusSport = newStatus;
                    break;
                case AutoSurfType.Surf_Event:
                    StatusEvent = newStatus;
                    break;
                case AutoSurfType.Surf_Participant:
                    StatusParticipant = newStatus;
                    break;
                case AutoSurfType.Surf_Odds:
                    StatusOdds = newStatus;
                    break;
            }
        }
    }

    /// <summary>
    /// Event payload pairing a run's stage statuses with its input AutoSurfInfo; both properties
    /// stay settable after construction.
    /// </summary>
    public class AutoSurfCompleteEventArgs : EventArgs
    {
        public AutoSurfCompleteEventArgs(AutoSurfStatus autoSurfStatus, AutoSurfInfo autoSurfInfo)
        {
            this.AutoSurfStatus = autoSurfStatus;
            this.AutoSurfInfo = autoSurfInfo;
        }

        public AutoSurfStatus AutoSurfStatus
        {
            get;
            set;
        }

        public AutoSurfInfo AutoSurfInfo
        {
            get;
            set;
        }
    }
}
