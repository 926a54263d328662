/*
 * Defines an exception hierarchy rooted at AutoSurfException, which derives directly from
 * Exception. Eight subclasses each add nothing but the three usual constructors: none, message,
 * and message plus inner exception. Callers can catch one specific kind, or catch
 * AutoSurfException to handle every one of them at once.
 */
using System;

namespace ValnoLor.AutoSurf
{
    /// <summary>
    /// Catching this type also catches every exception type declared below, since all of them
    /// derive from it.
    /// </summary>
    public class AutoSurfException : Exception
    {
        /// <summary>
        /// Without a message, Exception supplies its own default message text.
        /// </summary>
        public AutoSurfException()
        {
        }

        public AutoSurfException(string message) : base(message)
        {
        }

        /// <summary>
        /// The inner exception is kept as InnerException, so the underlying cause stays available
        /// after wrapping.
        /// </summary>
        public AutoSurfException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// AutoSurfAbortedException and AutoSurfPausedException are distinct types, so catch blocks can
    /// tell them apart from each other and from the Find*Exception types.
    /// </summary>
    public class AutoSurfAbortedException : AutoSurfException
    {
        public AutoSurfAbortedException()
        {
        }

        public AutoSurfAbortedException(string message) : base(message)
        {
        }

        public AutoSurfAbortedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class AutoSurfPausedException : AutoSurfException
    {
        public AutoSurfPausedException()
        {
        }

        public AutoSurfPausedException(string message) : base(message)
        {
        }

        public AutoSurfPausedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class LoginException : AutoSurfException
    {
        public LoginException()
        {
        }

        public LoginException(string message) : base(message)
        {
        }

        public LoginException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The four Find*Exception types (sport, event, participant, odds) differ only in type name;
    /// none carries data beyond the message and inner exception.
    /// </summary>
    public class FindSportException : AutoSurfException
    {
        public FindSportException()
        {
        }

        public FindSportException(string message) : base(message)
        {
        }

        public FindSportException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class FindEventException : AutoSurfException
    {
        public FindEventException()
        {
        }

        public FindEventException(string message) : base(message)
        {
        }

        public FindEventException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class FindParticipantException : AutoSurfException
    {
        public FindParticipantException()
        {
        }

        public FindParticipantException(string message) : base(message)
        {
        }

        public FindParticipantException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class FindOddsException : AutoSurfException
    {
        public FindOddsException()
        {
        }

        public FindOddsException(string message) : base(message)
        {
        }

        public FindOddsException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Sits directly under AutoSurfException, not under FindOddsException, so catching
    /// FindOddsException does not catch it.
    /// </summary>
    public class OddsChangedException : AutoSurfException
    {
        public OddsChangedException()
        {
        }

        public OddsChangedException(string message) : base(message)
        {
        }

        public OddsChangedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
