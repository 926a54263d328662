/*
 * Carries one log entry: message, level, optional exception and logger name, a timestamp fixed at
 * construction, and a bag of extra properties keyed by any object.
 */
using System;
using System.Collections.Generic;

namespace ValnoLor.Logging
{
    public class LogEvent
    {
        private readonly Dictionary<object, object> _properties = new Dictionary<object, object>();

        private LogEvent()
        {
            TimeStamp = DateTime.Now;
        }

        public LogEvent(string message, LogLevel level = LogLevel.Info)
            : this()
        {
            Message = message;
            Level = level;
        }

        /// <summary>
        /// Chains through the message constructor, so the timestamp is still set; message may stay
        /// null.
        /// </summary>
        public LogEvent(Exception exception, string message = null, LogLevel level = LogLevel.Error)
            : this(message, level)
        {
            Exception = exception;
        }

        public string LoggerName { get; set; }
        public string Message { get; set; }
        public LogLevel Level { get; set; }
        public Exception Exception { get; set; }

        public DateTime TimeStamp { get; private set; }

        public object this[object key]
        {
            // A missing key throws KeyNotFoundException; setting an existing key replaces its
            // value.
            get { return _properties[key]; }
            set { _properties[key] = value; }
        }

        public IEnumerable<KeyValuePair<object, object>> Properties
        {
            get { return _properties; }
        }
    }
}
