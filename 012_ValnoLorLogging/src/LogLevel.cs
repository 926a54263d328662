namespace ValnoLor.Logging
{
    /// <summary>
    /// Ordered by severity, so "level >= LogLevel.Error" picks the errors; each spelling the code
    /// uses maps to one NLog level in LogEngine.
    /// </summary>
    public enum LogLevel
    {
        NOLOG,
        Off,
        Trace,
        Verbose,
        Debug,
        DEBUG,
        Info,
        INFO,
        Information,
        Notice,
        NOTICE,
        Audit,
        Success,
        Medium,
        Warn,
        WARN,
        Warning,
        WARNING,
        Error,
        ERROR,
        Errors,
        Critical,
        PopupMessage,
        Fatal,
        FATAL,
    }
}
