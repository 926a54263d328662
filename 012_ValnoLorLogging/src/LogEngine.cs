/*
 * Each logging method builds a LogEvent with a logger name and ends in Write, which copies its
 * message, exception, time stamp and properties into an NLog LogEventInfo and hands that to the
 * named NLog logger. Levels are converted between the program's LogLevel and NLog's levels in both
 * directions.
 */
using System;

namespace ValnoLor.Logging
{
    /// <summary>
    /// Hands messages to the NLog logger of the given name; the program's NLog configuration
    /// decides where they go.
    /// </summary>
    public static class LogEngine
    {
        public const string DefaultLogger = "Client";

        public static void Log(string message, LogLevel level = LogLevel.Info)
        {
            Write(new LogEvent(message, level) { LoggerName = DefaultLogger });
        }

        /// <summary>
        /// A null loggerName falls back to DefaultLogger. Prefix and message are joined with
        /// nothing between them, so any separator must be part of prefix.
        /// </summary>
        public static void Log(string loggerName, string prefix, string message, LogLevel level, bool newLine = true)
        {
            var e = new LogEvent(prefix + message, level) { LoggerName = loggerName ?? DefaultLogger };
            // Stored as an event property, which Write copies into the NLog event where layouts
            // and targets can read it.
            e["NewLine"] = newLine;
            Write(e);
        }

        /// <summary>
        /// Goes through FromNLog here and through ToNLog in Write, so Trace, Debug, Info, Warn,
        /// Error and Fatal come out unchanged, and any other NLog level becomes Off.
        /// </summary>
        public static void Log(string loggerName, string prefix, string message, NLog.LogLevel level, bool newLine)
        {
            Log(loggerName, prefix, message, FromNLog(level), newLine);
        }

        public static void LogOldstyle(string loggerName, string prefix, string message, LogLevel level, bool newLine)
        {
            Log(loggerName, prefix, message, level, newLine);
        }

        public static void LogErrorException(string message, Exception exception)
        {
            Write(new LogEvent(exception, message) { LoggerName = DefaultLogger });
        }

        public static void Flush()
        {
            NLog.LogManager.Flush();
        }

        public static void Write(LogEvent e)
        {
            var info = new NLog.LogEventInfo(ToNLog(e.Level), e.LoggerName, e.Message) { Exception = e.Exception, TimeStamp = e.TimeStamp };
            foreach (var p in e.Properties)
                info.Properties[p.Key] = p.Value;
            NLog.LogManager.GetLogger(e.LoggerName).Log(info);
        }

        public static NLog.LogLevel ToNLog(LogLevel level)
        {
            // These are cut points along the enum's order, and each spelling falls to the first
            // bound at or above it. For example, Notice (10) is past DEBUG (5), stops at Medium
            // (13) and becomes NLog Info. NOLOG gives Off, and Fatal and FATAL give Fatal.
            if (level <= LogLevel.Off) return NLog.LogLevel.Off;
            if (level <= LogLevel.Verbose) return NLog.LogLevel.Trace;
            if (level <= LogLevel.DEBUG) return NLog.LogLevel.Debug;
            if (level <= LogLevel.Medium) return NLog.LogLevel.Info;
            if (level <= LogLevel.WARNING) return NLog.LogLevel.Warn;
            if (level <= LogLevel.PopupMessage) return NLog.LogLevel.Error;
            return NLog.LogLevel.Fatal;
        }

        private static LogLevel FromNLog(NLog.LogLevel level)
        {
            return level == NLog.LogLevel.Trace ? LogLevel.Trace : level == NLog.LogLevel.Debug ? LogLevel.Debug
                : level == NLog.LogLevel.Info ? LogLevel.Info : level == NLog.LogLevel.Warn ? LogLevel.Warn
                : level == NLog.LogLevel.Error ? LogLevel.Error : level == NLog.LogLevel.Fatal ? LogLevel.Fatal : LogLevel.Off;
        }
    }
}
