/*
 * Sends AutoSurf log messages to one of three old-style log channels, chosen by a zero-based slot
 * number. Every overload ends in the three-argument Print: some first prefix the bookmaker name
 * with ": ", and those without a level use Info.
 */
using ValnoLor.Common;
using ValnoLor.Logging;
using System.Diagnostics;

namespace ValnoLor.AutoSurf
{
    /// <summary>
    /// AutoSurf General Log Printer
    /// </summary>
    public static class AutoSurfLog
    {
        public static void Print(int bookieNr, string msg, LogLevel level)
        {
            // With a debugger attached, Error and any level above it in enum order pause execution
            // before the message is logged.
            if (Debugger.IsAttached && level >= LogLevel.Error)
                Debugger.Break();

            // Slots 0, 1 and 2 go to AutoSurf1, AutoSurf2 and AutoSurf3; any other slot number
            // drops the message without logging it.
            if (bookieNr == 0)
                LogEngine.LogOldstyle("AutoSurf1", string.Empty, msg, level, false);
            else if (bookieNr == 1)
                LogEngine.LogOldstyle("AutoSurf2", string.Empty, msg, level, false);
            else if (bookieNr == 2)
                LogEngine.LogOldstyle("AutoSurf3", string.Empty, msg, level, false);
        }

        public static void Print(int bookieNr, string msg)
        {
            Print(bookieNr, msg, LogLevel.Info);
        }

        public static void Print(int bookieNr, Constants.BookmakerEnum bookie, string msg, LogLevel level)
        {
            Print(bookieNr, bookie + ": " + msg, level);
        }

        public static void Print(int bookieNr, string bookie, string msg, LogLevel level)
        {
            Print(bookieNr, bookie + ": " + msg, level);
        }

        public static void Print(int bookieNr, string bookie, string msg)
        {
            Print(bookieNr, bookie + ": " + msg, LogLevel.Info);
        }
    }
}
