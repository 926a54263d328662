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
