using ValnoLor.Logging;
using ValnoLor.Common.Constants;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.AutoSurf
{
    public static class AutoSurfLog
    {
        /// <summary>
        /// Logs to the autosurf window
        /// </summary>
        /// <param name="bookieNr">The bookie the message is intended for</param>
        /// <param name="msg">The message to log</param>
        /// <param name="level">The log level</param>
        public static void Print(int bookieNr, string msg, LogLevel level)
        {
            // The >= test relies on the LogLevel ordering, in which Error and above are the most
            // severe levels.
            if (System.Diagnostics.Debugger.IsAttached && level >= LogLevel.Error)
                System.Diagnostics.Debugger.Break();

            // Only 0, 1 and 2 reach a window; any other value is silently dropped, unlike
            // AutoSurfBookmaker.Log, which routes it to AutoSurf1.
            if (bookieNr == 0)
                LogEngine.LogOldstyle("AutoSurf1", string.Empty, msg, level, false);
            else if (bookieNr == 1)
                LogEngine.LogOldstyle("AutoSurf2", string.Empty, msg, level, false);
            else if (bookieNr == 2)
                LogEngine.LogOldstyle("AutoSurf3", string.Empty, msg, level, false);
        }

        /// <summary>
        /// Logs to the autosurf window
        /// </summary>
        /// <param name="bookieNr">The bookie the message is intended for</param>
        /// <param name="msg">The message to log</param>
        public static void Print(int bookieNr, string msg)
        {
            // The default level here is Info, whereas AutoSurfBookmaker.Log defaults to Notice.
            Print(bookieNr, msg, LogLevel.Info);
        }


        /// <summary>
        /// Logs to the autosurf window
        /// </summary>
        /// <param name="bookieNr">The bookie the message is intended for</param>
        /// <param name="bookie">The bookie name</param>
        /// <param name="msg">The message to log</param>
        /// <param name="level">The log level</param>
        public static void Print(int bookieNr, Constants.BookmakerEnum bookie, string msg, LogLevel level)
        {
            Print(bookieNr, bookie.ToString() + ": " + msg, level);
        }

        /// <summary>
        /// Logs to the autosurf window
        /// </summary>
        /// <param name="bookieNr">The bookie the message is intended for</param>
        /// <param name="bookie">The bookie name</param>
        /// <param name="msg">The message to log</param>
        /// <param name="level">The log level</param>
        public static void Print(int bookieNr, string bookie, string msg, LogLevel level)
        {
            Print(bookieNr, bookie + ": " + msg, level);
        }

        /// <summary>
        /// Logs to the autosurf window
        /// </summary>
        /// <param name="bookieNr">The bookie the message is intended for</param>
        /// <param name="bookie">The bookie name</param>
        /// <param name="msg">The message to log</param>
        public static void Print(int bookieNr, string bookie, string msg)
        {
            Print(bookieNr, bookie + ": " + msg, LogLevel.Info);
        }
    }
}
