/*
 * Tracks one bookmaker's AutoSurf progress as a SurfStatus per stage (login, sport, event,
 * participant, odds) and writes messages to a log named after the bookmaker number. The
 * constructor resets every stage through InitAutoSurfStatus: stages covered by the requested type
 * become NotRun, the rest NotActive. After that, MarkAutoSurfComplete sets a named stage to Ok.
 * UpdateCurrentSurfStatus writes any status to the stage chosen by CurrentAutoSurf, so
 * CurrentAutoSurf must be set before that call.
 */
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;

namespace ValnoLor.AutoSurf
{
    public class AutoSurfStatus
    {
        public int BookmakerNr;
        public BookmakerEnum Bookmaker = BookmakerEnum.Unknown;
        public AutoSurfType CurrentAutoSurf = AutoSurfType.AutoRun;
        /// <summary>
        /// Prefix of the completion log line, e.g. "[AutoSurf Complete]|Odds|Success:False"; it is
        /// static and not readonly, so changing it changes every later line.
        /// </summary>
        public static string AUTOSURF_COMPLETE = "[AutoSurf Complete]";

        public string ErrorMessage = string.Empty;

        private string logName;

        public SurfStatus StatusLogin;
        public SurfStatus StatusSport;
        public SurfStatus StatusEvent;
        public SurfStatus StatusParticipant;
        public SurfStatus StatusOdds;

        #region SurfStatus enum

        public enum SurfStatus
        {
            NotActive,
            NotRun,
            Ok,
            Failed,
            /// <summary>
            /// Success and Fail are aliases: they have the same underlying values as Ok and Failed
            /// and compare equal to them.
            /// </summary>
            Success = Ok,
            Fail = Failed,
            /// <summary>
            /// Numbering resumes after the alias, so BetPlaced is 4, Unknown 5 and Error 6.
            /// </summary>
            BetPlaced,
            Unknown,
            Error
        }

        #endregion SurfStatus enum

        #region Constructor, Log and MarkAutoSurfComplete

        public AutoSurfStatus(int bookmakerNr, AutoSurfType autoSurfType)
        {
            BookmakerNr = bookmakerNr;
            // Only bookmaker numbers 0, 1 and 2 get a log name; any other number leaves logName
            // null, and that null is passed as is to LogEngine.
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
            LogEngine.LogOldstyle(logName, string.Empty, msg, level, newLine);
        }

        public void MarkAutoSurfComplete(AutoSurfType autoSurfType, bool success)
        {
            Log(AUTOSURF_COMPLETE + "|" + autoSurfType + "|Success:" + success);

            // The success flag only appears in the log line; the stage is set to Ok even when
            // success is false.
            switch (autoSurfType)
            {
                case AutoSurfType.Login:
                    StatusLogin = SurfStatus.Ok;
                    break;

                case AutoSurfType.Sports:
                    StatusSport = SurfStatus.Ok;
                    break;

                case AutoSurfType.Events:
                    StatusEvent = SurfStatus.Ok;
                    break;

                case AutoSurfType.Participant:
                    StatusParticipant = SurfStatus.Ok;
                    break;

                case AutoSurfType.Odds:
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

            // AutoRun activates all five stages; a single type, e.g. Events, leaves only
            // StatusEvent at NotRun and the other four at NotActive.
            if (autoSurfType == AutoSurfType.AutoRun || autoSurfType == AutoSurfType.Login) StatusLogin = SurfStatus.NotRun;
            if (autoSurfType == AutoSurfType.AutoRun || autoSurfType == AutoSurfType.Sports) StatusSport = SurfStatus.NotRun;
            if (autoSurfType == AutoSurfType.AutoRun || autoSurfType == AutoSurfType.Events) StatusEvent = SurfStatus.NotRun;
            if (autoSurfType == AutoSurfType.AutoRun || autoSurfType == AutoSurfType.Participant) StatusParticipant = SurfStatus.NotRun;
            if (autoSurfType == AutoSurfType.AutoRun || autoSurfType == AutoSurfType.Odds) StatusOdds = SurfStatus.NotRun;
        }

        public void UpdateCurrentSurfStatus(SurfStatus newStatus)
        {
            // CurrentAutoSurf defaults to AutoRun, which matches no case, so this call changes
            // nothing until CurrentAutoSurf is set to a single stage.
            switch (CurrentAutoSurf)
            {
                case AutoSurfType.Login:
                    StatusLogin = newStatus;
                    break;

                case AutoSurfType.Sports:
                    StatusSport = newStatus;
                    break;

                case AutoSurfType.Events:
                    StatusEvent = newStatus;
                    break;

                case AutoSurfType.Participant:
                    StatusParticipant = newStatus;
                    break;

                case AutoSurfType.Odds:
                    StatusOdds = newStatus;
                    break;
            }
        }

        #endregion Constructor, Log and MarkAutoSurfComplete
    }
}
