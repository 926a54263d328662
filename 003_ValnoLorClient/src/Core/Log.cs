using log4net;
using ValnoLor.Logging;

namespace ValnoLor.Client.Core
{
    /// <summary>
    /// The program's log, written through log4net as configured in app.config.
    /// </summary>
    public static class Log
    {
        private static readonly ILog log = LogManager.GetLogger("ValnoLor");

        /// <summary>
        /// Debug messages are written while set (the debug log switch); else the level of app.config.
        /// </summary>
        public static bool DebugLevel
        {
            get { return log.IsDebugEnabled; }
            set
            {
                var hierarchy = (log4net.Repository.Hierarchy.Hierarchy)LogManager.GetRepository();
                hierarchy.Root.Level = value ? log4net.Core.Level.Debug : log4net.Core.Level.Info;
                hierarchy.RaiseConfigurationChanged(System.EventArgs.Empty);
            }
        }

        public static void Print(string message, LogLevel level = LogLevel.Info)
        {
            if (level >= LogLevel.Fatal) log.Fatal(message);
            else if (level >= LogLevel.Error) log.Error(message);
            else if (level >= LogLevel.Warn) log.Warn(message);
            else if (level >= LogLevel.Info) log.Info(message);
            else log.Debug(message);
        }
    }
}
