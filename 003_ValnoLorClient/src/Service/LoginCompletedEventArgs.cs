/*
 * Passes a finished asynchronous Login call to its handler; Result casts slot 0 of results to
 * SessionState.
 */
using System;
using System.ComponentModel;

namespace ValnoLor.Client.Service
{
    public class LoginCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public LoginCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public SessionState Result
        {
            // Reading Result after a failed or cancelled call throws instead.
            get { RaiseExceptionIfNecessary(); return (SessionState)results[0]; }
        }
    }
}
